/*
 * Resolves the folders that the instrument software reads and writes, and many lookups create the
 * folder if it is missing and return it with a trailing separator. The static QUASANIXDirectory is
 * the entry point. Model-dependent lookups go to one QUASANIXDirectoryBase instance that
 * Initialize installs, while the other lookups call static base-class members and work without
 * initialization. Many paths come from the system path supplied by DevelopmentConfig, and several
 * variants swap the Program Files root for the common program data root. Errors while creating a
 * folder are logged and come back as null results, not exceptions.
 */
using System;
using System.Configuration;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Microsoft.Win32;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.Encryption;
using Brimerel.QUASANIX.Common.Log;
using System.Reflection;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// provided properties or methods for the instrument software to get file path
    /// </summary>
    public static class QUASANIXDirectory
    {
        /// <summary>
        /// Set by either Initialize overload. The forwarding methods below dereference it, so
        /// calling them before Initialize throws a NullReferenceException.
        /// </summary>
        private static QUASANIXDirectoryBase _directoryBase;
       
        /// <summary>
        /// A relative path that the two per-user methods append to a per-user root. It starts with
        /// "ProgramData", so the result nests a folder of that name under the user's folder.
        /// </summary>
        private static readonly string PerUserDataDir = @"ProgramData\Brimerel Scientific\Instruments\QUASANIX";

        static QUASANIXDirectory()
        {
            _directoryBase = null;
            IsInitialized = false;
        }
        
        #region Helper Methods

        /// <summary>
        /// Detail description is shown below:
        /// The QUASANIXDirectory mechanism lets developers configure the computer's directory naming scheme.
        /// Initialize must be called once and only once before any of the following methods are called.
        /// Throws a QUASANIXException if QUASANIXDirectory or App.config has not been setup properly.
        /// </summary>
        public static void Initialize(Configuration config = null)
        {
            // With no argument, the running executable's own configuration file is read.
            if(config == null)
            {
                config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            }
            if(config == null)
            {
                throw new QUASANIXException("App.config not found");
            }
            // The setting must hold a name Type.GetType can resolve: an assembly-qualified name,
            // or a plain full name only for types in the calling assembly or the core library.
            var quasanixDirectory = config.AppSettings.Settings["QUASANIXDirectory"];
            if(quasanixDirectory == null)
            {
                throw new QUASANIXException("QUASANIXDirectory element not defined in App.config");
            }

            // The configuration checks run first, so a repeated call with a missing setting
            // reports that problem rather than the double initialization.
            if(IsInitialized)
            {
                throw new QUASANIXException("QUASANIXDirectory is already initialized");
            }

            string quasanixDirectoryPath = quasanixDirectory.Value;
            // If the name does not resolve, GetType returns null and CreateInstance throws
            // ArgumentNullException rather than QUASANIXException. The type also needs a public
            // parameterless constructor.
            Type directoryBaseType = Type.GetType(quasanixDirectoryPath);
            object directoryObject = Activator.CreateInstance(directoryBaseType);
            // A type that does not derive from QUASANIXDirectoryBase gives null here and is
            // rejected below.
            _directoryBase = directoryObject as QUASANIXDirectoryBase;

            if(_directoryBase == null)
            {
                throw new QUASANIXException("Invalid QUASANIXDirectory type in App.config");
            }

            IsInitialized = true;
        }

        /// <summary>
        /// As an alternative to reading App.config, pass an object which
        /// defines the directory structure directly.
        /// </summary>
        /// <param name="directoryBase"></param>
        public static void Initialize(QUASANIXDirectoryBase directoryBase)
        {
            if(directoryBase == null)
            {
                throw new ArgumentNullException("directoryBase");
            }

            // Both overloads follow the same single-use rule. Nothing sets the flag back to false,
            // so the first successful call fixes the directory scheme for the process.
            if(IsInitialized)
            {
                throw new QUASANIXException("QUASANIXDirectory is already initialized");
            }

            _directoryBase = directoryBase;
            IsInitialized = true;
        }

        /// <summary>
        /// Becomes true only at the end of a successful Initialize; a call that throws leaves it
        /// false.
        /// </summary>
        public static bool IsInitialized
        {
            get; private set;
        }

        #endregion

        #region Directory Methods

        /// <summary>
        /// Forwards to the installed instance, whose default implementation returns the model's msi
        /// subdirectory.
        /// </summary>
        internal static string GetTNGMEModelComponentsDirectory() { return _directoryBase.GetTNGMEModelComponentsDirectory(); }
        public static string GetMsiInstSubDirectory() { return _directoryBase.GetMsiInstSubDirectory(); }

        /// <summary>
        /// Get the per-user application data directory of the instrument model. Creates the directory if it does not exist.
        /// </summary>
        public static string GetBrimerelAppData() { return _directoryBase.GetBrimerelAppData(); }

        /// <summary>
        /// Returns the instrument model subdirectory of the msi directory. Derived classes can override the methods to provide support for instrument provider related subdirectory structure.
        /// </summary>
        /// <returns></returns>
        public static string GetMsiSubDirectory() { return _directoryBase.GetMsiSubDirectory(); }

        /// <summary>
        /// System settings sit under the model's msi folder, while user settings and history sit
        /// under msx plus the instrument family name.
        /// </summary>
        public static string GetSystemSettingsDirectory() { return _directoryBase.GetSystemSettingsDirectory(); }
        public static string GetUserSettingsDirectory() { return _directoryBase.GetUserSettingsDirectory(); }
        public static string GetHistorySettingsDirectory() { return _directoryBase.GetHistorySettingsDirectory(); }

        /// <summary>
        /// From here on the methods call static base-class members, so they do not need Initialize.
        /// Each sub-folder is combined onto a path that already ends in a separator, then created
        /// if missing.
        /// </summary>
        public static string GetMsiDirectory() { return QUASANIXDirectoryBase.GetMsiDirectory(); }
        public static string GetMsiNetworksDirectory() { return QUASANIXDirectoryBase.CreateDirectory(Path.Combine(GetMsiDirectory(), "Networks")); }
        public static string GetSystemTemplateDirectory() { return QUASANIXDirectoryBase.CreateDirectory(Path.Combine(GetMsiDirectory(), "Templates")); }
        public static string GetUrsaDirectory() { return QUASANIXDirectoryBase.CreateDirectory(Path.Combine(GetMsiDirectory(), "Ursa")); }
        public static string GetGatesheadDirectory() { return QUASANIXDirectoryBase.CreateDirectory(Path.Combine(GetMsiDirectory(), "Gateshead")); }
        public static string GetFaimsDirectory() { return QUASANIXDirectoryBase.CreateDirectory(Path.Combine(GetMsiDirectory(), "Faims")); }

        public static string GetMsxDirectory() { return QUASANIXDirectoryBase.GetMsxDirectory(); }
        /// <summary>
        /// These msx-based folders take the program-data form of the system directory, unlike the
        /// msi-based ones above.
        /// </summary>
        public static string GetCustomTemplateDirectory() { return QUASANIXDirectoryBase.CreateDirectory(Path.Combine(GetMsxDirectory(), "Templates")); }
        public static string GetTempTemplateDirectory() { return QUASANIXDirectoryBase.CreateDirectory(Path.Combine(GetMsxDirectory(), "temp")); }
        public static string GetTempSpectrumDirectory() { return QUASANIXDirectoryBase.CreateDirectory(Path.Combine(GetMsxDirectory(), "Spectrum")); }
        public static string GetServiceBundleDirectory() { return QUASANIXDirectoryBase.CreateDirectory(Path.Combine(GetMsxDirectory(), "ServiceBundle")); }

        public static string GetIclDirectory() { return QUASANIXDirectoryBase.GetIclDirectory(); }
        public static string GetLogDirectory() { return QUASANIXDirectoryBase.GetLogDirectory(); }

        public static string GetArchiveDirectory() { return QUASANIXDirectoryBase.GetArchiveDirectory(); }
        public static string GetArchiveDataDirectory() { return QUASANIXDirectoryBase.CreateDirectory(Path.Combine(GetArchiveDirectory(), "Rawfiles")); }

        /// <summary>
        /// Built straight from the common program data root, so it does not follow the configured
        /// system path.
        /// </summary>
        public static string GetDBLargeGraphDirectory() { return QUASANIXDirectoryBase.CreateDirectory(Path.Combine(QUASANIXDirectoryBase.ProgramData, @"Brimerel Scientific\Instruments\QUASANIX\MongoDB\LargeGraphs")); }

        public static string GetProgramDataCommonQUASANIXDirectory
        {
            // Only combines the common program data root with a fixed relative path; nothing is
            // created.
            get { return Path.Combine(QUASANIXDirectoryBase.ProgramData, @"Brimerel Scientific\Instruments\QUASANIX"); }
        }

        public static string GetProgramDataCommonInstDirectory
        {
            // Drops the last segment: "<ProgramData>\Brimerel Scientific\Instruments\QUASANIX"
            // becomes "<ProgramData>\Brimerel Scientific\Instruments".
            get { return Path.GetDirectoryName(GetProgramDataCommonQUASANIXDirectory); }
        }

        /// <summary>
        /// Default reports live one level above the QUASANIX folder, while the backup and image
        /// folders sit under QUASANIX\Reports.
        /// </summary>
        public static string GetDefaultReportDirectory() { return QUASANIXDirectoryBase.CreateDirectory(Path.Combine(GetProgramDataCommonInstDirectory, "Reports")); }
        public static string GetReportsBackupDirectory() { return QUASANIXDirectoryBase.CreateDirectory(Path.Combine(GetProgramDataCommonQUASANIXDirectory, @"Reports\Backup")); }
        public static string GetReportsImageDirectory() { return QUASANIXDirectoryBase.CreateDirectory(Path.Combine(GetProgramDataCommonQUASANIXDirectory, @"Reports\Images")); }

        public static string GetDataDirectory() { return QUASANIXDirectoryBase.GetDataDirectory(); }

        public static string GetDefaultSaveAsDir()
        {
            // Trims the program-data system directory to at most three separator-delimited parts.
            // Example: "C:\A\B\C\" splits into 5 parts, counting the trailing empty one.
            // GetDirectoryName then gives "C:\A\B\C" (4 parts), then "C:\A\B" (3 parts), which is
            // returned without being created.
            string strDir = QUASANIXDirectoryBase.GetQUASANIXSystemDirectory(true);
            while (strDir.Split('\\', '/').Count() > 3)
                strDir = Path.GetDirectoryName(strDir);
            return strDir;
        }

        public static string GetOptimizationDataDirectory() { return QUASANIXDirectoryBase.CreateDirectory(Path.Combine(GetDataDirectory(), "Optimization")); }

        public static string GetHiddenTempDataDirectory()
        {
            // GetDataDirectory ends with a separator, so Path.Combine just appends "Temp".
            string dir = Path.Combine(GetDataDirectory(), "Temp");
            dir = QUASANIXDirectoryBase.CreateDirectory(dir);
            try
            {
                var dirInfo = new DirectoryInfo(dir);
                // Hiding the folder is best effort. Any failure is swallowed, including a null
                // path from CreateDirectory, and the path is returned anyway.
                dirInfo.Attributes |= FileAttributes.Hidden;
            }
            catch { }
            return dir;
        }

        public static string GetDataSubDirectory(short nCategory)
        {
            string dataDir = GetDataDirectory();

            // The category codes are 1 Cal, 2 Tune, 3 Diag and 4 DB. Zero and any other value fall
            // through to the data directory itself. Example: 3 gives "<data>\Diag\".
            switch (nCategory)
            {
                case 1:
                    dataDir = Path.Combine(dataDir, "Cal");
                    break;
                case 2:
                    dataDir = Path.Combine(dataDir, "Tune");
                    break;
                case 3:
                    dataDir = Path.Combine(dataDir, "Diag");
                    break;
                case 4:
                    dataDir = Path.Combine(dataDir, "DB");
                    break;
                case 0:
                default:
                    break;
            }
            return QUASANIXDirectoryBase.CreateDirectory(dataDir);
        }

        /// <summary>
        /// Same folder as GetMsiDirectory, created if missing.
        /// </summary>
        public static string GetConfigurationDirectory()
        {
            return GetMsiDirectory();
        }

        public static string GetPerUserConfigurationDirectory()
        {
            // Plain concatenation with PerUserDataDir gives "<LocalAppData>\ProgramData\Brimerel
            // Scientific\Instruments\QUASANIX", which is created and returned with a trailing
            // separator.
            string s = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar;
            s += PerUserDataDir;
            return QUASANIXDirectoryBase.CreateDirectory(s);
        }

        public static string GetPerUserDocDirectory()
        {
            // Same relative path, rooted at the user's documents folder instead of local
            // application data.
            string s = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar;
            s += PerUserDataDir;
            return QUASANIXDirectoryBase.CreateDirectory(s);
        }

        public static string GetLogFileNamePerRun(string prefix)
        {
            string strName;
            var objFile = default(FileInfo);
            int i = 1;      // sequence number
            do
            {
                // Relies on the log directory ending in a separator. Example with prefix "Tune":
                // "<logs>Tune<yyyy-MM-dd>Run1.txt", then Run2 and so on until a name is free. The
                // date is read again on every pass, and only a name is returned; no file is
                // created.
                strName = string.Format("{0}{1}{2}Run{3}.txt", GetLogDirectory(), prefix, DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), i++);
                objFile = new FileInfo(strName);
            }
            while (objFile.Exists);
            return strName;
        }

        public static string GetSystemCheckRawfileName()
        {
            // The stamp has minute resolution and the name is not checked for existence, so two
            // calls in the same minute return the same name.
            return string.Format("{0}SystemCheck_{1}.raw", GetArchiveDataDirectory(),
                                                DateTime.Now.ToString("yyyyMMdd-HHmm", CultureInfo.InvariantCulture));
        }

        public static string GetUniqueFileNameByTimeStamp(string fileName)
        {
            var objFile = default(FileInfo);
            objFile = new FileInfo(fileName);
            // A name that is not yet taken is returned unchanged.
            if (!(objFile.Exists))
            {
                return fileName;
            }
            string strName;
            int i = 1;      // sequence number
            string strDir = Path.GetDirectoryName(fileName);
            string strShortName = Path.GetFileNameWithoutExtension(fileName);
            string ext = Path.GetExtension(fileName);
            do
            {
                // Appends a timestamp and then a sequence number to the base name, keeping the
                // directory and extension. Example: "<dir>\run.raw" becomes
                // "<dir>\run<stamp>1.raw", then "...2.raw" while that is taken. Nothing is
                // created.
                strName = string.Format("{0}{1}{2}", strShortName, DateTime.Now.ToString("yyyyMMddhmmss", CultureInfo.InvariantCulture), i++);
                strName = Path.Combine(strDir, strName);
                strName = strName + ext;
                objFile = new FileInfo(strName);
            }
            while (objFile.Exists);
            return strName;
        }

        public static string GetMethodHelpFilePath(string productName)
        {
            string helpPath = GetDir("Help");
            string helpFileName = productName;
            // Spaces are removed and no extension is added, so "Ab Cd" gives "<Help>\AbCd_Method".
            helpFileName = helpFileName.Replace(" ", "") + "_Method";

            return (Path.Combine(helpPath, helpFileName));
        }

        public static string GetMethodHtmlHelpDirectory()
        {
            string helpPath = GetDir(@"Help\MethodEditor");
            return (helpPath);
        }
        public static string GetTuneHtmlHelpDirectory()
        {
            string helpPath = GetDir(@"Help\Tune");
            return (helpPath);
        }

        public static string GetDir(string dir)
        {
            // Based on this library's assembly location, not the executable's. For
            // "<root>\bin\x.dll" the result is "<root>\<dir>", which is neither created nor given
            // a trailing separator.
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var aParentDir = new DirectoryInfo(path);
            string dirPath = Path.Combine(aParentDir.Parent.FullName, dir);
            return (dirPath);
        }

        public static string GetTuneHelpFilePath(string productName)
        {
            string helpPath = GetDir("Help");
            string helpFileName = productName;
            helpFileName = helpFileName.Replace(" ", "") + "_Tune";

            return (Path.Combine(helpPath, helpFileName));
        }

        public static string GetManualsPath()
        {
            string manualsPath = GetDir("Manuals");

            // One model gets its own manuals subfolder; every other model uses the Manuals folder
            // itself.
            if (SysInfo.Instance.InstrumentModel == eInstModel.Exploris_GC)
                manualsPath = Path.Combine(GetDir("Manuals"), "OrbitrapExplorisGC");

            return (manualsPath);
        }
        public static string CreateDirectory(string file) { return QUASANIXDirectoryBase.CreateDirectory(file); }

        public static string GetQUASANIXSystemPath()
        {
            return QUASANIXDirectoryBase.GetQUASANIXSystemPath();
        }

        public static string GetQUASANIXPath()
        {
            return QUASANIXDirectoryBase.GetQUASANIXPath();
        }

        public static string GetQUASANIXTuneFirstLaunchFilePath()
        {
            // Returns the system directory after the Program Files to program data swap, without
            // creating it.
            return QUASANIXDirectoryBase.GetQUASANIXSystemDirectory(true);
        }

        #endregion
    }

    /// <summary>
    /// the abstract class is base class for those who want to extended current QUASANIXDirectory and provided more properties or methods for file path
    /// </summary>
    public abstract class QUASANIXDirectoryBase
    {
        /// <summary>
        /// Captured once in the constructor. The enum value and string are copies, so later changes
        /// reported by SysInfo do not reach an existing instance.
        /// </summary>
        private readonly eInstModel _instModel;
        private readonly string _instFamilyName;

        /// <summary>
        /// Declared before ProgramFiles, so it is already set when ProgramFiles falls back to it,
        /// because static initializers run in textual order.
        /// </summary>
        public static readonly string ProgramData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        // Off Windows there is no registry nor a program files folder apart from the data folder,
        // so program data paths stay as they are.
        public static readonly string ProgramFiles = !OperatingSystem.IsWindows() ? ProgramData :
        RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64)
        .OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion").GetValue("ProgramW6432Dir").ToString(); //return like "C:\Program Files"

        /// <summary>
        /// A subclass named in App.config needs a public parameterless constructor for
        /// Activator.CreateInstance; the default one suffices.
        /// </summary>
        protected QUASANIXDirectoryBase()
        {
            // Reads SysInfo at construction, so Initialize has to run once SysInfo can report the
            // model and family.
            _instModel = SysInfo.Instance.InstrumentModel;
            _instFamilyName = SysInfo.Instance.InstrumentFamilyName;
        }

        #region Helper Methods
        public virtual string GetTNGMEModelComponentsDirectory() { return GetMsiSubDirectory(); }

        /// <summary>
        /// Creates and returns the full path to the directory where ProductPath/msi/Instruments is.
        /// </summary>
        public virtual string GetMsiInstSubDirectory()
        {
            // Example: family "Ab" gives "<msi>\Ab\".
            return CreateDirectory(Path.Combine(GetMsiDirectory(), _instFamilyName));
        }

        public virtual string GetMsiSubDirectory()
        {
            // Accepts only a defined model whose name begins with the family name. For example,
            // family "Ab" and model "Ab_X" give "<msi>\Ab_X\". Anything else throws
            // ArgumentException, with the model name as its ParamName.
            if (Enum.IsDefined(typeof(eInstModel), _instModel) && _instModel.ToString().StartsWith(_instFamilyName))
            {
                return CreateDirectory(Path.Combine(GetMsiDirectory(), _instModel.ToString()));
            }
            else
                throw new ArgumentException("Not supported instrument model", _instModel.ToString());
        }

        public virtual string GetSystemSettingsDirectory()
        {
            try
            {
                // The ArgumentException caught here, such as GetMsiSubDirectory's rejection of the
                // model, is thrown again with the same message and parameter name.
                string dir = GetMsiSubDirectory();
                return CreateDirectory(Path.Combine(dir, @"FavoritesSystemSettings"));
            }
            catch (ArgumentException)
            { throw new ArgumentException("Not supported instrument model", _instModel.ToString()); }
        }

        /// <summary>
        /// Path.Combine appends the family name, for example
        /// "&lt;msx&gt;\TuneUI\Favorites\UserSettings\Ab\".
        /// </summary>
        public virtual string GetUserSettingsDirectory() { return CreateDirectory(Path.Combine(GetMsxDirectory(), @"TuneUI\Favorites\UserSettings", _instFamilyName)); }
        public virtual string GetHistorySettingsDirectory() { return CreateDirectory(Path.Combine(GetMsxDirectory(), @"TuneUI\History", _instFamilyName)); }

        protected static string CreateQUASANIXSystemSubDirectory(string subDirectory, bool isProgramDataDir = false)
        {
            // Plain concatenation, so the system directory must end with a separator for the
            // sub-folder to land inside it.
            string QUASANIXDirectory = QUASANIXDirectoryBase.GetQUASANIXSystemDirectory(isProgramDataDir);
            return QUASANIXDirectoryBase.CreateDirectory(QUASANIXDirectory + subDirectory);
        }

        protected static string CreateQUASANIXSubDirectory(string subDirectory, bool isProgramDataDir = false)
        {
            string QUASANIXDirectory = GetQUASANIXPath();
            // Only a path under Program Files is moved, keeping its relative part but rooting it
            // under the common program data folder. Off Windows both roots are equal, so the
            // replacement changes nothing.
            if(isProgramDataDir && QUASANIXDirectory.Contains(ProgramFiles)) QUASANIXDirectory = QUASANIXDirectory.Replace(ProgramFiles, ProgramData);
            return QUASANIXDirectoryBase.CreateDirectory(QUASANIXDirectory + subDirectory);
        }

        /// <summary>
        /// Returns the path with a separator appended, so "C:\X" gives "C:\X\". On any error it
        /// fails a debug assertion, logs the exception and returns null, so callers get null rather
        /// than an exception.
        /// </summary>
        public static string CreateDirectory(string directory)
        {
            try
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                return directory + Path.DirectorySeparatorChar;
            }
            catch (Exception ex)
            {
                Debug.Fail(ex.ToString());
                Logger.LogError(ex);
            }
            return null;
        }

        public static string GetQUASANIXSystemPath()
        {
            return DevelopmentConfig.GetQUASANIXSystemPath();
        }

        //e.g. get "C:\Program Files (x86)\" from GetQUASANIXSystemPath() return "C:\Program Files (x86)\Brimerel Scientific\Instruments\QUASANIX\"
        public static string GetQUASANIXPath()
        {
            try
            {
                // TrimEnd removes the trailing separator so that GetDirectoryName drops the last
                // folder instead of returning the same one. Errors are logged and give null.
                string QUASANIXDirectory = Path.GetDirectoryName(GetQUASANIXSystemPath().TrimEnd(Path.DirectorySeparatorChar));
                return QUASANIXDirectory + Path.DirectorySeparatorChar;
            }
            catch (Exception ex)
            {
                Debug.Fail(ex.ToString());
                Logger.LogError(ex);
            }
            return null;
        }

        public string GetBrimerelAppData()
        {
            // Does not follow the configured system path: the result is "<roaming
            // AppData>\Brimerel Scientific\<model>\", with the model read from SysInfo on each
            // call.
            return CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                      "Brimerel Scientific", SysInfo.Instance.InstModel));
        }

        /// <summary>
        /// msx and logs take the program-data form of the system directory; msi and icl stay where
        /// the system path points.
        /// </summary>
        public static string GetMsiDirectory() { return CreateQUASANIXSystemSubDirectory(@"msi"); }
        public static string GetMsxDirectory() { return CreateQUASANIXSystemSubDirectory(@"msx", true); }
        public static string GetIclDirectory() { return CreateQUASANIXSystemSubDirectory(@"icl"); }
        public static string GetLogDirectory() { return CreateQUASANIXSystemSubDirectory(@"logs", true); }

        
        /// <summary>
        /// Archive follows the system path. Data and Method hang off the parent folder from
        /// GetQUASANIXPath, and only Data takes its program-data form.
        /// </summary>
        public static string GetArchiveDirectory() { return CreateQUASANIXSystemSubDirectory(@"Archive", true); }
        public static string GetDataDirectory() { return CreateQUASANIXSubDirectory(@"data", true); }

        public static string GetMethodDirectory() { return CreateQUASANIXSubDirectory(@"Method"); }

        public static string GetQUASANIXSystemDirectory(bool isProgramDataDir = false)
        {
            string result = GetQUASANIXSystemPath();
            // Example: "<ProgramFiles>\Brimerel Scientific\Instruments\QUASANIX\" becomes
            // "<ProgramData>\Brimerel Scientific\Instruments\QUASANIX\", and a path outside
            // Program Files comes back unchanged. Contains is case-sensitive, so a root with
            // different casing is not swapped.
            if (isProgramDataDir && result.Contains(ProgramFiles)) result = result.Replace(ProgramFiles, ProgramData);
            return result;
        }

        #endregion
    }
}
