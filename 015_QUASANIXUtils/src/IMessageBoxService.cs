using System.Windows;

namespace QUASANIXUtils
{
    /// <summary>
    /// Message Box Service
    /// </summary>
    public interface IMessageBoxService
    {
        /// <summary>
        /// Show message in a `MessageBox` with a `Window`, `MessageBoxButton`, and `MessageBoxImage`
        /// </summary>
        /// <param name="owner">Window to be blocked</param>
        /// <param name="message">message</param>
        /// <param name="caption">message caption</param>
        /// <param name="btn">message box button</param>
        /// <param name="img">message box button image</param>
        /// <returns>MessageBoxResult</returns>
        MessageBoxResult Show(Window owner, string message, string caption, MessageBoxButton btn, MessageBoxImage img);

        /// <summary>
        /// Show message in a `MessageBox` without a Windows handle to block
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="caption">message caption</param>
        /// <param name="btn">message box button</param>
        /// <param name="img">message box button image</param>
        /// <returns>MessageBoxResult</returns>
        MessageBoxResult Show(string message, string caption, MessageBoxButton btn, MessageBoxImage img);

        /// <summary>
        /// Show message in a `MessageBox` 
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="caption">message caption</param>
        /// <param name="btn">message box button</param>
        /// <returns>MessageBoxResult</returns>
        MessageBoxResult Show(string message, string caption, MessageBoxButton btn);

        /// <summary>
        /// Show message in a `MessageBox` 
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="caption">message caption</param>
        /// <returns>MessageBoxResult</returns>
        MessageBoxResult Show(string message, string caption);

        /// <summary>
        /// Show message in a `MessageBox` 
        /// </summary>
        /// <param name="message">message</param>
        /// <returns>MessageBoxResult</returns>
        MessageBoxResult Show(string message);
    }
}
