using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Configuration;
using System.ComponentModel;
using System.Reflection;
using Brimerel.QUASANIX.Common.Log;
using Brimerel.QUASANIX.Common.Encryption;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework;
using Brimerel.QUASANIX.Common.FeatureSupport;
using System.Text;
using Brimerel.QUASANIX.Common.EvtData;
using Brimerel.QUASANIX.Common.Utils;
using Microsoft.Win32;
using System.Security.AccessControl;

namespace Brimerel.QUASANIX.Common.Config
{
  /// <summary>
  /// loads the data from the config file and returns the instance
  /// Call Load once per application process before you use this class anywhere. Before you call load any attempt to use the instance or properties will result in an exception
  /// </summary>
  public class SysInfo
  {
    private static string FAIMSComponentName = "FAIMS";
    public static bool SaveAfterLoad = false;
    public static string modelNameGC = "Orbitrap Exploris GC";
    public static string Manufacturer = "Northwind Instruments Ltd.";

    private readonly double TSQPlusPolaritySettlingTime = 4.5;

    private readonly double TSQPolaritySettlingTime = 25.0;

    private readonly string QUASANIXConfigFileName = Utils.QUASANIXConfig.GetQUASANIXConfigFileName();

    /// <summary>
    /// This local variable contains the data in QUASANIXConfig.xml file(Singleton Class)
    /// </summary>
    private static SysInfo instance;

    /// <summary>
    /// lock object for thread synchronization to create this singelton
    /// </summary>
    private static object instanceLockObject = new object();

    /// <summary>
    /// Private default Constructor
    /// </summary>
    private SysInfo()
    {
      LoadConfig(QUASANIXConfigFileName);
    }

    /// <summary>
    /// Private Constructor which takes filename of config file
    /// </summary>
    /// <param name="fileName">name of config file</param>
    private SysInfo(string fileName)
    {
      QUASANIXConfigFileName = fileName;
      LoadConfig(fileName);
    }

    /// <summary>
    /// Reloads QUASANIXConfig data
    /// </summary>
    /// <param name="data">Byte array containing configuration data</param>
    public void Reload(byte[] data)
    {
      try
      {
        using (MemoryStream configStream = new MemoryStream(data))
        {
          Data = QUASANIXConfigBase<SysInfoData>.LoadConfigFromStream(configStream, false);
        }

        // Initialize must run after Data is replaced, because the derived lists and defaults
        // depend on it.
        Initialize();
      }
      catch (Exception ex)
      {
        // Errors are logged and not rethrown. If loading succeeded but Initialize failed, Data
        // already holds the new content.
        Logger.LogError(ex, "Failed to reload SysInfo from byte[]: " + ex.Message);
      }
    }

    /// <summary>
    /// Reloads QUASANIXConfig data
    /// </summary>
    public void Reload()
    {
      LoadConfig(QUASANIXConfigFileName);
    }


    /// <summary>
    /// Load the configuration from the file for the instance and do other  start up config after load
    /// </summary>
    /// <param name="fileName">Path to the configuration file</param>
    /// <exception cref="System.IO.FileNotFoundException"/>
    private void LoadConfig(string fileName)
    {
      if (!File.Exists(fileName))
      {
        throw new FileNotFoundException("Unable to Load QUASANIXConfig file from " + fileName);
      }

      Data = QUASANIXConfigBase<SysInfoData>.LoadConfig(fileName, false);
      // Make sure the sub source type initialized
      CurrentSubSourceType = Data.Configuration.IonSource.SubSourceType;
      Initialize();
    }

