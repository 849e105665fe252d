using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Loader;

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
        /// create and unload is serialized. .NET has one app domain per process, so each named
        /// domain is a collectible load context in this process: its assemblies unload with it.
        /// </summary>
        Dictionary<string, AssemblyLoadContext> _appDomains = new Dictionary<string, AssemblyLoadContext>();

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
                _appDomains[appDomainName] = new AssemblyLoadContext(appDomainName, isCollectible: true);
            }

            return true;
        }

        public object CreateInstanceFrom(string appDomainName, string assemblyFile, string typeName)
        {
            lock (_appDomains)
            {
                if (_appDomains.ContainsKey(appDomainName))
                {
                    return System.Activator.CreateInstance(_appDomains[appDomainName].LoadFromAssemblyPath(Path.GetFullPath(assemblyFile)).GetType(typeName, true));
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
                        _appDomains[appDomainName].Unload();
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
