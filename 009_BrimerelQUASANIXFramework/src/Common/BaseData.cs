using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Framework.Common
{
    /// <summary>
    /// Base class for sharing the common information across different type of data objects.
    /// </summary>
    /// <remarks>
    /// This class inherited by <see cref="EventData"/>, <see cref="CommandData"/>, <see cref="InstrumentData"/>.
    /// This class holds the metadata information shared in wire and implements required attributes for interprocess streaming.
    /// </remarks>
    [Serializable]
    [DataContract]
    public abstract class BaseData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseData"/> class.
        /// </summary>
        public BaseData()
        {
            // Local time of creation; deserialization sets it to the sender's value.
            this.DateTime = DateTime.Now;
        }

        /// <summary>
        /// Gets or sets the time at which the <see cref="BaseData" /> is created.
        /// </summary>
        [DataMember]
        public DateTime DateTime
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a flag indicating whether this data can bypass the message queue or not.
        /// </summary>
        public virtual bool BypassMessageQueue
        {
            get
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Base class for sharing the common information across different type of data objects.
    /// </summary>
    /// <remarks>
    /// This class inherited by <see cref="EventData"/>, <see cref="CommandData"/>, <see cref="InstrumentData"/>
    /// and having specific abstract method defination IsDataEqual applicable for all.
    /// This is a template class <typeparamref name="T"/>, which allows classes selfderived to custamize IsDataEqual for their instances.
    /// Also this class holds the metadata information shared in wire and implements required attributes for interprocess streaming.
    /// </remarks>
    [Serializable]
    [DataContract]
    public abstract class BaseData<T> : BaseData where T : BaseData<T>
    {
        /// <summary>
        /// Method to compare DataType using Generics.
        /// </summary>
        /// <param name="data">The given generic <see cref="T" /> class is passed as parameter.</param>
        /// <returns>
        /// True or False, True if type for both the classes are equal else its False.
        /// </returns>
        /// <remarks>
        /// This method is a virtual method allows further customization by <see cref="EventData"/>, <see cref="CommandData"/>, <see cref="InstrumentData"/>
        /// </remarks>
        public virtual bool IsDataEqual(T data)
        {
            // Default equality compares only the runtime types, so any two instances of the same
            // type count as equal data regardless of content.
            return !(data == null || this.GetType() != data.GetType());
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            string baseDataText = base.ToString();

            baseDataText += " " + this.DateTime.ToString();

            return baseDataText;
        }
    }
}
