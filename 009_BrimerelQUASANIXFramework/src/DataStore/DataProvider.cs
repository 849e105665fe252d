using System;
using System.Collections.Generic;

using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.MEF;
using Brimerel.QUASANIX.Framework.Exceptions;

namespace Brimerel.QUASANIX.Framework.DataStore
{
    /// <summary>
    /// Maps each EventData type to the MEF-exported factory that produces its current value on
    /// request.
    /// </summary>
    internal class DataProvider : IDataProvider
    {
        #region Private Fields
        private Dictionary<Type, Func<EventData>> _dataProviders = new Dictionary<Type, Func<EventData>>();
        #endregion Private Fields

        #region Public Methods
        /// <summary>
        /// Initializes a new instance of the <see cref="DataProvider" /> class.
        /// </summary>
        /// <exception cref="QUASANIXFrameworkException">
        /// If attempted to add a data provider that already exists in the map.
        /// Or if an unexpected exception occurs while trying to create the <see cref="IDataProvider"/>.
        /// </exception>
        public DataProvider()
        {
            try
            {
                // Each type may have only one provider; a second export for the same type stops
                // construction.
                MEFFactory.MEFParts.MEFMetadataFunc_DataProviders.ForEach(
                    o =>
                        {
                            // get the data provider type.
                            var dataType = o.Metadata.Type;

                            // verify we do not already have this provider defined.
                            if (_dataProviders.ContainsKey(dataType))
                            {
                                throw new QUASANIXFrameworkException("Multiple definition of the same Type for data provider. Type Name = " + dataType.Name);
                            }

                            // add the new data provider in map.
                            _dataProviders[dataType] = o.Value;
                        }
                    );
            }
            catch (QUASANIXFrameworkException)
            {
                // Rethrown as is so the duplicate-type message is not wrapped as an attribute
                // error.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure while reading the MEF metadata, including a null Type key, is
                // wrapped so callers see one exception type.
                throw new QUASANIXFrameworkException("Invalid DataProvider Attribute Definition", ex);
            }
        }
        /// <summary>
        /// Retrieves the specified data if available.
        /// </summary>
        /// <param name="type">Expects this type to be derived from <see cref="EventData"/></param>
        /// <returns>Returns the specified data. Null, if specified data is not provided by data providers.</returns>
        public EventData GetData(Type type)
        {
            // Lookup is by the exact type requested. The provider runs on every call, and its
            // exceptions reach the caller.
            if (_dataProviders.ContainsKey(type))
            {
                return _dataProviders[type]();
            }

            return null;
        }

        #endregion Public Methods

        #region Public properties

        /// <summary>
        /// Disposes DataProvider.
        /// </summary>
        /// <remarks>
        /// No disposable resources. Just stays here for interface compatibility.
        /// </remarks>
        public void Dispose()
        {
        }

        #endregion Public properties
    }
}
