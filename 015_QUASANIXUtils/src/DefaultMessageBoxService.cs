using System.Windows;

namespace QUASANIXUtils
{
    /// <summary>
    /// Default Message Box Service
    /// </summary>
    internal class DefaultMessageBoxService : IMessageBoxService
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
        public MessageBoxResult Show(Window owner, string message, string caption, MessageBoxButton btn, MessageBoxImage img)
        {
            // Passing the owner makes the box modal to that window; the other overloads have no
            // owner.
            return MessageBox.Show(owner, message, caption, btn, img);
        }

        /// <summary>
        /// Show message in a `MessageBox` with a `MessageBoxButton`, and `MessageBoxImage`
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="caption">message caption</param>
        /// <param name="btn">message box button</param>
        /// <param name="img">message box button image</param>
        /// <returns>MessageBoxResult</returns>
        public MessageBoxResult Show(string message, string caption, MessageBoxButton btn, MessageBoxImage img)
        {
            // No owner window here; WPF picks the active window of the calling thread, if any.
            return MessageBox.Show(message, caption, btn, img);
        }

        /// <summary>
        /// Show message in a `MessageBox` with a`MessageBoxButton`
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="caption">message caption</param>
        /// <param name="btn">message box button</param>
        /// <returns>MessageBoxResult</returns>
        public MessageBoxResult Show(string message, string caption, MessageBoxButton btn)
        {
            // Without an image argument the box shows no icon.
            return MessageBox.Show(message, caption, btn);
        }

        /// <summary>
        /// Show message in a `MessageBox` 
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="caption">message caption</param>
        /// <returns>MessageBoxResult</returns>
        public MessageBoxResult Show(string message, string caption)
        {
            // Only an OK button is shown, so the result is OK or the value for the box being
            // closed.
            return MessageBox.Show(message, caption);
        }

        /// <summary>
        /// Show message in a `MessageBox` 
        /// </summary>
        /// <param name="message">message</param>
        /// <returns>MessageBoxResult</returns>
        public MessageBoxResult Show(string message)
        {
            // The caption stays empty when none is given.
            return MessageBox.Show(message);
        }
    }
}
