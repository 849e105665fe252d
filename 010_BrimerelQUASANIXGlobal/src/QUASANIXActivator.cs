using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Brimerel.QUASANIX.Global
{
    /// <summary>
    /// Exposed to COM only through ITNGActivator; ClassInterfaceType.None keeps callers from
    /// binding to a generated class interface whose layout could shift.
    /// </summary>
    [ComVisible(true)]
    [Guid("DB4643FE-D039-47AB-B15A-50D395ECCD5A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Brimerel.QUASANIX.Global.QUASANIXActivator")]
    public class QUASANIXActivator : ITNGActivator
    {
        /// <summary>
        /// Keyed by domain name and guarded by locking this dictionary itself, so every lookup,
        /// create and unload is serialized.
        /// </summary>
        Dictionary<string, AppDomain> _appDomains = new Dictionary<string, AppDomain>();

        #region ITNGActivator Members

        /// <summary>
        /// Call CreateInstanceFrom method of the System.Activator class.
        /// </summary>
        /// <param name="assemblyFile"></param>
        /// <param name="typeName"></param>
        /// <returns></returns>
        public object CreateInstanceFrom(string assemblyFile, string typeName)
        {
            // Loads the assembly into the current domain; Unwrap returns the object itself, not
            // the ObjectHandle, so COM callers get a usable reference.
            return System.Activator.CreateInstanceFrom(assemblyFile, typeName).Unwrap();

        }

        public bool CreateAppDomain(string appDomainName)
        {
            lock (_appDomains)
            {
                if (_appDomains.ContainsKey(appDomainName))
                {
                    return false;
                }

                // Inserted while still holding the lock, so two callers racing on one name cannot
                // both create a domain.
                _appDomains[appDomainName] = System.AppDomain.CreateDomain(appDomainName);
            }

            return true;
        }

        public object CreateInstanceFrom(string appDomainName, string assemblyFile, string typeName)
        {
            lock (_appDomains)
            {
                if (_appDomains.ContainsKey(appDomainName))
                {
                    return System.Activator.CreateInstanceFrom(_appDomains[appDomainName], assemblyFile, typeName).Unwrap();
                }
            }

            // An unknown domain name returns null rather than throwing.
            return null;
        }

        public bool UnloadAppDomain(string appDomainName)
        {
            lock (_appDomains)
            {
                if (_appDomains.ContainsKey(appDomainName))
                {
                    try
                    {
                        // Removal follows a successful unload; if Unload throws, the entry stays
                        // and false is returned, so the name still counts as created.
                        System.AppDomain.Unload(_appDomains[appDomainName]);
                        _appDomains.Remove(appDomainName);
                    }
                    catch
                    {
                        return false;
                    }
                }
            }

            // Also true when the name was never registered.
            return true;
        }

        public bool IsAppDomainCreated(string appDomainName)
        {
            lock (_appDomains)
            {
                return _appDomains.ContainsKey(appDomainName);
            }
        }

        #endregion
    }
}
