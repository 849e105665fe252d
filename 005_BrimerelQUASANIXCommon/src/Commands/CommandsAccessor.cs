using System;
using System.Collections.Generic;
using Brimerel.QUASANIX.Common.Utils;
using System.Linq;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.Commands
{
    /// <summary>
    /// Defines static methods to access QUASANIX commands.
    /// </summary>
    public static class CommandsAccessor
    {
        #region PrivateMembers
        /// <summary>
        /// A Static dictionary containing all command items.
        /// </summary>
        private static Dictionary<string, CmdItem> _cmdItems;
        /// <summary>
        /// A Static dictionary containing command items separated into groups.
        /// </summary>
        private static Dictionary<string, List<CmdItem>> _cmdItemsInGroup;
        /// <summary>
        /// A Static dictionary containing command items separated into command types.
        /// </summary>
        private static Dictionary<CommandType, List<CmdItem>> _cmdTypeItems;
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes the <see cref="CommandsAccessor"/> class.
        /// Loads the configuration and command structures.
        /// Update the command items.
        /// </summary>
        static CommandsAccessor()
        {
            // The three maps are filled together while loading and are thinned together by
            // ApplyLicenses, so a command appears in either grouped map only if its ID is also in
            // the ID map.
            _cmdItems = new Dictionary<string, CmdItem>();
            _cmdItemsInGroup = new Dictionary<string, List<CmdItem>>();
            _cmdTypeItems = new Dictionary<CommandType, List<CmdItem>>();
            // The common config is loaded first and the device config second; because entries are
            // stored by ID, a device command with the same ID replaces the common one in the ID
            // map.
            Commands cmd = QUASANIXConfig.LoadCmdConfigCommon();
            // An empty component name marks commands that sit outside any component.
            UpdateCmdItems(cmd, string.Empty);
            Commands div = QUASANIXConfig.LoadCmdConfig();
            UpdateCmdItems(div, string.Empty);
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets a copy of the list of all command items.
        /// </summary>
        /// <value>The CmdItems.</value>
        public static List<CmdItem> CmdItems
        {
            // A new list is returned each time, so callers can change it without touching the map,
            // and ApplyLicenses can remove entries while walking it.
            get { return _cmdItems.Values.ToList(); }
        }
        #endregion

        #region GetCmdItemsInfo

        /// <summary>
        /// Returns a lighter-weight list of <see cref="CmdItemsInfo"/> objects corresponding to each command item for UI consumption.
        /// </summary>
        /// <returns>A list of CmdItemsInfo</returns>
        public static List<CmdItemsInfo> GetCmdItemsInfo()
        {
            // The result has one entry per command ID, in the map's enumeration order.
            List<CmdItemsInfo> cItems = new List<CmdItemsInfo>();
            foreach (CmdItem cmd in _cmdItems.Values.ToList())
            {
                CmdItemsInfo cmdItemInfo = new CmdItemsInfo
                {
                    ID = cmd.ID,
                    Name = cmd.Name,
                    CalmixType = cmd.CalmixType,
                    GenerateReport = cmd.CreateActivity,
                    HasParameters = (cmd.Params.Count > 0 || !string.IsNullOrWhiteSpace(cmd.GetScript)),
                    MessageBoxString = cmd.MessageBox,
                    ComponentName = cmd.ComponentName,
                    BeamReqd = cmd.BeamReqd
                };
                cItems.Add(cmdItemInfo);
            }
            return cItems;
        }

        #endregion

        #region GetCommands
        /// <summary>
        /// Gets the command information for a specific Command ID.
        /// </summary>
        /// <param name="cmdID">The command ID.</param>
        /// <returns></returns>
        public static CmdItem GetCmdItem(string cmdID)
        {
            // A missing ID gives null instead of an exception, so callers must check the result.
            if (_cmdItems.ContainsKey(cmdID))
            {
                return _cmdItems[cmdID];
            }
            return null;
        }
        /// <summary>
        /// Gets the list of command items for a specific command type.
        /// </summary>
        /// <param name="type">The command type.</param>
        /// <returns></returns>
        public static List<CmdItem> GetCmdItems(CommandType type)
        {
            // This throws KeyNotFoundException when no loaded command has this type; a copy is
            // returned, so callers cannot change the stored list.
            return _cmdTypeItems[type].ToList();
        }
        /// <summary>
        /// Gets the list of command items for a specific command group.
        /// </summary>
        /// <param name="groupID">The command group ID.</param>
        /// <returns></returns>
        public static List<CmdItem> GetCmdItems(string groupID)
        {
            // This throws KeyNotFoundException for an unknown group, and it returns the stored
            // list itself, so a caller's change alters the accessor's state.
            return _cmdItemsInGroup[groupID];
        }
        #endregion
        #region Public Functions
        /// <summary>
        /// Applies the licenses and removes any commands that aren't supported from our available commands
        /// </summary>
        /// <param name="licenses"></param>
        public static void ApplyLicenses(IReadOnlyList<string> licenses)
        {
            //apply the licenses to our Cmd Dictionary
            CmdItems.ForEach(o =>
            {
                if (!IsItemSupportedForLicense(licenses, o.License))
                {
                    _cmdItems.Remove(o.ID);
                }
            });
            //apply the licenses to our Cmd Group Dictionary
            foreach (List<CmdItem> cmdItem in _cmdItemsInGroup.Values)
            {
                // The grouped lists are filtered separately because they keep their own
                // references; a group or type can end up with an empty list, but its key stays.
                ApplyLicensesToList(licenses, cmdItem);
            }

            //apply the licenses to our Cmd Type Dictionary
            foreach (List<CmdItem> cmdItem in _cmdTypeItems.Values)
            {
                ApplyLicensesToList(licenses, cmdItem);
            }
        }

        private static void ApplyLicensesToList(IReadOnlyList<string> licenses, List<CmdItem> cmdItems)
        {
            // Matches are gathered first and removed afterwards, because List.ForEach throws if
            // the list changes while it runs.
            List<CmdItem> cmdItemsToRemove = new List<CmdItem>();
            cmdItems.ForEach(o =>
            {
                if (!IsItemSupportedForLicense(licenses, o.License))
                {
                    cmdItemsToRemove.Add(o);
                }
            });
            cmdItemsToRemove.ForEach(o => cmdItems.Remove(o));
        }


        /// <summary>
        /// An empty or white-space licence string always means supported. Otherwise the string is a
        /// comma-separated list, and the command is supported when any listed licence is applied. A
        /// leading "not " turns the rule around. For example, "A, B" needs A or B, and "not A, B"
        /// is allowed only when neither A nor B is applied.
        /// </summary>
        private static bool IsItemSupportedForLicense(IReadOnlyList<string> appliedLicenses, string cmdItemLicense)
        {
            bool isSupported = true;
            bool isNotLicense = false;
            if (!string.IsNullOrWhiteSpace(cmdItemLicense))
            {
                List<String> licenses = cmdItemLicense.Split(new []{','},StringSplitOptions.RemoveEmptyEntries).ToList();
                licenses = licenses.Select(l => l.Trim()).ToList();
                // Only the first entry is checked for the prefix, and a single "not " applies to
                // the whole list. Because the entries were trimmed before this check, the text
                // must be longer than four characters for the prefix to count.
                if (licenses[0].Length > 4 && licenses[0].Substring(0, 4) == "not ")
                {
                    isNotLicense = true;
                    licenses[0] = licenses[0].Substring(4);
                }
                bool seperatorSingleLicenseContained = appliedLicenses.ContainsAny(licenses);
                isSupported = isNotLicense ? !seperatorSingleLicenseContained : seperatorSingleLicenseContained;
            }
            return isSupported;
        }

        #endregion
        #region Private Functions
        /// <summary>
        /// Iterates through Commands and calls UpdateCmdItems of each parameter
        /// </summary>
        /// <param name="cmd">The cmd.</param>
        /// <param name="componentName">Name of the component.</param>
        private static void UpdateCmdItems(Commands cmd, string componentName)
        {
            // Top-level groups get the component name passed in. A group inside a component is
            // named after that component instead.
            cmd.CmdGroups.ForEach(o => UpdateCmdItems(o, componentName));
            cmd.Components.ForEach(o => UpdateCmdItems(o));
        }
        /// <summary>
        /// Updates the command using CmdItems
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <param name="assemblyName">Name of the assembly.</param>
        private static void UpdateCmdItems(CmdGroup cmd, string assemblyName)
        {
            cmd.CmdGroups.ForEach(o => UpdateCmdItems(o, assemblyName));
            // Each command is filed under its nearest enclosing group's ID, not under any outer
            // group.
            cmd.CmdItems.ForEach(o => UpdateCmdItems(cmd.GroupID, o, assemblyName));
        }
        /// <summary>
        /// Updates the Command Items in command.
        /// </summary>
        /// <param name="groupID">The group ID.</param>
        /// <param name="cmd">The command.</param>
        /// <param name="assemblyName">Name of the assembly.</param>
        private static void UpdateCmdItems(string groupID, CmdItem cmd, string assemblyName)
        {            
            // Loading overwrites ComponentName, so whatever value the config held is replaced.
            cmd.ComponentName = assemblyName;            
            cmd.Params.ForEach(o => UpdateCmdItemParams(o));
            // A later command with the same ID replaces the earlier one here and in the type and
            // group lists.
            CmdItem replaced;
            if (_cmdItems.TryGetValue(cmd.ID, out replaced))
            {
                _cmdTypeItems.Values.ToList().ForEach(o => o.Remove(replaced));
                _cmdItemsInGroup.Values.ToList().ForEach(o => o.Remove(replaced));
            }
            _cmdItems[cmd.ID] = cmd;
            AddCmdToCommandType(cmd);
            AddCmdToCmdGroup(groupID, cmd);
        }

        /// <summary>
        /// Updates the command item parameters.
        /// </summary>
        /// <param name="param">The parameter.</param>
        private static void UpdateCmdItemParams(CmdItemParam param)
        {            
        }
        /// <summary>
        /// Updates the component.
        /// </summary>
        /// <param name="comp">The component.</param>
        private static void UpdateCmdItems(CmdComponent comp)
        {
            // A component's commands are loaded only when SysInfo reports that component as
            // configured; otherwise they are skipped entirely.
            if (SysInfo.Instance.IsCmdItemConfigured(comp.Name))
            {
                comp.CmdGroups.ForEach(o => UpdateCmdItems(o, comp.Name));
            }
        }
        /// <summary>
        /// Adds the command to command type dictionary.
        /// </summary>
        /// <param name="cmd">The command.</param>
        private static void AddCmdToCommandType(CmdItem cmd)
        {            
            if (!_cmdTypeItems.ContainsKey(cmd.Type))
            {
                _cmdTypeItems[cmd.Type] = new List<CmdItem>();
            }
            _cmdTypeItems[cmd.Type].Add(cmd);
            // A command of several types is also filed under each of its single types.
            foreach (CommandType flag in Enum.GetValues(typeof(CommandType)))
            {
                if (flag == cmd.Type || !cmd.Type.HasFlag(flag))
                {
                    continue;
                }
                if (!_cmdTypeItems.ContainsKey(flag))
                {
                    _cmdTypeItems[flag] = new List<CmdItem>();
                }
                _cmdTypeItems[flag].Add(cmd);
            }
        }
        /// <summary>
        /// Adds the command to the command group dictionary.
        /// </summary>
        /// <param name="groupID">The group ID.</param>
        /// <param name="cmd">The command.</param>
        private static void AddCmdToCmdGroup(string groupID, CmdItem cmd)
        {            
            if (!_cmdItemsInGroup.ContainsKey(groupID))
            {
                _cmdItemsInGroup[groupID] = new List<CmdItem>();
            }
            _cmdItemsInGroup[groupID].Add(cmd);
        }
        #endregion
    }    
    /// <summary>
    /// Instrument parameter command value names.
    /// </summary>
    public class InstParamCommandID
    {
        /// <summary>
        /// Instrument Parameter Command value name for Save Pressure Mode On
        /// </summary>
        public const string PressureModeCommandID = "eInst_Command_LowPressureModeOn";
        /// <summary>
        /// Instrument Parameter Command value name for Application Mode
        /// </summary>
        public const string ApplicationModeCommandID = "eInst_Command_ApplicationMode";
    }
}
