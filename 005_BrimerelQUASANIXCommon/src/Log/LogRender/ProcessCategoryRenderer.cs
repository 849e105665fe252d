/*
 * An NLog layout renderer that writes a process category name into log lines and, as a side
 * effect, fills in missing category and module properties on the event. The category comes from
 * the event's proc-category property or from DefaultProcessCategory. The module name is looked up
 * from the current process name, which is captured at construction.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using NLog;
using NLog.LayoutRenderers;

namespace Brimerel.QUASANIX.Common.Log.LogRender
{
  /// <summary>
  /// Registers the renderer under the name proc-category, so layouts reference it as
  /// ${proc-category}.
  /// </summary>
  [LayoutRenderer("proc-category")]
  internal class ProcessCategoryRenderer : LayoutRenderer
  {
    public string ProcName { get; }
    /// <summary>
    /// Keys are process names as Process.ProcessName returns them, without the .exe extension;
    /// processes not listed get no module property from this renderer.
    /// </summary>
    public Dictionary<string, string> ProcessModuleNames = new Dictionary<string, string>()
                                                             {
                                                               { "Brimerel.QUASANIX.InstrumentServer", "InstrumentServer" }, 
                                                               { "Brimerel.QUASANIX.DB.ReportGenApp", "Database" },
                                                               { "Brimerel.QUASANIX.DB.Service", "Database" },
                                                               { "Brimerel.QUASANIX.Glutamate.GlutamateService", "Glutamate" },

                                                               { "Brimerel.QUASANIX.Tune", "Tune" },
                                                               { "Brimerel.QUASANIX.Tune.Simulator", "TuneSimulator" },

                                                               { "Brimerel.QUASANIX.VIServer", "VI" },

                                                               { "BrimerelLicensingUtil", "License" },
                                                               { "QUASANIXMethodEditor", "MethodEditor" },

                                                               {"QUASANIXInstrumentConfigControl", "InstrumentConfigControl"},
                                                           } ;

    /// <summary>
    /// The default process category to use in case no one set in logEvents.Properties 
    /// </summary>
    public LoggerProcessCategeory DefaultProcessCategory { get; set; } = LoggerProcessCategeory.DataSystem;
    
    public ProcessCategoryRenderer()
    {
      ProcName = Process.GetCurrentProcess().ProcessName;
    }

    /// <summary>
    /// Renders the specified environment variable and appends it to the specified <see cref="T:System.Text.StringBuilder" />.
    /// </summary>
    /// <param name="builder">The <see cref="T:System.Text.StringBuilder" /> to append the rendered data to.</param><param name="logEvent">Logging event.</param>
    protected override void Append(StringBuilder builder, LogEventInfo logEvent)
    {
      var category = DefaultProcessCategory;
      if (logEvent.Properties.ContainsKey("proc-category"))
      {
        // The stored value must be a LoggerProcessCategeory; a value of an unrelated type makes
        // this cast throw.
        category = (LoggerProcessCategeory)logEvent.Properties["proc-category"];
      }
      // Writes the resolved category back so later layout parts and targets see it even when the
      // event arrived without one.
      logEvent.Properties["proc-category"] = category;


      // Add Logger Module Field In case there is no such a field set manually
      if (!logEvent.Properties.ContainsKey("module") && ProcessModuleNames.ContainsKey(ProcName))
      {
        logEvent.Properties["module"] = ProcessModuleNames[ProcName];
      }

      // Only DataSystem and Firmware produce text; any other category appends nothing.
      switch (category)
      {
        case LoggerProcessCategeory.DataSystem:
          builder.Append("DataSystem");
          break;
        case LoggerProcessCategeory.Firmware:
          builder.Append("Firmware");
          break;
      }
    }
  }
}
