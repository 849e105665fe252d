using Microsoft.Win32;
using System;
using System.IO;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    /// <summary>
    /// FullPath holds the whole path, while Value shows only the file name without its extension.
    /// </summary>
    public class UIFileName : UIParameter<string>
    {
        #region Properties
        protected string _file_filter;
        private bool _is_enabled = true;
        private string _fullpath = string.Empty;

        /// <summary>
        /// Have to store FilePath below, have no way to know that a UI binding exists prior to compiling the SPEC file
        /// We could maybe use Reflection here, but the Column Name specified in SPEC File might
        /// not always be equal to the Parameter name in the Algorithm
        /// This could be icky and just not worth it, so store the file name in the GUI
        /// </summary>
        private Func<string> Getter { get; set; }

        private Action<string> Setter { get; set; }

        /// <summary>
        /// A null saver or setter is allowed; FullPath skips whichever one is missing.
        /// </summary>
        private Action SettingsSaver { get; }
        #endregion
        #region Ctor
        /// <summary>
        /// Getter - The thing that the GUI could also modify the filepath
        /// Setter - The thing that will force GUI to update filepath
        /// </summary>
        /// <param name="file_filter"></param>
        /// <param name="parameter_getter"></param>
        /// <param name="parameter_setter"></param>
        public UIFileName(string file_filter, Action settings_saver, Func<string> parameter_getter, Action<string> parameter_setter)
        {
            _file_filter = file_filter;
            Getter = parameter_getter;
            Setter = parameter_setter;
            SettingsSaver = settings_saver;
            // Setting FullPath calls Setter and SettingsSaver again with the value that was just
            // read from Getter.
            FullPath = Getter();
            Value = Path.GetFileNameWithoutExtension(FullPath);                      
        }

        public UIFileName(string file_filter)
        {
            _file_filter = file_filter;
            // Getter and Setter are null here, so changes to the path are never passed back or
            // saved.
            FullPath = string.Empty;
            Value = Path.GetFileNameWithoutExtension(FullPath);
        }
        #endregion
        #region Methods
        /// <summary>
        /// Clear the filename set
        /// </summary>
        public void Clear()
        {
            SetPath("");
        }
        /// <summary>
        /// Enable the GUI controls, and the file name
        /// </summary>
        public void EnableAndClear()
        {
            IsEnabled = true;
            Clear();
        }
        /// <summary>
        /// Disable the GUI control if not needed
        /// </summary>
        /// <param name="message"></param>
        public void DisableAndShowMessage(string message = "Select Iontrap Analyzer and Install Stellar Software to Enable Method File Creation" )
        {
            // The message is stored as the path, so FullPath becomes non-empty while disabled;
            // IsEnabledAndHasPath stays false only because IsEnabled is false.
            if (!string.IsNullOrEmpty(message))  SetPath(message);
            IsEnabled = false;
        }
        #endregion
        #region Properties
        public bool IsEnabledAndHasPath
        {
            get
            {
                // Both the enabled flag and a non-empty path are needed before the file is used.
                return IsEnabled && (!string.IsNullOrEmpty(FullPath));
            }
        }
        /// <summary>
        ///  Is the GUI control enabled
        /// </summary>
        public bool IsEnabled
        {
            get 
            {
                return _is_enabled;
            }
            set
            {
                _is_enabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }
        /// <summary>
        /// Has to be Set Somehow via QUASANIX.Algorithm Framework
        /// </summary>
        public string FullPath
        {
            get
            {
                return _fullpath;
            }
            set
            {
                _fullpath = value;
               if (Setter != null) Setter(_fullpath);
               if (SettingsSaver != null) SettingsSaver();
                OnPropertyChanged("FullPath");
            }
        }
        /// <summary>
        /// Set the full path and the displayed file name
        /// </summary>
        /// <param name="full_path"></param>
        public void SetPath(string full_path)
        {
            FullPath = full_path;
            Value = Path.GetFileNameWithoutExtension(FullPath);

        }
        public virtual bool OpenFileDialog()
        {
            OpenFileDialog open_file_dialog = new OpenFileDialog();
            open_file_dialog.Filter = _file_filter;
            open_file_dialog.Multiselect = false;            
            // ShowDialog returns bool?, and .Value throws if it is null.
            if (open_file_dialog.ShowDialog().Value)
            {
                SetPath(open_file_dialog.FileName);
                return true;
            } 
            else
            {
                // Cancelling the dialog clears any path chosen earlier.
                SetPath(String.Empty);
                return false;
            }
         }
        #endregion
    }
}
