/*
 * A user control that creates its own progress bar model and text parameter, binds them as
 * DataContexts, and starts with empty text. Callers update progress through these properties
 * rather than through the controls.
 */
using System.Windows.Controls;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement {
    /// <summary>
    /// Interaction logic for ProgressDisplay.xaml
    /// </summary>
    public partial class ProgressDisplay : UserControl {
        /// <summary>
        /// The DataContext is set once in the constructor, so assigning a new ProgressBarView here
        /// does not rebind the bar; only changes to the current instance reach it.
        /// </summary>
        public ProgressBarView ProgressBar { get; set; }
        public UIParameter<string> ProgressText { get; }

        public ProgressDisplay() {
            InitializeComponent();
            ProgressBar = new ProgressBarView();
            ProgressText = new UIParameter<string>();
            loading_progress_bar.DataContext = ProgressBar;
            progress_text_box.DataContext = ProgressText;
            ProgressText.Value = string.Empty;
        }
    }
}