    /// <summary>
    /// Constructor which takes stream
    /// </summary>
    /// <param name="stream">stream containing Sys info data</param>
    /// <exception cref="Exception">throws the exceptions thrown by QUASANIXConfigBase</exception>
    private SysInfo(Stream stream)
    {
      try
      {
        Data = QUASANIXConfigBase<SysInfoData>.LoadConfigFromStream(stream, false);
        // MatchConfigVersion compares against the config file on disk. Building from a stream
        // therefore also needs that file to exist, and throws FileNotFoundException otherwise.
        MatchConfigVersion(Data.ConfigFileVersion);
        Initialize();
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    /// <summary>
    /// Constructor which takes byte array
    /// </summary>
    /// <param name="arr">byte array containing Sys info data</param>
    /// <exception cref="Exception">throws the exceptions thrown by QUASANIXConfigBase</exception>
    private SysInfo(byte[] arr)
    {
      try
      {
        using (MemoryStream stream = new MemoryStream(arr))
        {
          Data = QUASANIXConfigBase<SysInfoData>.LoadConfigFromStream(stream, false);
        }
        // This is the same version check against the file on disk as in the stream constructor.
        MatchConfigVersion(Data.ConfigFileVersion);
        Initialize();
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    /// <summary>
    /// Prepares the configured components and the default settings after the configuration is loaded
    /// </summary>
    private void Initialize()
    {
      Data.Configuration.SetGatesheadConfigured();
      // FAIMS is available on every model except Orbitrap Exploris GC
      bool faimsAllowed = !IsMerkurGC;
      // The name is matched case-insensitively here, but SetFullModelInfo compares it
      // case-sensitively.
      SysInfoCONFIGURABLE_COMPONENT faimsComponent = Data.Configuration.CONFIGURABLE_COMPONENT.Find(x => x.Name.ToUpper() == FAIMSComponentName);
      if (faimsComponent == null)
      {
        if (faimsAllowed)
        {
          Data.Configuration.CONFIGURABLE_COMPONENT.Add(new SysInfoCONFIGURABLE_COMPONENT { Name = FAIMSComponentName, InUse = "Yes" });
        }
      }
      else
      {
        // An existing FAIMS entry is forced to "Yes" on every model except Exploris GC, whatever
        // the file said.
        faimsComponent.InUse = faimsAllowed ? "Yes" : "No";
      }

      // A component counts as configured only when InUse, trimmed and upper-cased, equals "YES".
      // "yes " and "Yes" both qualify.
      ConfiguredComponents = (from x in Data.Configuration.CONFIGURABLE_COMPONENT
                              where x.InUse.Trim().ToUpper() == "YES"
                              select x.Name).ToList();
      SetFullModelInfo();

      if (IsHyperion())
      {
        LBPBoards lbpBoard;
        if (!FindOrDefaultConfiguredLBPComponent(out lbpBoard))
        {
          // ConfigureLBPComponent ends in RefreshConfigComponents, which saves. A TSQ config with
          // no LBP entry is therefore written to disk during load even when SaveAfterLoad is
          // false.
          ConfigureLBPComponent(lbpBoard);
        }
      }

      // This save runs before the default sections below are filled in, so those defaults reach
      // the file only on a later Save.
      if (SaveAfterLoad)
      {
        Save();
      }

      AnalogChannelInUse = false;
      foreach (SysInfoAnalogInputsChannel channel in Data.Configuration.AnalogInputs)
      {
        if (channel.InUse)
          AnalogChannelInUse = true;
      }

      if (IsCalcium())
      {
        // Calcium instruments always load with KeepLastMethodSettings off, whatever the file
        // holds.
        Data.Configuration.Settings.KeepLastMethodSettings = false;
      }

      if (Data.Configuration.PaperSpray == null)
      {
        Data.Configuration.PaperSpray = new SysInfoPaperSpray();
        Data.Configuration.PaperSpray.ConstructSysInfoPaperSpray();
      }

      if (Data.Configuration.Gateshead == null)
      {
        Data.Configuration.Gateshead = new SysInfoGateshead();
      }

      // A dynode count of 0 is taken as unset. Quantis, Altis and Fortis in all their variants get
      // 21, and the other TSQ models get 15.
      if (IsHyperion() && Data.Configuration.Settings.NumberOfDynodes == 0)
      {
        if (InstrumentModel == eInstModel.Quantis || InstrumentModel == eInstModel.Altis || InstrumentModel == eInstModel.Fortis
          || InstrumentModel == eInstModel.Quantis_Plus || InstrumentModel == eInstModel.Altis_Plus || InstrumentModel == eInstModel.Fortis_Plus
          || InstrumentModel == eInstModel.Quantis_MD || InstrumentModel == eInstModel.Altis_MD)
        {
          Data.Configuration.Settings.NumberOfDynodes = 21;
        }
        else
        {
          Data.Configuration.Settings.NumberOfDynodes = 15;
        }
      }

      if (Data.Configuration.Calibration == null)
      {
        Data.Configuration.Calibration = new SysInfoCalibration();
      }

      // The calibration source is reset to "Other" on each load unless the model is IQ_X or CALVIN
      // is configured.
      if (!IsIDX2() && !Data.Configuration.IsComponentConfigured("CALVIN"))
      {
        Data.Configuration.Calibration.CurrentCalSource = "Other";
      }

      if (Data.Configuration.SystemSelfCheck == null)
      {
        Data.Configuration.SystemSelfCheck = new SysInfoSelfCheckOptions();
      }

      if (Data.Configuration.Database == null)
      {
        Data.Configuration.Database = new SysInfoDatabase();
      }
    }

    /// <summary>
    /// Gets the polarity settling time of the TSQ instrument
    /// </summary>
    public double GetTSQPolaritySettlingTime
    {
      get
      {
        // Plus models use the shorter settling time, and all other models use the longer one.
        if (IsPlusModel())
        {
          return TSQPlusPolaritySettlingTime;
        }
        else
        {
          return TSQPolaritySettlingTime;
        }
      }
    }

    public static SysInfo Instance
    {
      get
      {
        // This uses double-checked locking, so the file is loaded at most once even when several
        // threads touch Instance first.
        if (instance == null)
        {
          lock (instanceLockObject)
          {
            if (instance == null)
            {
              // The first Instance access creates the singleton from the default config file.
              // After that, LoadSysInfo and CreateSysInfo throw.
              instance = new SysInfo();
            }
          }
        }

        return instance;
      }
    }

    /// <summary>
    /// Method to load the SyInfo config from the specified path
    /// This will help to initialize SysInfo in multiple instances and prevent the instance being corrupted
    /// </summary>
    /// <param name="configPath">Path to the config file</param>
    /// <exception cref="ApplicationException"/> m_instance should be null when this method is called
    public static void LoadSysInfo(string configPath)
    {
      lock (instanceLockObject)
      {
        // Only one creation path may win, and a second call throws instead of replacing the loaded
        // config.
        if (instance != null)
        {
          throw new ApplicationException("SysInfo Configuration is already created.");
        }

        instance = new SysInfo(configPath);
      }
    }

    /// <summary>
    /// Method to load the SyInfo config from the stream
    /// </summary>
    /// <param name="stream">stream containing Sys info data</param>
    /// <exception cref="ApplicationException"/> m_instance should be null when this method is called
    public static void CreateSysInfo(Stream stream)
    {
      lock (instanceLockObject)
      {
        if (instance != null)
        {
          throw new ApplicationException("SysInfo Configuration is already created.");
        }

        instance = new SysInfo(stream);
      }
    }

    /// <summary>
    /// Method to load the SyInfo config from the byte array
    /// </summary>
    /// <param name="arr">byte array containing Sys info data</param>
    /// <exception cref="ApplicationException"/> m_instance should be null when this method is called
    public static void CreateSysInfo(byte[] arr)
    {
      lock (instanceLockObject)
      {
        if (instance != null)
        {
          throw new ApplicationException("SysInfo Configuration is already created.");
        }

        instance = new SysInfo(arr);
      }
    }

    /// <summary>
    /// This Controlled property returns the sysinfo data, the data cannot be changed
    /// </summary>
    public SysInfoData Data { get; private set; }

    /// <summary>
    /// This function returns the product/instrument name based on the Instrument Model
    /// </summary>
    /// <param name="model">Instrument Model</param>
    /// <returns>returns the product name for the given instrument Model</returns>
    public static string GetProductName(eInstModel model)
    {
      string productName = "Unknown";
      switch (model)
      {
        case eInstModel.Fusion:
          productName = "Orbitrap Fusion";
          break;
        case eInstModel.Lumos:
          productName = "Orbitrap Fusion Lumos";
          break;
        case eInstModel.Helios:
          productName = "Helios";
          break;
        case eInstModel.ID_X:
          productName = "Orbitrap ID-X";
          break;
        case eInstModel.Eclipse:
          productName = "Orbitrap Eclipse";
          break;
        case eInstModel.Cascadion:
          productName = "TSQ Cascadion";
          break;
        case eInstModel.Endura:
          productName = "TSQ Endura";
          break;
        case eInstModel.Quantiva:
          productName = "TSQ Quantiva";
          break;
        case eInstModel.Endura_MD:
          productName = "Endura MD";
          break;
        case eInstModel.Exploris_480:
          productName = "Orbitrap Exploris 480";
          break;
        case eInstModel.Exploris_120:
          productName = "Orbitrap Exploris 120";
          break;
        case eInstModel.Exploris_240:
          productName = "Orbitrap Exploris 240";
          break;
        case eInstModel.Quan:
          productName = "Merkur Quan";
          break;
        case eInstModel.Exploris_MX:
          productName = "Orbitrap Exploris MX";
          break;
        case eInstModel.Exploris_GC:
          productName = modelNameGC;
          break;
        case eInstModel.Quantis:
          productName = "TSQ Quantis";
          break;
        case eInstModel.Altis:
          productName = "TSQ Altis";
          break;
        case eInstModel.Fortis:
          productName = "TSQ Fortis";
          break;
        case eInstModel.Quantis_MD:
          productName = "TSQ Quantis MD";
          break;
        case eInstModel.Altis_MD:
          productName = "TSQ Altis MD";
          break;
        case eInstModel.Quantis_Plus:
          productName = "TSQ Quantis Plus";
          break;
        case eInstModel.Altis_Plus:
          productName = "TSQ Altis Plus";
          break;
        case eInstModel.Fortis_Plus:
          productName = "TSQ Fortis Plus";
          break;
        case eInstModel.IQ_X:
          productName = "Orbitrap IQ-X";
          break;
        case eInstModel.Titanium:
          productName = "Orbitrap Ascend";
          break;
        case eInstModel.Astral:
          productName = "Orbitrap Astral";
          break;
        case eInstModel.Thorium_1:
          productName = "Stellar";
          break;
        case eInstModel.Isora_480:
          productName = "Orbitrap Isora 480";
          break;
        case eInstModel.Isora_240:
          productName = "Orbitrap Isora 240";
          break;
        case eInstModel.Isora_120:
          productName = "Orbitrap Isora 120";
          break;
      }

      return productName;
    }

    public static eInstModel GetInstNameFromDDIModelName(string model)
    {
      switch (model)
      {
        case "Orbitrap Fusion":
          return eInstModel.Fusion;
        case "Orbitrap Fusion Lumos":
          return eInstModel.Lumos;
        case "Helios":
          return eInstModel.Helios;
        case "Orbitrap ID-X":
          return eInstModel.ID_X;
        case "Orbitrap Eclipse":
          return eInstModel.Eclipse;
        case "TSQ Cascadion":
          return eInstModel.Cascadion;
        case "TSQ Endura":
          return eInstModel.Endura;
        case "TSQ Quantiva":
          return eInstModel.Quantiva;
        case "Endura MD":
          return eInstModel.Endura_MD;
        case "Orbitrap Exploris 480":
          return eInstModel.Exploris_480;
        case "Orbitrap Exploris 120":
          return eInstModel.Exploris_120;
        case "Orbitrap Exploris 240":
          return eInstModel.Exploris_240;
        case "Merkur Quan":
          return eInstModel.Quan;
        case "Orbitrap Exploris MX":
          return eInstModel.Exploris_MX;
        case "Orbitrap Exploris GC":
        // Both the older and the longer GC names map to the same model.
        case "Orbitrap Exploris GC 240":
          return eInstModel.Exploris_GC;
        case "TSQ Quantis":
          return eInstModel.Quantis;
        case "TSQ Altis":
          return eInstModel.Altis;
        case "TSQ Fortis":
          return eInstModel.Fortis;
        case "TSQ Quantis MD":
          return eInstModel.Quantis_MD;
        case "TSQ Altis MD":
          return eInstModel.Altis_MD;
        case "TSQ Quantis Plus":
          return eInstModel.Quantis_Plus;
        case "TSQ Altis Plus":
          return eInstModel.Altis_Plus;
        case "TSQ Fortis Plus":
          return eInstModel.Fortis_Plus;
        case "Orbitrap IQ-X":
          return eInstModel.IQ_X;
        case "Orbitrap Ascend":
          return eInstModel.Titanium;
        case "Orbitrap Astral":
          return eInstModel.Astral;
        // This matches the DDI name "Thorium", not the product name returned by GetProductName.
        case "Thorium":
          return eInstModel.Thorium_1;
        case "Orbitrap Isora 480":
          return eInstModel.Isora_480;
        case "Orbitrap Isora 240":
          return eInstModel.Isora_240;
        case "Orbitrap Isora 120":
          return eInstModel.Isora_120;
        default:
          return eInstModel.Unknown;
      }
    }


    public static bool IsInstrumentWithTiltedInlet(eInstModel model)
    {
      bool withTiltedInlet = false;
      switch (model)
      {
        case eInstModel.Quantiva:
        case eInstModel.Lumos:
        case eInstModel.Exploris_480:
        case eInstModel.Altis:
        case eInstModel.Eclipse:
        case eInstModel.Altis_Plus:
        case eInstModel.IQ_X:
        case eInstModel.Titanium:
        case eInstModel.Astral:
        case eInstModel.Isora_480:
          withTiltedInlet = true;
          break;

      }
      return withTiltedInlet;
    }

    /// <summary>
    /// This functions Returns the Instrument/Product Name for display which includes TM for the model name. りm
    /// </summary>
    /// <param name="model"></param>
    /// <returns>returns the product name for display</returns>
    public string GetProductNameWithTrademark(eInstModel model)
    {
      string productName = GetProductName(model);

      // Merkur names get ™ after each brand word, so "Orbitrap Exploris 480" becomes "Orbitrap™
      // Exploris™ 480". Other families get a single ™ at the end, as in "TSQ Altis™".
      if (IsMerkur())
      {
        List<string> productList = new List<string> { "Orbitrap", "Exploris", "Astral", "Isora" };
        foreach (var product in productList)
        {
          productName = productName.Replace(product, product + "™");
        }
      }
      else
      {
        productName += "™";
      }

      return productName;
    }

    /// <summary>
    /// This functions Returns the Instrument Name / Product Full Name for the given model for display og Welcome Window
    /// </summary>
    /// <param name="model"></param>
    /// <returns>Returns the product full name for display</returns>
    public string GetOfficialName(eInstModel model)
    {
      // If the family is not recognized, the generic text is returned without a model name.
      string officialProductName = "Mass Spectrometer";
      if (IsCalcium())
        officialProductName = GetProductName(model) + "™ Tribrid™ Mass Spectrometer";
      else if (IsHyperion())
        officialProductName = GetProductName(model) + "™ Triple Quadrupole Mass Spectrometer";
      else if (IsMerkur())
        officialProductName = GetProductName(model) + "™ Mass Spectrometer";
      else if (IsThorium())
        officialProductName = GetProductName(model) + "™ Mass Spectrometer";

      return officialProductName;
    }

    /// <summary>
    /// This functions Returns all instrument models of the current instrument family
    /// </summary>
    /// <returns></returns>
    public IEnumerable<eInstModel> GetAllInstModels()
    {
      return GetAllInstModels(InstrumentFamilyName);
    }

    /// <summary>
    /// This functions Returns all instrument models of the given instrument family
    /// </summary>
    public static IEnumerable<eInstModel> GetAllInstModels(string family)
    {
      if (family == "Calcium")
      {
        yield return eInstModel.Fusion;
        yield return eInstModel.Lumos;
        yield return eInstModel.IQ_X;
        yield return eInstModel.Helios;
        yield return eInstModel.Eclipse;
        yield return eInstModel.ID_X;
        yield return eInstModel.Titanium;
      }
      else if (family == "Hyperion")
      {
        yield return eInstModel.Quantiva_MD;
        yield return eInstModel.Cascadion;
        yield return eInstModel.Endura;
        yield return eInstModel.Quantiva;
        yield return eInstModel.Endura_MD;
        yield return eInstModel.Quantis;
        yield return eInstModel.Altis;
        yield return eInstModel.Quantis_MD;
        yield return eInstModel.Altis_MD;
        yield return eInstModel.Quantis_Plus;
        yield return eInstModel.Altis_Plus;
        yield return eInstModel.Fortis;
        yield return eInstModel.Fortis_Plus;
      }
      else if (family == "Merkur")
      {
        yield return eInstModel.Exploris_480;
        yield return eInstModel.Exploris_120;
        yield return eInstModel.Exploris_240;
        yield return eInstModel.Quan;
        yield return eInstModel.Exploris_MX;
        yield return eInstModel.Exploris_GC;
        yield return eInstModel.Astral;
      }
      else if (family == "Thorium")
      {
        yield return eInstModel.Thorium_1;
      }
    }

    /// <summary>
    /// This Property returns the product name of the current instrument model
    /// </summary>
    public string ProductName
    {
      get
      {
        return GetProductName(InstrumentModel);
      }
    }

    public string ProductNameWithTrademark
    {
      get
      {
        return GetProductNameWithTrademark(InstrumentModel);
      }
    }

    public string OfficialProductName
    {
      get
      {
        return GetOfficialName(InstrumentModel);
      }
    }

    public static void SaveConfig(byte[] config)
    {
      //Check if the configuration loaded is invalid
      SysInfo reloadedInfo = new SysInfo(config);
      // Constructing from bytes already checks the bytes against the file version. This line also
      // requires the same version as the live Instance, and creates that Instance if it does not
      // exist yet.
      if (reloadedInfo.Data.ConfigFileVersion != Instance.Data.ConfigFileVersion) throw new Exception("Configuration version mismatch");
      reloadedInfo.UpdateVersion();
      // This writes to the default config file without updating the live Instance. Callers must
      // Reload to see the change.
      QUASANIXConfigBase<SysInfoData>.SaveConfig(reloadedInfo.Data, Utils.QUASANIXConfig.GetQUASANIXConfigFileName());
    }

    /// <summary>
    /// This is the Model found in the DDI device guidance document.
    /// This code is kept for backward compatability with QUASANIX code that still use these string.
    /// </summary>
    public string InstModel
    {
      get
      {
        return Data.Configuration.InstrumentModel.ToString();
      }
    }

    /// <summary>
    /// instrument model
    /// </summary>
    public eInstModel InstrumentModel
    {
      get
      {
        return Data.Configuration.InstrumentModel;
      }
    }

    /// <summary>
    /// This controlled properties maintains the instrument label
    /// </summary>
    public eInstrumentLabel InstrumentLabel
    {
      get { return Data.Configuration.InstrumentLabel; }
      set { Data.Configuration.InstrumentLabel = value; }
    }

    /// <summary>
    /// This controlled properties maintains the configured instrument source
    /// It can only be changed by calls like SetSourceType
    /// </summary>
    public eInstalledSourceType InstalledSourceType
    {
      get
      {
        // When the config file exists, this reads the file again on every get, so a value set in
        // memory is not seen until Save has written it. UpdateSourceType compares against this
        // on-disk value.
        if (!File.Exists(QUASANIXConfigFileName))
        {
          return Data.Configuration.IonSource.Installed;
        }

        // This reads the whole file each time. Avoid calling it in tight loops.
        SysInfoData configInfo = QUASANIXConfigBase<SysInfoData>.LoadConfig(QUASANIXConfigFileName, false);
        return configInfo.Configuration.IonSource.Installed;
      }
      set
      {
        Data.Configuration.IonSource.Installed = value;
      }
    }

    /// <summary>
    /// This controlled properties maintains the current active source
    /// It can only be changed by calls like SetSourceType
    /// </summary>
    public eSourceType ActiveSourceType
    {
      get
      {
        return Data.Configuration.IonSource.Active;
      }
      set
      {
        Data.Configuration.IonSource.Active = value;
      }
    }

    /// <summary>
    /// This controlled properties maintains the current active subsource
    /// It can only be changed by calls like MS Server's UpdateCurrentSubSourceType
    /// </summary>
    public eSubSourceType SubSourceType
    {
      get
      {
        return Data.Configuration.IonSource.SubSourceType;
      }
      set
        {
        Data.Configuration.IonSource.SubSourceType = value;
      }
    }

    /// <summary>
    /// This controlled properties maintains the current active subsource
    /// It can only be changed by calls like MS Server's UpdateCurrentSubSourceType
    /// </summary>
    public eSubSourceType CurrentSubSourceType { get; private set; }

    /// <summary>
    /// Convenience controlled property to access the version via the properties.
    /// </summary>
    public VersionSetting Version
    {
      get { return this.Data.Version; }
    }

    public bool AnalogChannelInUse { get; private set; }

    /// <summary>
    /// This controlled properties maintains the number of syringe pumps
    /// </summary>
    public short NumSyringePumps
    {
      // There is at most one syringe pump, so the count is 0 or 1.
      get { return Data.Configuration.Inlets.SyringePump.InUse ? (short)1 : (short)0; }
      // Only one syringe pump is allowed at this stage.
    }

    /// <summary>
    /// This controlled properties maintains the number of Divert valves
    /// </summary>
    public short NumDivertValves
    {
      get { return (short)Data.Configuration.Inlets.DivertValve.InUseCount; }
    }

    public IEnumerable<string> DivertValveLocations
    {
      get
      {
        List<string> locations = new List<string>();
        // The Device list must hold at least InUseCount entries, or the indexer throws.
        for (int i = 0; i < NumDivertValves; i++)
        {
          locations.Add(Data.Configuration.Inlets.DivertValve.Device[i].Location);
        }

        return locations;
      }
    }

    /// <summary>
    /// Enables debugging options in the windows
    /// </summary>
    public bool EnableDebug
    {
      get { return Data.Configuration.EnableDebug; }
    }

    /// <summary>
    /// Enables Instrument File Cache Integration
    /// </summary>
    public bool EnableFileCacheIntegration
    {
      get { return Data.Configuration.EnableFileCacheIntegration; }
    }

    /// <summary>
    /// Is Workstation mode?
    /// </summary>
    public bool IsWorkstation
    {
      get { return Data.Configuration.IsWorkstation; }
    }

    /// <summary>
    /// Gets the full model info.
    /// </summary>
    public string FullModelInfo { get; private set; }

    /// <summary>
    /// Gets the Configured Components
    /// </summary>
    public List<string> ConfiguredComponents { get; private set; }

    /// <summary>
    /// Checks whether the current Instrument model is a Small Molecule Instrument
    /// </summary>
    public bool IsCurModelSmallMoleculeInst
    {
      get { return IsModelSmallMoleculeInst(InstrumentModel); }
    }

    /// <summary>
    /// Checks whether the current instrument model allows DIA scans
    /// </summary>
    public bool AllowForDIAScan
    {
      get { return InstrumentModel == eInstModel.IQ_X || InstrumentModel == eInstModel.Eclipse || InstrumentModel == eInstModel.Titanium; }
    }

    public static bool IsModelSmallMoleculeInst(eInstModel model)
    {
      return (model == eInstModel.ID_X || model == eInstModel.IQ_X);
    }

    public bool IsExplorisOrIsora => this.IsExplorisModel || this.IsIsoraModel;

    public bool IsExplorisModel => this.IsMerkurA || this.IsMerkurM || this.IsMerkurB;

    public bool IsIsoraModel => this.IsMerkurHA || this.IsMerkurHM || this.IsMerkurHB;

    public bool IsExplorisOrIsoraAdvanced => this.IsMerkurA || this.IsMerkurHA;

    public bool IsExplorisOrIsoraMedium => this.IsMerkurM || this.IsMerkurHM;

    public bool IsExplorisOrIsoraBasic => this.IsMerkurB || this.IsMerkurHB;

    public bool IsExplorisOrIsoraNotBasic => this.IsExplorisOrIsoraAdvanced || this.IsExplorisOrIsoraMedium;


    /// <summary>
    /// Checks whether the AcquireX button should be enabled, based on instrument model, license, and sysinfo support flag.
    /// </summary>
    public bool IsAcquireXCompatible => this.Data.Configuration.Settings.AcquireXSupport && (this.IsCalcium() || this.IsExplorisOrIsoraNotBasic || (EnableAcquireXLicense && IsExplorisOrIsoraBasic));


    public bool IsAcquireXBPCompatible => this.IsCalcium() || this.IsExplorisOrIsoraNotBasic;

    /// <summary>
    /// Checks whether the MildTrapping support is available, based on the instrument model.
    /// Available for Calcium platform, the non basic Exploris and Isora models and Orbitrap Astral
    /// </summary>
    public bool IsMildTrappingCompatible => (this.IsCalcium() || this.IsExplorisOrIsoraNotBasic || IsMerkurO);

    /// <summary>
    /// Checks whether the Auto Extended mode is available, based on the instrument model.
    /// Not available for Orbitrap Exploris GC and Orbitrap Exploris MX and Orbitrap Astral instrument models
    /// </summary>
    public bool IsAutoExtendedAllowed => !this.IsMerkurGC && !this.IsMerkurMicro && !this.IsMerkurO;


    /// <summary>
    /// Checks whether the Current Instrument model is a Sodium Based instrument.
    /// </summary>
    public bool IsCurModelSodiumBasedInst
    {
      get { return IsSodiumBasedInst(InstrumentModel); }
    }

    /// <summary>
    /// Checks whether the model is a Sodium Based instrument like Eclipse and Ascend.
    /// </summary>
    public static bool IsSodiumBasedInst(eInstModel model)
    {
      return model == eInstModel.Eclipse || model == eInstModel.Titanium;
    }

    /// <summary>
    /// Checks the instrument model is Exploris Quan
    /// </summary>
    public bool IsMerkurQ => this.InstrumentModel == eInstModel.Quan;

    /// <summary>
    /// Checks the instrument model is Orbitrap Exploris 480
    /// </summary>
    public bool IsMerkurA => this.InstrumentModel == eInstModel.Exploris_480;

    /// <summary>
    /// Checks the instrument model is Orbitrap Astral
    /// </summary>
    public bool IsMerkurO => IsMerkurOlympus(this.InstrumentModel);

    /// <summary>
    /// Checks the instrument model is Exploris Micro
    /// </summary>
    public bool IsMerkurMicro => this.InstrumentModel == eInstModel.Exploris_MX;

    /// <summary>
    /// Checks the instrument model is Orbitrap Isora 480
    /// </summary>
    public bool IsMerkurHA => this.InstrumentModel == eInstModel.Isora_480;

    /// <summary>
    /// Checks the instrument model is Orbitrap Isora 240
    /// </summary>
    public bool IsMerkurHM => this.InstrumentModel == eInstModel.Isora_240;

    /// <summary>
    /// Checks the instrument model is Orbitrap Isora 120
    /// </summary>
    public bool IsMerkurHB => this.InstrumentModel == eInstModel.Isora_120;

    /// <summary>
    /// Checks the input instrument model is Isora or Explois S-lens Supported
    /// </summary>
    public bool IsSLensSupported(eInstModel instModel)
    {
        return instModel == eInstModel.Exploris_MX || instModel == eInstModel.Exploris_120 || instModel == eInstModel.Exploris_240 || instModel == eInstModel.Isora_120 || instModel == eInstModel.Isora_240;
    }

    /// <summary>
    /// Checks the instrument model is Orbitrap Exploris GC
    /// </summary>
    public bool IsMerkurGC => IsModelMerkurGC(this.InstrumentModel);

    /// <summary>
    /// Checks whether the given instrument model is Orbitrap Exploris GC
    /// </summary>
    public static bool IsModelMerkurGC(eInstModel model) => model == eInstModel.Exploris_GC;

    /// <summary>
    /// Checks the instrument model is Orbitrap Astral
    /// </summary>
    public static bool IsMerkurOlympus(eInstModel model) => model == eInstModel.Astral;

    /// <summary>
    /// Checks the instrument model is Merkur Quan Or Exploris 120 Or Orbitrap Exploris GC
    /// </summary>
    public bool IsMerkurBaseModel => this.IsExplorisOrIsoraBasic || this.IsMerkurQ || this.IsMerkurGC;

    /// <summary>
    /// Checks the instrument model is Exploris 120
    /// </summary>
    public bool IsMerkurB => this.InstrumentModel == eInstModel.Exploris_120;

    /// <summary>
    /// Checks the instrument model is Exploris 240
    /// </summary>
    public bool IsMerkurM => this.InstrumentModel == eInstModel.Exploris_240;

    /// <summary>
    /// Checks the UVPD is configured or not
    /// </summary>
    public bool IsUVPDConfigured
    {
      get
      {
        // This needs both the config entry and the UVPD feature being supported.
        return Data.Configuration.IsUVPDConfigured() && QUASANIXFeatureSupport.IsFeatureSupported(QUASANIXFeature.UVPD);
      }
    }

    /// <summary>
    /// Checks if the PTR is configured
    /// </summary>
    public bool IsPTRConfigured
    {
      get
      {
        return Data.Configuration.Settings.PTRConfigured;
      }
      set
      {
        Data.Configuration.Settings.PTRConfigured = value;
      }
    }

    /// <summary>
    /// Checks if the CALVIN is configured or not, available from TNGFWK 3.8
    /// </summary>
    public bool IsCalvinConfigured
    {
      get
      {
        return Data.Configuration.IsCalvinConfigured();
      }
    }

    /// <summary>
    /// Checks if the OT Transient licenses is enabled or not
    /// </summary>
    public bool IsOTTransientLicensed
    {
      get
      {
        return Data.Configuration.Settings.OTTransient;
      }
      set
      {
        Data.Configuration.Settings.OTTransient = value;
      }
    }

    /// <summary>
    /// Enables extended mass range for Eclipse model
    /// </summary>
    public bool EnableExtendedMassRange8k
    {
      get
      {
        return Data.Configuration.Settings.EnableExtendedMassRange8k;
      }

      set
      {
        Data.Configuration.Settings.EnableExtendedMassRange8k = value;
      }
    }

    /// <summary>
    /// Enable/Disable AcquireXLicense for the Eclipse model
    /// </summary>
    public bool EnableAcquireXLicense
    {
      get
      {
        return Data.Configuration.Settings.EnableAcquireXLicense;
      }
      set
      {
        Data.Configuration.Settings.EnableAcquireXLicense = value;
      }
    }

    /// <summary>
    /// Enable/Disable IsAcquireXSupport in sysinfo file for Eclipse and Titanium
    /// </summary>
    public bool IsAcquireXSupport { set => Data.Configuration.Settings.AcquireXSupport = value; }

    /// <summary>
    /// Checks if the FAIMS is configured or not
    /// </summary>
    public bool IsFAIMSConfigured
    {
      get
      {
        return Data.Configuration.Settings.FAIMSConfigured;
      }
      set
      {
        Data.Configuration.Settings.FAIMSConfigured = value;
        // The model info is refreshed because FAIMS appears in it only when this flag is set. This
        // setter does not save.
        SetFullModelInfo();
      }
    }

    public bool AllowFAIMSForAllSources
    {
      get
      {
        // These installed sources always allow FAIMS. Other sources allow it only through the
        // config flag or in development mode.
        if (InstalledSourceType == eInstalledSourceType.Sciex
        || InstalledSourceType == eInstalledSourceType.Spray
        || InstalledSourceType == eInstalledSourceType.eInstalledSourceType_APCI
        || InstalledSourceType == eInstalledSourceType.Ursa_Calif
        || InstalledSourceType == eInstalledSourceType.UV
        || InstalledSourceType == eInstalledSourceType.OptiSpray
        || InstalledSourceType == eInstalledSourceType.Califorinium_OptiSpray
        || InstalledSourceType == eInstalledSourceType.Aurum
        || InstalledSourceType == eInstalledSourceType.Heated_APCI)
        {
          return true;
        }

        return (Data.Configuration.Settings.AllowFAIMSForAllSources || DevelopmentConfig.DevMode);
      }
      set
      {
        Data.Configuration.Settings.AllowFAIMSForAllSources = value;
      }
    }

    /// <summary>
    /// Gets the Instrument Serial Number as 12 letter string from the config file
    /// </summary>
    public string InstrumentID
    {
      get
      {
        // When FTPC_MAC is null or blank, the fixed ID "000000000001" is returned.
        string controllerID = !string.IsNullOrWhiteSpace(Data.Configuration.FTPC_MAC) ? Data.Configuration.FTPC_MAC : "000000000001";
        return controllerID;
      }
    }

    /// <summary>
    /// Checks if the SOT is configured
    /// </summary>
    public bool IsSOTConfigured
    {
      get
      {
        // The stored flag counts only on Lumos-based models: Lumos, Eclipse, Ascend and IQ-X.
        return Data.Configuration.Settings.SOTConfigured && IsLumosBasedModel();
      }
      set
      {
        Data.Configuration.Settings.SOTConfigured = value;
      }
    }

    /// <summary>
    /// Checks if the PHIDM is configured
    /// </summary>
    public bool IsPhiSDMConfigured
    {
      get
      {
        // The stored flag counts only on Calcium instruments.
        return Data.Configuration.Settings.IsPhiSDMConfigured && IsCalcium();
      }
      set
      {
        Data.Configuration.Settings.IsPhiSDMConfigured = value;
      }
    }

    public bool IsAdvancedPeakAnnotation
    {
      get
      {
        // The shared Instance is used for the model checks, not this object. Calcium and
        // Exploris/Isora 480 models report true whatever the setting holds.
        return Data.Configuration.Settings.AdvancedPeakAnnotation || (Instance.IsCalcium() || Instance.IsExplorisOrIsoraAdvanced);
      }
      set
      {
        Data.Configuration.Settings.AdvancedPeakAnnotation = value;
      }
    }

    /// <summary>
    /// Checks if the instrument supports internal mass calibration FreeStyle feature
    /// </summary>
    public bool HasInternalMassCalibration
    {
      get
      {
        return !Instance.IsThorium();
      }
    }

    /// <summary>
    /// Checks if the API license is enabled or not
    /// </summary>
    public bool IsAPILicenseEnabled
    {
      get
      {
        // The stored flag counts only on Calcium or Thorium instruments.
        return Data.Configuration.Settings.IsAPILicenseEnabled && (IsCalcium() || IsThorium());
      }
      set
      {
        Data.Configuration.Settings.IsAPILicenseEnabled = value;
      }
    }

    /// <summary>
    /// Checks if the DDI Temp Raw file needs to be created during acquisition or not
    /// </summary>
    public bool CreateDDITempRawFile
    {
      get => Data.Configuration.Settings.CreateDDITempRawFile;
      set => Data.Configuration.Settings.CreateDDITempRawFile = value;
    }

    public bool SupportsRealTimeSearch
    {
      get { return IsCurModelSodiumBasedInst || InstrumentModel == eInstModel.Thorium_1; }
    }


    public bool SupportsRealTimeAlignment
    {
      get { return this.IsCalcium() || this.IsThorium(); }
    }

    public bool SupportsNextPointPrediction
    {
      get { return this.IsCalcium() || this.IsThorium(); }
    }

    /// <summary>
    /// This function is used to check if the instrument model supports real time library
    /// search
    /// </summary>
    public bool SupportsRealTimeLibrarySearch
    {
      get { return IsCurModelSodiumBasedInst || InstrumentModel == eInstModel.IQ_X || InstrumentModel == eInstModel.Thorium_1; }
    }

    /// <summary>
    /// Checks if the foreline pump is configured
    /// </summary>
    public bool ForelinePumpConfigured
    {
      get
      {
        return Data.Configuration.Settings.ForelinePumpConfigured;
      }
      set
      {
        Data.Configuration.Settings.ForelinePumpConfigured = value;
      }
    }

    public bool IsForlinePumpSupported => this.IsCalcium() || this.IsHyperion() || this.IsThorium();

    /// <summary>
    /// Gets the Device name
    /// </summary>
    /// <returns></returns>
    public string GetDeviceName()
    {
      if (IsHyperion())
      {
        return "QUASANIX_Hyperion";
      }
      else if (IsCalcium())
      {
        return "QUASANIX_Calcium";
      }
      else if (IsMerkur())
      {
        return "QUASANIX_Merkur";
      }
      else if (IsThorium())
      {
        return "QUASANIX_Thorium";
      }
      else
      {
        // The assert fires only in debug builds. Release builds return "QUASANIX_Unknown", which
        // UpdateDeviceKeyRegistry skips.
        Debug.Assert(false, "Device Name Not Defined!!!");
        return "QUASANIX_Unknown";
      }
    }

    /// <summary>
    /// Gets the List of CalSets which are available when the Advanced record setup is loaded
    /// </summary>
    /// <returns>a list of cal T-Tables that are useful for advanced methods</returns>
    public List<string> GetAvailableOptionalCalibrationSets()
    {
      List<string> itemsToAdd = new List<string>();

      if (IsCalcium())
      {
        bool EtdIcInstalled = false;

        // EasyIC is offered only when ETD is not installed but a component containing "ETD_CAL"
        // is.
        if (!IsETDInstalled())
        {
          if (IsInternalCalInstalled())
          {
            EtdIcInstalled = true;
          }
        }

        if (!IsCurModelSmallMoleculeInst)
        {
          itemsToAdd.Add("IntactProtein");
        }

        if (!IsCurModelSmallMoleculeInst)
        {
          itemsToAdd.Add("HighMass");
        }

        if (IsETDInstalled())
        {
          itemsToAdd.Add("ETD");
        }

        if (IsUVPDConfigured)
        {
          itemsToAdd.Add("UVPD");
        }

        if (EtdIcInstalled)
        {
          itemsToAdd.Add("EasyIC");
        }

        if (!IsCurModelSmallMoleculeInst)
        {
          itemsToAdd.Add("HighMass_Neg");
        }
      }

      return itemsToAdd;
    }

    /// <summary>
    /// Enables extended mass range for Model 3 FTMS spectrometers (Lumos, Eclipse, and Exploris 480)
    /// </summary>
    public bool EnableExtendedMassRange16k
    {
      get
      {
        return Data.Configuration.Settings.EnableExtendedMassRange16k;
      }
      set
      {
        Data.Configuration.Settings.EnableExtendedMassRange16k = value;
      }
    }

    /// <summary>
    /// Checks if the high quad is enabled or not
    /// </summary>
    public bool EnableHighQuad
    {
      get
      {
        return Data.Configuration.Settings.EnableHighQuad;
      }
      set
      {
        Data.Configuration.Settings.EnableHighQuad = value;
      }
    }

    /// <summary>
    /// Checks if the Negative Ion Ion is enabled or not
    /// </summary>
    public bool EnableNegativeIonIon
    {
      get
      {
        return Data.Configuration.Settings.EnableNegativeIonIon;
      }
      set
      {
        Data.Configuration.Settings.EnableNegativeIonIon = value;
      }
    }

    /// <summary>
    /// Wether the current instrument is a Titanium instrument
    /// </summary>
    public bool IsTitanium
    {
      get
      {
        return IsModelTitanium(InstrumentModel);
      }
    }

    /// <summary>
    /// Wether the current instrument is a Titanium series instrument.
    /// </summary>
    public bool IsTitaniumSeriesInstrument => IsTitanium && InstrumentLabel != eInstrumentLabel.eInstrumentLabel_None;

    /// <summary>
    /// Returns the name of the Titanium series for the instrument.
    /// </summary>
    public string TitaniumSeriesName
    {
      // The word "Edition" is removed from the label's description and the result is trimmed.
      get => InstrumentLabel.GetDescription().Replace("Edition", "").Trim();
    }

    /// <summary>
    /// Wether the given instrument model is a Titanium instrument
    /// </summary>
    /// <param name="model"></param>
    /// <returns>
    /// The given instrument is a Titanium instrument.
    /// </returns>
    public static bool IsModelTitanium(eInstModel model)
    {
      return (model == eInstModel.Titanium);
    }

    /// <summary>
    /// Self-Check on Calcium instruments, Self-Calibration on Merkur instruments.
    /// </summary>
    public string SelfCheckName
    {
      get { return IsMerkur() ? "Self-Calibration" : "Self-Check"; }
    }

    public bool IsSelfCheckAllowed()
    {
      return IsIDX2() || IsMerkur() || IsThorium() || IsTitanium;
    }

    public bool IsIntactProteinAppModeSupported
    {
      get
      {
        return !IsThorium();
      }
    }


    #region DeviceWebApp

    // DDI Base Address that resulted from discovery.
    public string DDIBaseAddress
    {
      get
      {
        return Data.Configuration.DDIBaseAddress;
      }
    }

    // Device Control Port
    public string DCPort
    {
      get
      {
        return Data.Configuration.DCPort;
      }
    }


    // DeviceWebApps Port
    public string DeviceWebAppsPort
    {
      get
      {
        return Data.Configuration.DeviceWebAppsPort;
      }
    }

    public string DeviceWebUIPort => Data.Configuration.DeviceWebUIPort;

    public string DeviceWebUIBaseAddress => Data.Configuration.DeviceWebUIBaseAddress;

    public bool RunningInPod => Data.Configuration.RunningInPod;

    /// <summary>
    /// Updates the Version in the QUASANIXConfig with the version numbers from the Multi assemblyINfo file
    /// </summary>
    private void UpdateVersion()
    {
      if (!IsMerkur())
      {
        // The version fields are stamped from this assembly's version on every save, except on
        // Merkur instruments, where they are left as loaded.
        Version vers = GetType().Assembly.GetName().Version;
        this.Version.MajorNumber = (uint)vers.Major;
        this.Version.MinorNumber = (uint)vers.Minor;
        this.Version.BuildNumber = (uint)vers.Build;
        this.Version.RevisionNumber = (uint)vers.Revision;
      }
    }

    public string DDIModelForDeviceKey
    {
      get
      {
        switch (InstrumentModel)
        {
          case eInstModel.Thorium_1:
            return "Thorium";
          case eInstModel.Fusion:
            return "Fusion";
          case eInstModel.Lumos:
            return "Lumos";
          case eInstModel.Helios:
            return "Helios";
          case eInstModel.ID_X:
            return "ID_X";
          case eInstModel.Eclipse:
            return "Eclipse";
          case eInstModel.Cascadion:
            return "Cascadion";
          case eInstModel.Endura:
            return "Endura";
          case eInstModel.Quantiva:
            return "Quantiva";
          case eInstModel.Endura_MD:
            return "Endura_MD";
          case eInstModel.Exploris_480:
            return "Exploris_480";
          case eInstModel.Exploris_120:
            return "Exploris_120";
          case eInstModel.Exploris_240:
            return "Exploris_240";
          case eInstModel.Quan:
            return "Quan";
          case eInstModel.Exploris_MX:
            return "Exploris_MX";
          case eInstModel.Exploris_GC:
            return "Exploris_GC";
          case eInstModel.Quantis:
            return "Quantis";
          case eInstModel.Altis:
            return "Altis";
          case eInstModel.Fortis:
            return "Fortis";
          case eInstModel.Quantis_MD:
            return "Quantis_MD";
          case eInstModel.Altis_MD:
            return "Altis_MD";
          case eInstModel.Quantis_Plus:
            return "Quantis_Plus";
          case eInstModel.Altis_Plus:
            return "Altis_Plus";
          case eInstModel.Fortis_Plus:
            return "Fortis_Plus";
          case eInstModel.IQ_X:
            return "IQ_X";
          case eInstModel.Titanium:
            return "Titanium";
          case eInstModel.Astral:
            return "Astral";
          case eInstModel.Isora_480:
            return "Isora_480";
          case eInstModel.Isora_240:
            return "Isora_240";
          case eInstModel.Isora_120:
            return "Isora_120";
          default:
            return "Unknown";
        }
      }
    }

    public string DDIModelName
    {
      get => GetDDIModelNameForInstrumentModel(this.InstrumentModel);
    }

    public string DDIFamilyName
    {
      get
      {
        if (this.IsCalcium())
          return "Tribrid";
        else if (this.IsHyperion())
          return "TSQ";
        else if (this.IsMerkur())
        {
          // Within Merkur, Astral is checked before Isora, and any other model falls back to
          // "Exploris".
          if (this.IsMerkurO)
            return "Astral";
          else if (this.IsIsoraModel)
            return "Isora";
          else
            return "Exploris";
        }
        else if (this.IsThorium())
          return "Thorium";
        else
          return string.Empty;
      }
    }

    /// <summary>
    /// This is the reverse of DDIFamilyName. Astral, Isora and Exploris all map to "Merkur", and
    /// unknown input gives an empty string.
    /// </summary>
    public static string GetInstrumentFamilyforDDIFamily(string ddiFamily)
    {
      switch (ddiFamily)
      {
        case "Tribrid":
          return "Calcium";
        case "TSQ":
          return "Hyperion";
        case "Exploris":
        case "Astral":
        case "Isora":
          return "Merkur";
        case "Thorium":
          return "Thorium";
        default:
          return string.Empty;
      }
    }

    public static string GetDDIModelNameForInstrumentModel(eInstModel instModel)
    {
      return GetProductName(instModel);
    }

    public string InstrumentFamilyName
    {
      get
      {
        if (this.IsCalcium())
          return "Calcium";
        else if (this.IsHyperion())
          return "Hyperion";
        else if (this.IsMerkur())
          return "Merkur";
        else if (this.IsThorium())
          return "Thorium";
        else
          return string.Empty;
      }
    }

    public string DeviceKey
    {
      get
      {
        // Splitting with a null separator array splits on whitespace and drops empty entries. The
        // serial loses all its spaces, so "AB 12 34" becomes "AB1234". The key is then built as,
        // for example, "Tribrid-Eclipse-AB1234".
        string serialNumber = string.Join("", Data.Configuration.SerialNumber.Split(default(string[]), StringSplitOptions.RemoveEmptyEntries));

        return $"{this.DDIFamilyName}-{this.DDIModelForDeviceKey}-{serialNumber}";
      }
    }

    public string DDIMessageDataSource
    {
      get
      {
        return "DDI_" + this.DeviceKey;
      }
    }

    public string DeviceType => "MS";

    public string DeviceClass => "MS";

    public string DdiOriginId => Environment.MachineName;

    /// <summary>
    /// The result looks like "ddi-quasanix-TSQ-" followed by the full four-part assembly version.
    /// </summary>
    public string CompatibilityId => $"ddi-quasanix-{this.DDIFamilyName}-{this.GetType().Assembly.GetName().Version}";

    #endregion

    #region Model Specific Properties

    /// <summary>
    /// gets the gas inlet bore (standard or large) based on the instModel
    /// </summary>
    public eGasInletBore GasInletBore
    {
      get
      {
        return GeteGasInletBore(InstrumentModel);
      }
    }

    public static eGasInletBore GeteGasInletBore(eInstModel instrumentModel)
    {
      switch (instrumentModel)
      {
        case eInstModel.Fusion:
        case eInstModel.Cascadion:
        case eInstModel.Endura:
        case eInstModel.Exploris_120:
        case eInstModel.Exploris_240:
        case eInstModel.Quan:
        case eInstModel.Quantis:
        case eInstModel.Fortis:
        case eInstModel.ID_X:
        case eInstModel.Exploris_MX:
        case eInstModel.Exploris_GC:
        case eInstModel.Quantis_MD:
        case eInstModel.Quantis_Plus:
        case eInstModel.Fortis_Plus:
        case eInstModel.IQ_X:
        case eInstModel.Isora_240:
        case eInstModel.Isora_120:
          return eGasInletBore.Standard;
        case eInstModel.Thorium_1:
        case eInstModel.Quantiva:
        case eInstModel.Lumos:
        case eInstModel.Exploris_480:
        case eInstModel.Altis:
        case eInstModel.Helios:
        case eInstModel.Altis_MD:
        case eInstModel.Eclipse:
        case eInstModel.Altis_Plus:
        case eInstModel.Titanium:
        case eInstModel.Astral:
        case eInstModel.Isora_480:
          return eGasInletBore.Large;
        default:
          // Any model not listed, including Unknown, throws ArgumentException.
          throw new ArgumentException(string.Format("Inlet bore for model {0} not known", instrumentModel));
      }
    }

    public bool IsCalcium()
    {
      return IsCalcium(this.InstModel);
    }

    /// <summary>
    /// A model belongs to the family whose codename its text holds, or when the family's list of
    /// models names it.
    /// </summary>
    private static bool IsOfFamily(string model, string family)
    {
      return model.Contains(family) || GetAllInstModels(family).Any(m => m.ToString() == model);
    }

    public static bool IsCalcium(string model)
    {
      return IsOfFamily(model, "Calcium");
    }

    public bool IsHyperion()
    {
      return IsHyperion(this.InstModel);
    }

    public static bool IsHyperion(string model)
    {
      return IsOfFamily(model, "Hyperion");
    }

    public bool IsMerkur()
    {
      return IsMerkur(this.InstModel);
    }

    public static bool IsMerkur(string model)
    {
      return IsOfFamily(model, "Merkur");
    }

    public bool IsThorium()
    {
      return IsThorium(this.InstModel);
    }

    public static bool IsThorium(string model)
    {
      // Thorium also matches when the model text equals the Thorium enum name exactly, as well as
      // by substring.
      return model.Contains("Thorium") || model.Equals(eInstModel.Thorium_1.ToString());
    }
    public bool IsFusion()
    {
      return this.InstrumentModel.Equals(eInstModel.Fusion);
    }

    public static bool IsFusion(eInstModel model)
    {
      return model.Equals(eInstModel.Fusion);
    }

    public bool IsLumos()
    {
      return this.InstrumentModel.Equals(eInstModel.Lumos);
    }

    public bool IsIDX1()
    {
      return this.InstrumentModel.Equals(eInstModel.ID_X);
    }

    public bool IsEclipse()
    {
      return this.InstrumentModel.Equals(eInstModel.Eclipse);
    }

    public bool IsIDX2()
    {
      return this.InstrumentModel.Equals(eInstModel.IQ_X);
    }

    public bool IsFusionOrLumos()
    {
      return this.InstrumentModel.Equals(eInstModel.Fusion) || this.InstrumentModel.Equals(eInstModel.Lumos);
    }

    public bool IsLumosBasedModel()
    {
      return (this.InstrumentModel.Equals(eInstModel.Lumos) || this.InstrumentModel.Equals(eInstModel.Eclipse)
          || this.InstrumentModel.Equals(eInstModel.Titanium) || this.InstrumentModel.Equals(eInstModel.IQ_X));
    }

    public static bool IsLumosBasedModel(eInstModel model)
    {
      return (model.Equals(eInstModel.Lumos) || model.Equals(eInstModel.Eclipse) || model.Equals(eInstModel.Titanium) || model.Equals(eInstModel.IQ_X));
    }

    public bool IsSuhaili()
    {
      return this.InstrumentModel == eInstModel.Cascadion;
    }

    public static bool IsSuhaili(eInstModel model)
    {
      return model.Equals(eInstModel.Cascadion);
    }

    public bool IsMD()
    {
      return (IsEnduraMD() || IsQuantisMD() || IsAltisMD());
    }

    public static bool IsMD(eInstModel model)
    {
      return (model.Equals(eInstModel.Endura_MD) || model.Equals(eInstModel.Quantis_MD) || model.Equals(eInstModel.Altis_MD));
    }

    public bool IsQuantisMD()
    {
      return this.InstrumentModel.Equals(eInstModel.Quantis_MD);
    }

    public bool IsAltisMD()
    {
      return this.InstrumentModel.Equals(eInstModel.Altis_MD);
    }

    public bool IsEnduraMD()
    {
      return this.InstrumentModel.Equals(eInstModel.Endura_MD);
    }

    public bool IsHyperionU()
    {
      return this.InstrumentModel.Equals(eInstModel.Quantiva);
    }

    public bool IsHyperionA()
    {
      return this.InstrumentModel.Equals(eInstModel.Endura);
    }

    public static bool IsHyperionA(eInstModel model)
    {
      return model.Equals(eInstModel.Endura);
    }

    public bool IsQuantis()
    {
      return this.InstrumentModel.Equals(eInstModel.Quantis);
    }

    public bool IsAltis()
    {
      return this.InstrumentModel.Equals(eInstModel.Altis);
    }

    public bool IsEOS()
    {
      return this.InstrumentModel.Equals(eInstModel.Fortis);
    }

    public bool IsPlusModel()
    {
      return (this.IsQuantisPlus() || this.IsAltisPlus() || this.IsFortisPlus());
    }

    public bool IsQuantisPlus()
    {
      return this.InstrumentModel.Equals(eInstModel.Quantis_Plus);
    }

    public bool IsAltisPlus()
    {
      return this.InstrumentModel.Equals(eInstModel.Altis_Plus);
    }

    public bool IsFortisPlus()
    {
      return this.InstrumentModel.Equals(eInstModel.Fortis_Plus);
    }

    public bool IsHelios()
    {
      return this.InstrumentModel.Equals(eInstModel.Helios);
    }

    public bool IsCalciumEclipseOrAscend()
    {
      return this.InstrumentModel.Equals(eInstModel.Eclipse) || this.InstrumentModel.Equals(eInstModel.Titanium);
    }

    #endregion Model Specific Properties

    #region Source Related

    public string GetGHSourceName()
    {
      return GetGHSourceName(this.SubSourceType);
    }

    public string GetGHSourceName(eSubSourceType subType)
    {
      string subsourceType = "";
      if (subType == eSubSourceType.NanoCart)
        subsourceType = "NanoCart";
      else if (subType == eSubSourceType.OptiSpray)
        subsourceType = "OptiSpray";
      else
        subsourceType = "Any";

      return subsourceType;
    }

    public bool IsActiveSourceUrsa()
    {
      return this.ActiveSourceType == eSourceType.Ursa;
    }

    public bool IsActiveSourceGateshead()
    {
      return this.ActiveSourceType == eSourceType.eSourceType_Gateshead;
    }

    public bool IsCalifornium()
    {
      return this.ActiveSourceType == eSourceType.eSourceType_Gateshead && SubSourceType == eSubSourceType.OptiSpray;
    }

    public bool IsAurum()
    {
      return this.ActiveSourceType == eSourceType.eSourceType_Gateshead && SubSourceType == eSubSourceType.NanoCart;
    }

    public bool IsOptiMaxPlusInstalledSource()
    {
      return IsOptiMaxPlusInstalledSource(this.InstalledSourceType);
    }

    public bool IsOptiMaxPlusInstalledSource(eInstalledSourceType installedSrc)
    {
      return (installedSrc == eInstalledSourceType.OptiSpray || installedSrc == eInstalledSourceType.Califorinium_OptiSpray || installedSrc == eInstalledSourceType.Aurum);
    }

    public bool DisplayLCPanelInTune()
    {
      return IsActiveSourceGateshead();
    }

    public bool CanUseFaims()
    {
      return true;
    }
    #endregion Source Related

    #region Component Configuration

    public void ConfigurePTRComponent(bool isConfigured)
    {
      // This sets both the settings flag and the component entry, then rebuilds the list so the
      // model info and the file agree.
      IsPTRConfigured = isConfigured;
      Data.Configuration.SetPTRConfigured(isConfigured);
      ConfiguredComponents = (from x in Data.Configuration.CONFIGURABLE_COMPONENT
                              where x.InUse.Trim().ToUpper() == "YES"
                              select x.Name).ToList();
      SetFullModelInfo();
      Save();
    }

    public bool HasFT()
    {
      return (IsCalcium() && !IsThorium()) || IsMerkur() || IsHelios();
    }

    public bool IsETDInstalled()
    {
      // The name match ignores case. ConfiguredComponents must have been built first, which
      // Initialize does.
      string existingInstaller = ConfiguredComponents.Find(x => x.ToUpper() == "ETD");
      return existingInstaller != null;
    }

    public bool IsInternalCalInstalled()
    {
      string existing = ConfiguredComponents.Find(x => x.ToUpper().Contains("ETD_CAL"));
      return existing != null;
    }

    public bool IsETDInternalCalInstalled()
    {
      // This Contains check also matches "ETD_CAL" entries. IsETDInstalled needs the exact name
      // "ETD".
      string existing = ConfiguredComponents.Find(x => x.ToUpper().Contains("ETD"));
      return existing != null;
    }

    public bool IsUVPDConfigUIAllowed()
    {
      return InstrumentModel.Equals(eInstModel.Lumos)
          || InstrumentModel.Equals(eInstModel.Eclipse)
          || InstrumentModel.Equals(eInstModel.Titanium)
          || InstrumentModel.Equals(eInstModel.IQ_X);
    }

    public bool IsMethodProfileModeAllowed()
    {
      return Data.Configuration.EnableProfile && DevelopmentConfig.MatchMACAddress(Data.Configuration.DS_MAC);
    }

    public void UpdateSourceType(eInstalledSourceType installedSrcType, eSourceType activeSrcType, eSubSourceType subSourceType)
    {
      // If the installed or active source is Unknown, nothing is changed or saved, and the URSA
      // component is not touched.
      if (installedSrcType == eInstalledSourceType.Unknown || activeSrcType == eSourceType.eSourceType_Unknown)
      {
        return;
      }

      bool sourceTypeChanged = false;
      if (this.InstalledSourceType != installedSrcType)
      {
        this.InstalledSourceType = installedSrcType;
        sourceTypeChanged = true;
      }

      if (this.ActiveSourceType != activeSrcType)
      {
        this.ActiveSourceType = activeSrcType;
        sourceTypeChanged = true;
      }

      if (this.SubSourceType != subSourceType)
      {
        this.SubSourceType = subSourceType;
        sourceTypeChanged = true;
      }

      // This runs whether or not anything changed, and it saves on its own. A call can therefore
      // save once here and again below.
      ConfigureURSAComponent(activeSrcType == eSourceType.Ursa);

      // Save to the file if the values were changed
      if (sourceTypeChanged)
      {
        Save();
      }
    }

    public void UpdateCurrentSubSourceType(eSubSourceType subSourceType)
    {
      CurrentSubSourceType = subSourceType;
      Logger.LogInfo($"SysInfo: ReceivedSubSourceInfo received: Sub Source: {subSourceType} ");
    }

    /// <summary>
    /// Configure the UVPD component into the config file\
    /// </summary>
    /// <param name="bInUse">Set the flag based on this param</param>
    public void ConfigureUVPDComponent(bool bInUse)
    {
      Data.Configuration.SetUVPDConfigured(bInUse);
      ConfiguredComponents = (from x in Data.Configuration.CONFIGURABLE_COMPONENT
                              where x.InUse.Trim().ToUpper() == "YES"
                              select x.Name).ToList();
      SetFullModelInfo();
      Save();
    }

    /// <summary>
    /// Configures the foreline pump, used to control pump when no instrument software is running
    /// </summary>
    /// <param name="bConfigured"></param>
    public void ConfigureForelinePump(bool bConfigured)
    {
      ForelinePumpConfigured = bConfigured;
      Save();
    }

    /// <summary>
    /// Set the Config gateshead source param
    /// </summary>
    /// <param name="bInUse">true, if gateshead source is in use</param>
    public void ConfigureGatesheadComponent(bool bInUse)
    {
      // The bInUse argument is not read. Configured state comes from SetGatesheadConfigured alone.
      Data.Configuration.SetGatesheadConfigured();
      ConfiguredComponents = (from x in Data.Configuration.CONFIGURABLE_COMPONENT
                              where x.InUse.Trim().ToUpper() == "YES"
                              select x.Name).ToList();
      SetFullModelInfo();
      Save();
    }

    /// <summary>
    /// Set the Config URSA flag based on bInUse
    /// </summary>
    /// <param name="bInUse">Set inuse to true or false</param>
    public void ConfigureURSAComponent(bool bInUse)
    {
      Data.Configuration.SetUrsaConfigured(bInUse);
      ConfiguredComponents = (from x in Data.Configuration.CONFIGURABLE_COMPONENT
                              where x.InUse.Trim().ToUpper() == "YES"
                              select x.Name).ToList();
      SetFullModelInfo();
      Save();
    }

    /// <summary>
    /// Configure the CALVIN component into the config file
    /// </summary>
    /// <param name="bInUse">Set the flag based on this param</param>
    public void ConfigureCalvinComponent(bool bInUse)
    {
      Data.Configuration.SetCalvinConfigured(bInUse);
      ConfiguredComponents = (from x in Data.Configuration.CONFIGURABLE_COMPONENT
                              where x.InUse.Trim().ToUpper() == "YES"
                              select x.Name).ToList();
      SetFullModelInfo();
      Save();
    }

    /// <summary>
    /// Configures the syringe pump into the config file
    /// </summary>
    public void ConfigureSyringe()
    {
      Data.Configuration.Inlets.SyringePump.InUse = true;
      Save();
    }

    /// <summary>
    /// Configures the number of DV into the config file
    /// </summary>
    /// <param name="noOfDVs">Number of DV's to configure</param>
    public void ConfigureDivertValves(int noOfDVs)
    {
      Debug.Assert(noOfDVs <= 2);
      // The divert valve count only grows, up to 2. Smaller or equal counts are ignored without a
      // save.
      if (noOfDVs <= 2 && Data.Configuration.Inlets.DivertValve.InUseCount < noOfDVs)
      {
        Data.Configuration.Inlets.DivertValve.InUseCount = noOfDVs;
        Save();
      }
    }

    /// <summary>
    /// Configures the LBP into the config file
    /// </summary>
    /// <param name="lbpBoard">LBP Board</param>
    public void ConfigureLBPComponent(LBPBoards lbpBoard)
    {
      Data.Configuration.SetLBPConfigured(lbpBoard);
      // This rebuilds ConfiguredComponents and the model info, then saves.
      RefreshConfigComponents();
    }

    /// <summary>
    /// Get the Configured LBP Board
    /// </summary>
    /// <returns>LBP Board</returns>
    public LBPBoards GetConfiguredLBPComponent()
    {
      LBPBoards lbpProductConfigured;
      FindOrDefaultConfiguredLBPComponent(out lbpProductConfigured);
      return lbpProductConfigured;
    }

    public bool IsCmdItemConfigured(string cmdItemName)
    {
      // && binds tighter than ||. "UVPD" therefore counts as configured only on Lumos or IQ_X,
      // while "URSA" and "Gateshead" are always reported as configured. Any other name must be in
      // ConfiguredComponents of the shared Instance.
      return (this.IsLumos() || this.IsIDX2())
                       && cmdItemName == "UVPD"
                       || cmdItemName == "URSA"
                       || cmdItemName == "Gateshead"
                       || Instance.ConfiguredComponents.Contains(cmdItemName);
    }

    private bool FindOrDefaultConfiguredLBPComponent(out LBPBoards lbpBoard)
    {
      lbpBoard = LBPBoards.LBP;
      string existingLBPInstaller = ConfiguredComponents.Find(x => x.ToUpper().Contains("LBP"));
      bool lbpConfigurationFound = !string.IsNullOrWhiteSpace(existingLBPInstaller);

      if (!lbpConfigurationFound)
      {
        // When no LBP component is configured, Quantis and Altis default to LBP40 and every other
        // model defaults to LBP20.
        lbpBoard = IsQuantis() || IsAltis() ? LBPBoards.LBPA : LBPBoards.LBP;
      }
      else
      {
        // A configured component named exactly "LBP" maps to LBP20. Any other name that contains
        // "LBP" maps to LBP40.
        lbpBoard = existingLBPInstaller == "LBP" ? LBPBoards.LBP : LBPBoards.LBPA;
      }

      // The return value tells whether an LBP entry was found, not which board was chosen.
      // Initialize uses a false result to write the default board into the config.
      return lbpConfigurationFound;
    }

    /// <summary>
    /// Refresh the in memory configuration that has been saved to disk and requires a refresh
    /// </summary>
    private void RefreshConfigComponents()
    {
      ConfiguredComponents = (from x in Data.Configuration.CONFIGURABLE_COMPONENT
                              where x.InUse.Trim().ToUpper() == "YES"
                              select x.Name).ToList();
      SetFullModelInfo();
      Save();
    }

    #endregion Component Configuration

    #region Print and Save

    /// <summary>
    /// Returns string representation of the class. For Debugging purposes
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return $"Model: {InstModel} Source: {InstalledSourceType} Model Info: {FullModelInfo} Version: {Version}";
    }

    /// <summary>
    /// Save the configuration in file QUASANIXConfig.xml file
    /// </summary>
    public bool Save()
    {
      // Save writes to the file the instance was loaded from.
      FileInfo fi = new FileInfo(QUASANIXConfigFileName);
      if (fi.Exists)
      {
        try
        {
          // Copy as Prev
          string prevFile = Path.Combine(fi.DirectoryName, "Prev_" + fi.Name);
          // Only one backup is kept. "Prev_" plus the file name is overwritten on each save.
          fi.CopyTo(prevFile, true);
        }
        catch (Exception ex)
        {
          // A failed backup does not stop the save.
          Logger.LogInfo("Failed to rename the current config file: {0}", ex.Message);
        }
      }

      UpdateVersion();
      bool bSaved = QUASANIXConfigBase<SysInfoData>.SaveConfig(Data, QUASANIXConfigFileName);

      // For backwards compatability: If the save succeeded then publish the config update event
      if (bSaved)
      {
        // The change event is published only after a successful write and only once the server is
        // initialized. Earlier saves go out without notice.
        if (QUASANIXServer.Instance.IsInitialized)
        {
          QUASANIXServer.Instance.PublishToEventService(new SysInfoChangedEventData(GetByteArray()));
        }
      }

      return bSaved;
    }

    /// <summary>
    /// Writes sysinfo data to stream
    /// </summary>
    /// <param name="stream">stream to which config data is written</param>
    public bool Save(Stream stream)
    {
      // Stream saves stamp the version too but publish no event and keep no backup.
      UpdateVersion();
      return QUASANIXConfigBase<SysInfoData>.SaveConfig(Data, stream);
    }

    /// <summary>
    /// Returns a byte array of sysinfo data
    /// </summary>
    /// <returns>Byte array of sysinfo data</returns>
    public byte[] GetByteArray()
    {
      return QUASANIXConfigBase<SysInfoData>.GetByteArray(Data);
    }

    /// <summary>
    /// Set the full model information of the instrument;
    /// </summary>
    private void SetFullModelInfo()
    {
      StringBuilder modelInfo = new StringBuilder();
      modelInfo.Append(GetProductName(InstrumentModel));
      StringBuilder components = new StringBuilder();
      if (ConfiguredComponents.Count > 0)
      {
        foreach (string component in ConfiguredComponents)
        {
          // FAIMS component should not be a part of full model info as it can be hot swappable
          if ((!component.Equals(FAIMSComponentName)) || IsFAIMSConfigured)
          {
            components.Append(component);
            components.Append("  ");
          }
        }
      }

      // " with " is appended only when at least one component was listed. Each component is
      // followed by two spaces, so the text ends in trailing spaces.
      if (!string.IsNullOrEmpty(components.ToString()))
      {
        modelInfo.Append(" with ");
        modelInfo.Append(components.ToString());
      }

      FullModelInfo = modelInfo.ToString();
    }

    /// <summary>
    /// Get the current config file version from Data object
    /// </summary>
    /// <returns>Config file verison</returns>
    private int GetCurrentConfigFileVersion()
    {
      // This reads the file on disk, not Data. It throws FileNotFoundException when the file is
      // absent.
      if (!File.Exists(QUASANIXConfigFileName))
      {
        throw new FileNotFoundException(string.Empty, QUASANIXConfigFileName);
      }

      SysInfoData configInfo = QUASANIXConfigBase<SysInfoData>.LoadConfig(QUASANIXConfigFileName, false);
      return configInfo.ConfigFileVersion;
    }

    /// <summary>
    /// Match config version
    /// </summary>
    /// <param name="configDataVersion">Config version</param>
    private void MatchConfigVersion(int configDataVersion)
    {
      if (configDataVersion != GetCurrentConfigFileVersion())
        throw new Exception("Configuration data version mismatch");
    }

    #endregion Print and Save

    #region NanoFlex capillary methods

    public CapillaryType GetCapillaryType(eInstModel instModel)
    {
      switch (instModel)
      {
        case eInstModel.Fusion:
        case eInstModel.Cascadion:
        case eInstModel.Endura:
        case eInstModel.ID_X:
        case eInstModel.Exploris_120:
        case eInstModel.Exploris_240:
        case eInstModel.Quantis:
        case eInstModel.Exploris_MX:
        case eInstModel.Quantis_Plus:
        case eInstModel.IQ_X:
        case eInstModel.Isora_240:
        case eInstModel.Isora_120:
          return CapillaryType.ReducedCapillaryFlex;
        case eInstModel.Thorium_1:
        case eInstModel.Lumos:
        case eInstModel.Exploris_480:
        case eInstModel.Altis:
        case eInstModel.Eclipse:
        case eInstModel.Altis_Plus:
        case eInstModel.Titanium:
        case eInstModel.Astral:
        case eInstModel.Isora_480:
          return CapillaryType.ReducedCapillary;
        case eInstModel.Quantiva:
          return CapillaryType.CapillaryFlex;
        case eInstModel.Quantiva_MD:
        case eInstModel.Endura_MD:
        case eInstModel.Quan:
        case eInstModel.Exploris_GC:
        case eInstModel.Fortis:
        case eInstModel.Quantis_MD:
        case eInstModel.Altis_MD:
        case eInstModel.Fortis_Plus:
        case eInstModel.Helios:
        // Every model not listed gets the plain capillary.
        default:
          return CapillaryType.Capillary;
      }
    }

    /// <summary>
    /// Get type of capillary for Instrument
    /// </summary>
    /// <returns></returns>
    public CapillaryType GetCapillaryType()
    {
      return GetCapillaryType(InstrumentModel);
    }

    public static string GetCustomerFacingProductName(eInstModel model)
    {
      string productName = "Unknown";
      switch (model)
      {
        case eInstModel.Fusion:
          productName = "Orbitrap Fusion";
          break;
        case eInstModel.Lumos:
          productName = "Orbitrap Fusion Lumos";
          break;
        case eInstModel.Helios:
          productName = "Helios";
          break;
        case eInstModel.ID_X:
          productName = "Orbitrap IDX";
          break;
        case eInstModel.Eclipse:
          productName = "Orbitrap Eclipse";
          break;
        case eInstModel.Cascadion:
          productName = "TSQ Cascadion";
          break;
        case eInstModel.Endura:
          productName = "TSQ Endura";
          break;
        case eInstModel.Quantiva:
          productName = "TSQ Quantiva";
          break;
        case eInstModel.Endura_MD:
          productName = "TSQ Endura MD";
          break;
        case eInstModel.Exploris_480:
          productName = "Orbitrap Exploris 480";
          break;
        case eInstModel.Exploris_120:
          productName = "Orbitrap Exploris 120";
          break;
        case eInstModel.Exploris_240:
          productName = "Orbitrap Exploris 240";
          break;
        case eInstModel.Quan:
          productName = "Merkur Quan";
          break;
        case eInstModel.Exploris_MX:
          productName = "Orbitrap Exploris MX";
          break;
        case eInstModel.Exploris_GC:
          productName = modelNameGC;
          break;
        case eInstModel.Quantis:
          productName = "TSQ Quantis";
          break;
        case eInstModel.Altis:
          productName = "TSQ Altis";
          break;
        case eInstModel.Fortis:
          productName = "TSQ Fortis";
          break;
        case eInstModel.Quantis_MD:
          productName = "TSQ Quantis MD";
          break;
        case eInstModel.Altis_MD:
          productName = "TSQ Altis MD";
          break;
        case eInstModel.Quantis_Plus:
          productName = "TSQ Quantis Plus";
          break;
        case eInstModel.Altis_Plus:
          productName = "TSQ Altis Plus";
          break;
        case eInstModel.Fortis_Plus:
          productName = "TSQ Fortis Plus";
          break;
        case eInstModel.IQ_X:
          productName = "Orbitrap IQX";
          break;
        case eInstModel.Titanium:
          productName = "Calcium Titanium";
          break;
        case eInstModel.Astral:
          productName = "Orbitrap Astral";
          break;
        case eInstModel.Thorium_1:
          productName = "Thorium";
          break;
        case eInstModel.Isora_480:
          productName = "Orbitrap Isora 480";
          break;
        case eInstModel.Isora_240:
          productName = "Orbitrap Isora 240";
          break;
        case eInstModel.Isora_120:
          productName = "Orbitrap Isora 120";
          break;
      }

      return productName;
    }

    #endregion NanoFlex capillary methods

    /// <summary>
    /// Updates the device key registry
    /// </summary>
    public void UpdateDeviceKeyRegistry()
    {
      try
      {
        string deviceName = GetDeviceName();
        if (string.IsNullOrEmpty(deviceName) || deviceName == "QUASANIX_Unknown")
        {
          return;
        }

        // _deviceName is QUASANIX_Merkur but we need QUASANIX-Merkur for last param in GetDeviceRegistryKey()
        deviceName = deviceName.Replace('_', '-');

        RegistryKey deviceRegKey = RegistryHelper.GetDeviceRegistryKey(deviceName);

        RegistryHelper.SetRegistryValue(deviceRegKey, "DeviceKey", DeviceKey);
      }
      catch (Exception ex)
      {
        // Registry failures are logged and swallowed, so startup continues.
        Logger.LogError(ex, "Failed to update device key '" + DeviceKey + "' registry entry.");
      }
    }
  }
}
