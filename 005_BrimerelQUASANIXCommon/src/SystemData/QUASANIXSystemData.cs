/*
 * Reads the system data XML document through the encryption helper and builds lists of status
 * items, system parameter attributes and calibration item attributes from it. It also converts gas
 * flow strings through per-gas polynomials. Each public loader rereads the file and first takes
 * the base section whose model or family attribute matches the instrument. It then appends, for
 * each configured component name, the section tagged with that CONFIGURABLE_COMPONENT, but only
 * when exactly one such section exists. Status lists can then be pruned using flags read from the
 * SysInfo singleton, and calibration items take model-specific overrides. The enum helpers map
 * names to enum values and return sentinel results on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.Encryption;
using Brimerel.QUASANIX.Common.Log;
using Brimerel.QUASANIX.Common.Utils;

namespace Brimerel.QUASANIX.Common.SystemData
{
    public class QUASANIXSystemData
    {
        public static List<string> HypGainParamIDs = new List<string>() { "PosGainA", "PosGainB", "NegGainA", "NegGainB" };
        /// <summary>
        /// ValueId numbers that LoadStatusList removes when the active source passes the
        /// IsActiveSourceGateshead check and the IsCalifornium check. They are matched against
        /// StatusItem.ValueId, not IDName.
        /// </summary>
        private static List<int> GHAurumReadbackIDs = new List<int> { 478, 479, 480, 481, 484 };
        /// <summary>
        /// ValueId numbers that LoadStatusList removes in the same source branch, but only when
        /// dynamic filtering is requested.
        /// </summary>
        private static List<int> GHReadbackIDsToExclude = new List<int> { 465, 466, 467, 468, 469, 470, 464, 463, 489, 490, 482, 483, 459 };

        /// <summary>
        /// Returns the numeric value of the eRdbkParamId member named by sName, or -1 when parsing
        /// fails. Null also gives -1, because Enum.TryParse returns false for it. Matching is
        /// case-sensitive, and a numeric string is accepted as its number.
        /// </summary>
        public static Int32 StatusValueEnumToInt32(string sName)
        {
            eRdbkParamId outResult;
            if (!Enum.TryParse(sName, out outResult))
                return -1;

            return Convert.ToInt32(outResult);
        }

        /// <summary>
        /// Same parse as above, but it returns eInvalid_Id on failure. A numeric string such as "5"
        /// parses even when no member has that value, because Enum.TryParse does not check that the
        /// value is defined.
        /// </summary>
        public static eRdbkParamId StatusValueNameToEnum(string sName)
        {
            eRdbkParamId outResult;
            if (!Enum.TryParse(sName, out outResult))
                return eRdbkParamId.eInvalid_Id;

            return outResult;
        }

        /// <summary>
        /// Null and empty names are rejected before parsing. Those names, and any name that does
        /// not parse, give eCF_SysParam_Invalid.
        /// </summary>
        public static eSysParamId SysParamIdNameToEnum(string sName)
        {
            if ((null != sName) && (0 < sName.Length))
            {
                eSysParamId outResult;
                if (Enum.TryParse(sName, out outResult))
                    return outResult;
            }

            return eSysParamId.eCF_SysParam_Invalid;
        }
  
        /// <summary>
        /// For each ID in exclusionList, only the first item whose ValueId matches is removed. A
        /// second item with the same ValueId stays in the list, and IDs not present in the list are
        /// ignored.
        /// </summary>
        private static void FindAndRemoveFromStatusList(List<StatusItem> itemList, List<int> exclusionList)
        {
            foreach (int readbackIdToFind in exclusionList)
            {
                StatusItem readbackItem = itemList.Find(st => st.ValueId == readbackIdToFind);
                if (null != readbackItem)
                {
                    itemList.Remove(readbackItem);
                }
            }
        }

        /// <summary>
        /// Returns a list of status items for the specified instrument model.
        /// </summary>
        public static List<StatusItem> LoadStatusList(string sInstModel, List<string> configuredComponentsInUse, bool bDynamicFiltering = false )
        {
            var statusItems = new List<StatusItem>();

            // The file is read and parsed again on every call; no document is kept between calls.
            string sSysDataFile = QUASANIXConfig.GetSystemDataConfigFileName();
            XDocument xDoc = QUASANIXEncryption.ReadFileToXDocument(sSysDataFile);

            // First throws InvalidOperationException when no StatusItems section has an InstModel
            // equal to sInstModel, so an unknown model makes the whole load fail.
            var xElementStatusItems = xDoc.Descendants("StatusItems")
                .Where(x => (string)x.Attribute("InstModel") == sInstModel).First();

            // Every StatusItem needs a Display child with a Precision child. A missing Display
            // causes a NullReferenceException, and casting a missing Precision to int throws. Only
            // this base section defaults DataType to "float". Format is the lowercased format
            // attribute, or "g" when it is absent. ScientificNotation is true only when that
            // attribute is "e" in any case; for example, format="E" gives Format "e" and
            // ScientificNotation true.
            var elements = xElementStatusItems .Descendants("StatusItem")
                .Select(x => new { x, xDisplay = x.Element("Display") })
                .Select(a => new { a, xDisplayName = a.xDisplay.Element("Name") })
                .Select(a => new { a, xPrecision = a.a.xDisplay.Element("Precision") })
                .Select(a => new StatusItem()
                {
                    IDName = (string)a.a.a.x.Element("ID"),
                    DataType = ((string)a.a.a.x.Element("DataType")) ?? "float",
                    DisplayName = (string)a.a.xDisplayName,
                    Unit = (string)a.a.a.xDisplay.Element("Unit"),
                    Precision = (int)a.xPrecision,
                    Format = (a.xPrecision.Attribute("format") == null) ? "g" : ((string)a.xPrecision.Attribute("format")).ToLower(),
                    ScientificNotation = (((a.xPrecision.Attribute("format") == null) ? 0 : (((string)a.xPrecision.Attribute("format")).ToLower() == "e") ? 1 : 0) != 0)
                }).ToList();

            statusItems.AddRange(elements);

            //DDSeen-5341 Mosaic 2.10 - QUASANIX Client app shows Ion Mode in the Instrument Parameters screen when there is no MS DI/STD detected - pert readback id eTQ_VAP_T_R should omit for Vial Only Source
            if (bDynamicFiltering && ((Brimerel.QUASANIX.Common.Config.SysInfo.Instance.ActiveSourceType == eSourceType.eMosaicVII)
                || (Brimerel.QUASANIX.Common.Config.SysInfo.Instance.ActiveSourceType == eSourceType.eGatesheadInterface)
                || (Brimerel.QUASANIX.Common.Config.SysInfo.Instance.ActiveSourceType == eSourceType.eMosaicESVII)
                || (Brimerel.QUASANIX.Common.Config.SysInfo.Instance.ActiveSourceType == eSourceType.eNone)))
            {
                // With dynamic filtering on and the active source being one of the four listed
                // types, the first eTQ_VAP_T_R item is dropped. Any later duplicates of that ID
                // remain.
                StatusItem foundItem = statusItems.Find(st => st.IDName == "eTQ_VAP_T_R");
                if (foundItem != null)
                {
                    statusItems.Remove(foundItem);
                }
            }

            // Components are handled in the order given, so their items follow the base model
            // items in the result and in the duplicate check.
            foreach (string sComponentName in configuredComponentsInUse)
            {
                //DDSeen-8291 - Skip loading FAIMS status items where FAIMS is removed from the configured list 
                if (bDynamicFiltering && sComponentName == "FAIMS" && !SysInfo.Instance.IsFAIMSConfigured)
                {
                    // With dynamic filtering, the FAIMS component is skipped whenever SysInfo
                    // reports it as not configured, so none of its items are loaded.
                    continue;
                }

                //DDSeen-17842: skip incompatible configuration items for missing gateshead
                if (bDynamicFiltering && sComponentName == "Gateshead" && (Brimerel.QUASANIX.Common.Config.SysInfo.Instance.ActiveSourceType != eSourceType.eGatesheadInterface))
                {
                    // With dynamic filtering, this component's items are loaded only when the
                    // active source type is the matching interface type.
                    continue;
                }

                // The document parsed above is passed in, so the file is read once per call rather
                // than once per component.
                var newStatusItems = LoadStatusForComponent(xDoc, sComponentName, sInstModel);

                statusItems.AddRange(newStatusItems.ToList());

                //DDSeen-9424 QUASANIXClient - FAIMS Hardware should not show carrier gas pressure for PRO_DUO options
                if (bDynamicFiltering && sComponentName == "FAIMS"
                    && (SysInfo.Instance.Data.Configuration.Settings.FAIMSType == FAIMSTypes.PRO_DUO))
                {
                    // The search runs over the whole accumulated list, not just this component's
                    // items. An eFMS_GAS_PRES_R item from the base section or from an earlier
                    // component would therefore be the one removed.
                    StatusItem foundItem = statusItems.Find(st => st.IDName == "eFMS_GAS_PRES_R");
                    if (foundItem != null)
                    {
                        statusItems.Remove(foundItem);
                    }
                }
            }

            // Gateshead:  We need to filter out some parameters from the hardware tab if the instrument has the gateshead interface (only when dynamic filtering is requested)
            // SOFWIN-201:  For the Aurum Gateshead hybrids, include the additional readback parameters, exclude others that are not relavent to the hybrid
            if (Brimerel.QUASANIX.Common.Config.SysInfo.Instance.IsActiveSourceGateshead())
            {
                // The exclusion list applies only when dynamic filtering is requested. The second
                // list below is removed whenever both source checks pass, whatever the flag.
                if (bDynamicFiltering)
                {
                    FindAndRemoveFromStatusList(statusItems, GHReadbackIDsToExclude);
                }

                // SOFWIN-201:  For Aurum hybrids, we should exclude readback parameters that are relavent to the Aurum instrument.
                if (Brimerel.QUASANIX.Common.Config.SysInfo.Instance.IsCalifornium())
                {
                    FindAndRemoveFromStatusList(statusItems, GHAurumReadbackIDs);
                }
            }

            // Warn about any duplicate status item ids in the configured system data file
            var duplicateStatusIds = statusItems.GroupBy(k => k.IDName)
                .Where(g => g.Count() > 1)
                .Select(g => g.Key);

            // The grouping query runs lazily here, after all removals. Each duplicated IDName is
            // logged once, and the duplicates stay in the returned list.
            foreach (var duplicateId in duplicateStatusIds)
            {
                Logger.LogInfo("Duplicate readback ID in SystemData file : {0}", duplicateId);
            }

            return statusItems;
        }

        /// <summary>
        /// Returns a list of status items for a particular component.  If the component does not contain any additions for the specified
        /// instrument model, it returns an empty list.
        /// </summary>
        private static List<StatusItem> LoadStatusForComponent(XDocument xDoc, string sComponentName, string sInstModel)
        {
            // Sections are matched only on CONFIGURABLE_COMPONENT; filtering by instrument model
            // is done per item below.
            var xConfigStatusItems = xDoc.Descendants("StatusItems")
                .Where(x => (string)x.Attribute("CONFIGURABLE_COMPONENT") == sComponentName);

            var configStatusItemList = xConfigStatusItems.ToList();

            // It's assumed there is one set of status items per configurable component.
            if (configStatusItemList.Count == 1)
            {
                // An item with an instModel attribute is kept when that text contains sInstModel
                // as a substring; for example, instModel="AB,CD" keeps the item for "CD" and also
                // for "B". Items without the attribute are kept for every model. Unlike the base
                // loader, DataType has no default and stays null when absent.
                var statusItems = configStatusItemList[0].Descendants("StatusItem")
                    .Select(x => new { x, xDisplay = x.Element("Display") })
                    .Select(a => new { a, xDisplayName = a.xDisplay.Element("Name") })
                    .Select(a => new { a, xPrecision = a.a.xDisplay.Element("Precision") })
                    .Select(a => new { a, xInstModel = a.a.a.x.Attribute("instModel") })
                    .Where(a => a.xInstModel == null || ((string)a.xInstModel).Contains(sInstModel))
                    .Select(a => new StatusItem()
                    {
                        IDName = (string)a.a.a.a.x.Element("ID"),
                        DataType = (string)a.a.a.a.x.Element("DataType"),
                        DisplayName = (string)a.a.a.xDisplayName,
                        Unit = (string)a.a.a.a.xDisplay.Element("Unit"),
                        Precision = (int)a.a.xPrecision,
                        Format = (a.a.xPrecision.Attribute("format") == null) ? "g" : ((string)a.a.xPrecision.Attribute("format")).ToLower(),
                        ScientificNotation = (((a.a.xPrecision.Attribute("format") == null) ? 0 : (((string)a.a.xPrecision.Attribute("format")).ToLower() == "e") ? 1 : 0) != 0)
                    });

                return statusItems.ToList();
            }
            else
                return new List<StatusItem>();
        }

        /// <summary>
        /// Returns a lazy query over every SysParam descendant, evaluated only when the caller
        /// calls ToList. Each SysParam needs a Display element with Name and Precision, or the
        /// attribute access or int cast throws. The ID comes from the id attribute. Each Ranges
        /// child becomes a SysParamRange whose Range entries carry a polarity and double Min and
        /// Max, and a missing Min or Max throws on the cast.
        /// </summary>
        private static IEnumerable<SysParamAttributes> GetSysParamAttributeList(XElement xBaseElement)
        {
            var elements = xBaseElement.Descendants("SysParam")
                .Select(x => new { x, xDisplay = x.Element("Display") })
                .Select(a => new { a, xDisplayName = a.xDisplay.Element("Name") })
                .Select(a => new SysParamAttributes()
                {
                    IDName = (string)a.a.x.Attribute("id"),
                    DisplayName = (string)a.xDisplayName,
                    DispNameResourceId = (string)a.xDisplayName.Attribute("resourceID"),
                    Unit = (string)a.a.xDisplay.Element("Unit"),
                    Precision = (int)a.a.xDisplay.Element("Precision"),
                    Ranges = a.a.x.Elements("Ranges").Select(r => new SysParamRange()
                    {
                        ID = (string)r.Attribute("id"),
                        ParamRange = r.Elements("Range").Select(rg => new Range()
                        {
                            Polarity = (string)rg.Attribute("polarity"),
                            Min = (double)rg.Element("Min"),
                            Max = (double)rg.Element("Max")
                        }).ToList()
                    }).ToList()
                });

            return elements;
        }

        /// <summary>
        /// Follows the same base-then-components layout as LoadStatusList, using SystemParams
        /// sections. First throws when no section matches sysInfo.InstModel. A component is added
        /// only when exactly one section names it; zero or several matching sections add nothing.
        /// No filtering or duplicate logging is done here.
        /// </summary>
        public static List<SysParamAttributes> LoadSysParamAttributs(SysInfo sysInfo)
        {
            List<SysParamAttributes> attributes = new List<SysParamAttributes>();

            string sSysDataFile = QUASANIXConfig.GetSystemDataConfigFileName();
            XDocument xDoc = QUASANIXEncryption.ReadFileToXDocument(sSysDataFile);

            var xElementStatusItems = xDoc.Descendants("SystemParams")
               .Where(x => (string)x.Attribute("InstModel") == sysInfo.InstModel).First();

            var elements = GetSysParamAttributeList(xElementStatusItems);
            attributes.AddRange(elements.ToList());

            foreach (string sComponentName in sysInfo.ConfiguredComponents)
            {
                var xSysParamItems = xDoc.Descendants("SystemParams")
                 .Where(x => (string)x.Attribute("CONFIGURABLE_COMPONENT") == sComponentName);

                var sysParamItemList = xSysParamItems.ToList();

                // It's assumed there is one set of sys params per configurable component.
                if (sysParamItemList.Count == 1)
                {
                     // ToList on the next line forces the query before the loop reassigns this
                     // variable.
                     elements = GetSysParamAttributeList(sysParamItemList[0]);
                     attributes.AddRange(elements.ToList());
                }
            }
            return attributes;
        }

        /// <summary>
        /// Shared projection for one CalibrationItems section. ShowLastCheck is true when the
        /// element is absent, and otherwise only for the value 1. Aggregate is true only for the
        /// exact text "true", so "True" gives false. Recommended and Expires must be present,
        /// because casting a missing element to int throws.
        /// </summary>
        private static IEnumerable<CalItemAttributes> GetCalItemAttributes(XElement xbaseEle)
        {
            var elements = xbaseEle.Descendants("CalibrationItem")
                .Select(x => new { x, xDisplay = x.Element("DisplayName") })
                .Select(a => new { a, xShowLastCheck = a.x.Element("ShowLastCheck") })
                .Select(a => new { a, xAggregate = a.a.x.Element("Aggregate") })

                .Select(a => new CalItemAttributes()
                {
                    ID = (string)a.a.a.x.Attribute("ID"),
                    ParentID = (string)a.a.a.x.Attribute("ParentID"),
                    DisplayName = (string)a.a.a.xDisplay,
                    ShowLastCheck = (a.a.xShowLastCheck == null || (int)a.a.xShowLastCheck == 1),
                    RecommendedDays = (int)a.a.a.x.Element("Recommended"),
                    ExpirationDays = (int)a.a.a.x.Element("Expires"),
                    Aggregate = (string)a.xAggregate == "true" ? true : false
                });

            return elements;
        }

        /// <summary>
        /// Produces items only when one of the IsCalcium, IsHyperion or IsThorium checks passes;
        /// otherwise it returns an empty list. The base section is picked by InstType equal to the
        /// family name, not by model.
        /// </summary>
        private static List<CalItemAttributes> GetCalItemAttributes(XDocument xDoc, SysInfo sysInfo)
        {
            List<CalItemAttributes> attributes = new List<CalItemAttributes>();

            if (sysInfo.IsCalcium() || sysInfo.IsHyperion() || sysInfo.IsThorium())
            {
                // Any exception is logged here, including First finding no family section, and the
                // items gathered so far are returned. If the failure happens while building base
                // items, the list stays empty, because ToList fails before AddRange runs.
                try
                {
                    XElement xElementCalItems = xDoc.Descendants("CalibrationItems")
                        .Where(x => (string)x.Attribute("InstType") == sysInfo.InstrumentFamilyName).First();

                    // Each item's own InstModel attribute filters it. An absent attribute keeps
                    // the item, the literal "not" drops it, and any other text keeps the item only
                    // when it contains the model as a substring.
                    var elements = xElementCalItems.Descendants("CalibrationItem")
                        .Where(x => (x.Attribute("InstModel") == null) || (((string)x.Attribute("InstModel") != "not") && ((string)x.Attribute("InstModel")).Contains(sysInfo.InstModel)))
                        .Select(x => new { x, xDisplay = x.Element("DisplayName") })
                        .Select(a => new { a, xShowLastCheck = a.x.Element("ShowLastCheck") })
                        .Select(a => new { a, xAggregate = a.a.x.Element("Aggregate") })

                        .Select(a => new CalItemAttributes()
                        {
                            ID = (string)a.a.a.x.Attribute("ID"),
                            ParentID = (string)a.a.a.x.Attribute("ParentID"),
                            DisplayName = (string)a.a.a.xDisplay,
                            ShowLastCheck = (a.a.xShowLastCheck == null || (int)a.a.xShowLastCheck == 1),
                            RecommendedDays = (int)a.a.a.x.Element("Recommended"),
                            ExpirationDays = (int)a.a.a.x.Element("Expires"),
                            Aggregate = (string)a.xAggregate == "true" ? true : false
                        });

                    attributes.AddRange(elements.ToList());

                    // An optional section whose InstModel equals the model exactly supplies
                    // overrides. Its items only change existing entries with the same ID, and only
                    // the first such entry. IDs not in the base list are dropped, never added.
                    XElement xElementCalItemsInstSpecific = (from xEle in xDoc.Descendants("CalibrationItems")
                                                             where (string)xEle.Attribute("InstModel") == sysInfo.InstModel
                                                             select xEle).FirstOrDefault();

                    if (xElementCalItemsInstSpecific != null)
                    {
                        var itemsPerModel = GetCalItemAttributes(xElementCalItemsInstSpecific);

                        foreach (var item in itemsPerModel)
                        {
                            var itemToModify = attributes.Find(i => i.ID == item.ID);
                            if (itemToModify != null)
                            {
                                itemToModify.OverWriteModelSpecificInfo(item);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex);
                }
            }
            return attributes;
        }

        public static List<CalItemAttributes> LoadCalItemAttributes(SysInfo sysInfo)
        {
            string sSysDataFile = QUASANIXConfig.GetSystemDataConfigFileName();
            XDocument xDoc = QUASANIXEncryption.ReadFileToXDocument(sSysDataFile);

            List<CalItemAttributes> attributes = new List<CalItemAttributes>();

            attributes.AddRange(GetCalItemAttributes(xDoc, sysInfo));

            // Component items get neither instModel filtering nor overrides. An exception ends the
            // loop, so later components are skipped, while the items already gathered are
            // returned.
            try
            {
                foreach (string sComponentName in sysInfo.ConfiguredComponents)
                {
                    var xCalItems = xDoc.Descendants("CalibrationItems")
                     .Where(x => (string)x.Attribute("CONFIGURABLE_COMPONENT") == sComponentName);

                    var calItemList = xCalItems.ToList();

                    if (calItemList.Count == 1)
                    {
                        var elements = GetCalItemAttributes(calItemList[0]);
                        attributes.AddRange(elements.ToList());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }

            return attributes;
        }

        // the display name for an item id name 
        public static string GetCalItemDisplayName(string itemID, SysInfo sysInfo)
        {
            string displayName;

            try
            {
                if (!string.IsNullOrEmpty(itemID))
                {
                    displayName = itemID;
                    List<CalItemAttributes> attributes = new List<CalItemAttributes>();

                    // load calibration item data 
                    attributes = LoadCalItemAttributes(sysInfo);

                    // Find returns the first match, so when IDs repeat, the base section's entry
                    // takes precedence over a component's.
                    var item = attributes.Find(i => i.ID == itemID);

                    if (item != null)
                    {
                        displayName = item.DisplayName;
                    }

                    return displayName;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the tune diagnostics configuration file instead of the system data file, and
        /// returns the whole document without selecting any section.
        /// </summary>
        public static XDocument LoadCalciumDiagConfigDoc()
        {
            string sSysDataFile = QUASANIXConfig.GetTuneDiagConfigFileName();

            return QUASANIXEncryption.ReadFileToXDocument(sSysDataFile);
        }
        
        #region Peripheral status attributes
        /// <summary>
        /// Uses only the PeripheralDeviceStatusItems section whose InstModel is the literal "All",
        /// so the result depends on neither model nor components. When several such sections exist,
        /// only the first is used. When none exists, an info message is logged and an empty list is
        /// returned. As in the component loader, DataType has no default.
        /// </summary>
        public static List<StatusItem> LoadPeripheralStatusAttributes()
        {
            var statusItems = new List<StatusItem>();

            string sSysDataFileTuners = QUASANIXConfig.GetSystemDataConfigFileName();
            XDocument xDoc = QUASANIXEncryption.ReadFileToXDocument(sSysDataFileTuners);

            var statusListNode = xDoc.Descendants("PeripheralDeviceStatusItems")
                .Where(x => (string)x.Attribute("InstModel") == "All");

           
            if (statusListNode.Count() > 0)
            {
                var statusItemElement = statusListNode.First();

                var elements = statusItemElement.Descendants("StatusItem")
                    .Select(x => new { x, xDisplay = x.Element("Display") })
                    .Select(a => new { a, xDisplayName = a.xDisplay.Element("Name") })
                    .Select(a => new { a, xPrecision = a.a.xDisplay.Element("Precision") })
                    .Select(a => new StatusItem()
                    {
                        IDName = (string)a.a.a.x.Element("ID"),
                        DataType = (string)a.a.a.x.Element("DataType"),
                        DisplayName = (string)a.a.xDisplayName,
                        Unit = (string)a.a.a.xDisplay.Element("Unit"),
                        Precision = (int)a.xPrecision,
                        Format = (a.xPrecision.Attribute("format") == null) ? "g" : ((string)a.xPrecision.Attribute("format")).ToLower(),
                        ScientificNotation = (((a.xPrecision.Attribute("format") == null) ? 0 : (((string)a.xPrecision.Attribute("format")).ToLower() == "e") ? 1 : 0) != 0)
                    });

                statusItems.AddRange(elements.ToList());
            }
            else
            {
                Logger.LogInfo("Missing peripheral device status definition in QUASANIXSystemData.xml");
            }

            return statusItems;
        }
        #endregion

        //Merkur Calculations have been run for flow set improvements.
        //The Merkur linear regressions are used for these.

        public static double ArbToLpm(string val, string gasName, bool isMerkur)
        {
            // Returns 0 for an empty string, text that double.TryParse rejects in the current
            // culture, or a parsed zero. A null val passes the "" test but fails TryParse, so it
            // also gives 0. The gas is chosen by substring of gasName, checked in the order
            // sheath, aux, sweep; any other name returns the parsed value unchanged.
            double calcVal = 0;
            if (val != "")
            {
                double arbValue;
                if (double.TryParse(val, out arbValue))
                {
                    if (arbValue != 0)
                    {
                        if (gasName.Contains("Sheath Gas"))
                        {
                            if (!isMerkur)
                            {
                                // Fifth-order polynomial with no constant term, evaluated term by
                                // term with Math.Pow. For example, input 10 gives 0.00098 -
                                // 0.02257 + 0.19283 - 0.74944 + 2.24959, about 1.671.
                                calcVal = 0.0 +
                                        9.831081E-09 * Math.Pow(arbValue, 5) +
                                        -2.256537927E-06 * Math.Pow(arbValue, 4) +
                                        1.92826640308E-04 * Math.Pow(arbValue, 3) +
                                        -7.49436188892429E-03 * Math.Pow(arbValue, 2) +
                                        2.24958991980259E-01 * Math.Pow(arbValue, 1);
                            }
                            else
                            {
                                // When isMerkur is true, the value goes to the MerkurCalculations
                                // regression instead of the inline polynomial; the same switch
                                // repeats for each gas.
                                calcVal = MerkurCalculations.SheathGasArbToLpm(arbValue);
                            }
                        }
                        else if (gasName.Contains("Aux Gas"))
                        {
                            if (!isMerkur)
                            {
                                // Aux gas polynomial, again with no constant term. For example,
                                // input 10 gives 0.04905 - 0.69799 + 3.64897 - 8.71344 + 13.68506,
                                // about 7.972.
                                calcVal = 0.0 +
                                      0.00000049045126 * Math.Pow(arbValue, 5) +
                                      -0.000069799477483 * Math.Pow(arbValue, 4) +
                                      0.003648972261139 * Math.Pow(arbValue, 3) +
                                      -0.087134447114636 * Math.Pow(arbValue, 2) +
                                      1.368506478207110 * Math.Pow(arbValue, 1);
                            }
                            else
                            {
                                calcVal = MerkurCalculations.AuxGasArbToLpm(arbValue);
                            }
                        }
                        else if (gasName.Contains("Sweep Gas"))
                        {
                            if (!isMerkur)
                            {
                                // Only the sweep gas polynomial has a constant term, about 0.0392.
                                // A zero input returns 0 before reaching this point, so that
                                // constant never appears alone. Input 1 gives about 1.498.
                                calcVal = 0.0 +
                                      0.000002518631635 * Math.Pow(arbValue, 5) +
                                      -0.000242013633914 * Math.Pow(arbValue, 4) +
                                      0.008626842723231 * Math.Pow(arbValue, 3) +
                                      -0.142191402798289 * Math.Pow(arbValue, 2) +
                                      1.59283414224319 * Math.Pow(arbValue, 1) +
                                      0.039193713145323;
                            }
                            else
                            {
                                calcVal = MerkurCalculations.SweepGasArbToLpm(arbValue);
                            }
                        }
                        else
                        {
                            calcVal = arbValue;
                        }
                    }
                }
            }
            return calcVal;
        }
    }
}
