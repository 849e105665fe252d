/*
 * Resolves localized strings through ResourceManagers. A lookup tries an override manager first,
 * then the CommonResource manager, then a caller-supplied fallback, and finally formats the result
 * with any arguments. The UI culture and the global override are process-wide static state set by
 * Initialize, and the static constructor starts them at en-US with no override. Overloads that
 * take a ResourceFileNames value put that file's manager in the override slot instead; each file's
 * manager is created once and cached under a lock.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Brimerel.QUASANIX.Common.ResourceAccess
{
    public static class ResourceReader
    {
        public static CultureInfo enUSCulture = new CultureInfo("en-US");

        private static ResourceManager _commonRM = null;
        private static ResourceManager _ovrRM = null;
        private static string _namespaceName;
        private static string _commonResourceFileName;

        private static Dictionary<string, ResourceManager> _resourceManagerMap = new Dictionary<string, ResourceManager>();

        static ResourceReader()
        {
            _namespaceName = typeof(ResourceReader).Namespace;
            _commonResourceFileName = _namespaceName + ".CommonResource";
            _commonRM = new ResourceManager(_commonResourceFileName, Assembly.GetExecutingAssembly());
            // The cast selects the ResourceManager overload, because a bare null would be
            // ambiguous between the two Initialize methods.
            Initialize(enUSCulture, (ResourceManager)null);
        }

        /// <summary>
        /// A blank name keeps the current override rather than clearing it; only the culture
        /// changes.
        /// </summary>
        public static void Initialize(CultureInfo uiCulture, string resourceFileOverrideName)
        {
            UICulture = uiCulture;

            if (!string.IsNullOrWhiteSpace(resourceFileOverrideName))
            {
                _ovrRM = new ResourceManager(_namespaceName + "." + resourceFileOverrideName, Assembly.GetExecutingAssembly());
            }
        }

        /// <summary>
        /// Passing null clears the override, leaving only the common resource.
        /// </summary>
        public static void Initialize(CultureInfo uiCulture, ResourceManager ovrRM)
        {
            UICulture = uiCulture;
            _ovrRM = ovrRM;
        }

        public static CultureInfo UICulture
        {
            get;
            private set;
        }

        public static string GetString(string resourceID, string fallback, params object[] args)
        {
            return GetString(UICulture, _ovrRM, resourceID, fallback, args);
        }

        public static string GetStringEn(string resourceID, string fallback, params object[] args)
        {
            return GetString(enUSCulture, _ovrRM, resourceID, fallback, args);
        }

        /// <summary>
        /// The file's manager takes the place of the global override, which the file-based
        /// overloads never consult.
        /// </summary>
        public static string GetString(ResourceFileNames resourceFileName, string resourceID, string fallback, params object[] args)
        {
            ResourceManager rm = GetResourceManager(resourceFileName);

            return GetString(UICulture, rm, resourceID, fallback, args);
        }

        /// <summary>
        /// Null when neither this file nor the common resource holds the id.
        /// </summary>
        public static string GetString(ResourceFileNames resourceFileName, string resourceID)
        {
            return GetString(resourceFileName, resourceID, null);
        }

        public static string GetString(CultureInfo uiCulture, ResourceFileNames resourceFileName, string resourceID, string fallback, params object[] args)
        {
            ResourceManager rm = GetResourceManager(resourceFileName);

            return GetString(uiCulture, rm, resourceID, fallback, args);
        }

        public static string GetStringEn(ResourceFileNames resourceFileName, string resourceID, string fallback, params object[] args)
        {
            ResourceManager rm = GetResourceManager(resourceFileName);

            return GetString(enUSCulture, rm, resourceID, fallback, args);
        }

        private static string GetString(CultureInfo uiCulture, ResourceManager ovrRM, string resourceID, string fallback, object[] args)
        {
            // A null resourceID skips the lookup and uses fallback as is. A resource that returns
            // an empty string counts as missing, so the fallback is used instead.
            string value = fallback;

            // [DDI-40], sometimes, the fall back message may be null if the message is translation type.
            if (resourceID != null)
            {
                value = GetString(uiCulture, ovrRM, resourceID);

                if (string.IsNullOrEmpty(value) == true)
                {
                    value = fallback;
                }

            }

            // Formatting runs only when there is at least one argument, so braces in argument-free
            // text are left alone. When arguments are present and value is null, string.Format
            // throws ArgumentNullException. For example, resource "Axis {0} fault" with args {2}
            // gives "Axis 2 fault".
            if (args != null && args.Length > 0)
            {
                value = string.Format(value, args);
            }

            return value;
        }

        private static string GetString(CultureInfo uiCulture, ResourceManager ovrRM, string resourceID)
        {
            string value = null;
            // First try the override resource manager, if one has been set.
            if (ovrRM != null)
            {
                // Any exception from the override manager, such as a missing resource set, is
                // swallowed so the lookup falls through to the common manager. An empty string
                // from the override does not fall through here, but the caller then uses the
                // fallback.
                try
                {
                    value = ovrRM.GetString(resourceID, uiCulture);
                }
                catch { }
            }

            // Next try the common resource manager.
            if (value == null)
            {
                // This call is not wrapped in a try, so failures of the common resource propagate
                // to the caller.
                value = _commonRM.GetString(resourceID, uiCulture);
            }

            return value;
        }

        /// <summary>
        /// The plain Dictionary is not synchronized itself, so every access to it is made under a
        /// lock on the map.
        /// </summary>
        private static ResourceManager GetResourceManager(ResourceFileNames resourceFileName)
        {
            string resourceFilename = resourceFileName.ToString();
            lock (_resourceManagerMap)
            {
                if (_resourceManagerMap.ContainsKey(resourceFilename))
                {
                    return _resourceManagerMap[resourceFilename];
                }

                // Constructing the manager loads nothing, so a missing file shows up only at
                // lookup, where the catch above falls back to the common resource. For example,
                // WebMessages gives the base name
                // Brimerel.QUASANIX.Common.ResourceAccess.WebMessages.
                var rm = new ResourceManager(_namespaceName + "." + resourceFileName.ToString(), Assembly.GetExecutingAssembly());
                _resourceManagerMap[resourceFilename] = rm; 
                return rm;
            }
        }
    }
}
