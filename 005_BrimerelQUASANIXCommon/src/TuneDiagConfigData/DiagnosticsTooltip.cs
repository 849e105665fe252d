using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.TuneDiagConfigData
{   
    /// <summary>
    /// class to hold the tooltip for diagnostic item
    /// </summary>
    public class DiagItemTooltip
    {
        /// <summary>
        /// Diagnostics item id
        /// </summary>
        public string DiagId { get; set; }
        /// <summary>
        /// shortcut diagnostics item description
        /// </summary>
        public string Tooltip { get; set; }        
        /// <summary>
        /// extended diagnostics item description
        /// </summary>
        public string ExtendedTooltip { get; set; }
        /// <summary>
        /// customer modified infoIcon tooltip information
        /// </summary>
        public DiagnosticsTooltipInformation Customer { get; set; }
    }

    /// <summary>
    /// class to hold main and customer modified tooltip information
    /// </summary>
    public class DiagnosticsTooltipInformation
    {
        /// <summary>
        /// shortcut diagnostics item description
        /// </summary>
        public string Tooltip { get; set; }        
        /// <summary>
        /// extended diagnostics item description
        /// </summary>
        public string ExtendedTooltip { get; set; }
    }

    /// <summary>
    /// class to hold the tooltip for a diagnostics
    /// </summary>
    public class DiagnosticsTooltip
    {
        /// <summary>
        /// list of tooltip for diagnostic item
        /// </summary>
        public List<DiagItemTooltip> DiagItems { get; set; }

        /// <summary>
        /// list of tooltip for UI diagnostic item
        /// </summary>
        public List<DiagItemTooltip> UiDiagItems { get; set; }
    }
    /// <summary>
    /// class to hold the tooltip information for diagnostics
    /// </summary>
    public class ModelDiagnosticsTooltip
    {
        /// <summary>
        /// Diagnostics item information to populate tooltip for infoIcon 
        /// </summary>
        public DiagnosticsTooltip Diagnostics { get; set; }
    }
    /// <summary>
    /// A class to hold Diagnostics inforIcon tooltip information
    /// </summary>
    public class DiagnosticsTooltipRoot
    {
        /// <summary>
        /// Compatible Diagnostics Version's family version
        /// </summary>
        public string Family { get; set; }
        /// <summary>
        /// Compatible Diagnostics versions
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// Diagnostics tooltip information that is compatible with all models
        /// </summary>
        public DiagnosticsTooltip Diagnostics { get; set; }
        /// <summary>
        /// Diagnoistics tooltip information based on instrument model
        /// </summary>
        public Dictionary<string, ModelDiagnosticsTooltip> Models { get; set; }
    }
}
