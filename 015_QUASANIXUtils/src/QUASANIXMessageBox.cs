using System;
using System.Text;
using System.Windows;
using Brimerel.QUASANIX.Common.Log;

namespace QUASANIXUtils
{
    /// <summary>
    /// QUASANIX Message Box
    /// </summary>
    public static class QUASANIXMessageBox
    {
        /// <summary>
        /// Default forwards straight to the WPF MessageBox; ChangeMessageBoxService can replace it,
        /// for example with a stub in tests.
        /// </summary>
        private static IMessageBoxService _messageBoxService = new DefaultMessageBoxService();

        /// <summary>
        /// A method to change the QUASANIX message box
        /// </summary>
        /// <param name="service">Message box service to use</param>
        public static void ChangeMessageBoxService(IMessageBoxService service)
        {
            if (service == null)
            {
                // Null is rejected so later Show calls never dereference a missing service.
                throw new ArgumentNullException("service");
            }
            _messageBoxService = service;
        }

        /// <summary>
        /// Display Error
        /// </summary>
        /// <param name="displayMsgFrmt">Error display format string</param>
        /// <param name="args">Error display message</param>
        public static void DisplayError(string displayMsgFrmt, params object[] args)
        {
            try
            {
                var message = new StringBuilder();
                // With no args the text is used verbatim, so braces in a plain message do not make
                // AppendFormat throw.
                if (args == null || args.Length == 0)
                {
                    message.Append(displayMsgFrmt);
                }
                else
                {
                    message.AppendFormat(displayMsgFrmt, args);
                }

                // BeginInvoke queues the box on the application's UI thread and returns at once,
                // so this is callable from worker threads without blocking them.
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(() =>
                        _messageBoxService.Show(message.ToString(), "Error", MessageBoxButton.OK, MessageBoxImage.Hand)));
            }
            catch (Exception ex)
            {
                // Format errors, a missing Application, and dispatch failures are
                // logged, never rethrown; a box raised later on the UI thread falls outside this
                // catch.
                Logger.LogError(ex, "QUASANIXMessageBox:DisplayError - Unable to display Error");
            }
        }

        /// <summary>
        /// Display Information
        /// </summary>
        /// <param name="displayMsgFrmt">Information display format string</param>
        /// <param name="args">Information display message</param>
        public static void DisplayInformation(string displayMsgFrmt, params object[] args)
        {
            try
            {
                var message = new StringBuilder();
                // Same verbatim-versus-format rule as DisplayError.
                if (args == null || args.Length == 0)
                {
                    message.Append(displayMsgFrmt);
                }
                else
                {
                    message.AppendFormat(displayMsgFrmt, args);
                }

                // Fire-and-forget on the UI thread; the caller gets no result.
                Application.Current.Dispatcher.BeginInvoke(
                                                new Action(() =>
                        _messageBoxService.Show(message.ToString(), "Information", MessageBoxButton.OK, MessageBoxImage.Information)));

            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "QUASANIXMessageBox:DisplayInformation - Unable to display Information");
            }
        }

        /// <summary>
        /// Display Warning
        /// </summary>
        /// <param name="displayMsgFrmt">Warning display format string</param>
        /// <param name="args">Warning display message</param>
        public static void DisplayWarning(string displayMsgFrmt, params object[] args)
        {
            try
            {
                var message = new StringBuilder();
                // Same verbatim-versus-format rule as DisplayError.
                if (args == null || args.Length == 0)
                {
                    message.Append(displayMsgFrmt);
                }
                else
                {
                    message.AppendFormat(displayMsgFrmt, args);
                }

                // Asynchronous like DisplayError, with the Warning caption and icon.
                Application.Current.Dispatcher.BeginInvoke(
                                                   new Action(() =>
                    _messageBoxService.Show(message.ToString(), "Warning", MessageBoxButton.OK, MessageBoxImage.Warning)));
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "QUASANIXMessageBox:DisplayWarning - Unable to display Warning");
            }
        }

        /// <summary>
        /// Display Warning with Yes/No Button
        /// </summary>
        /// <param name="displayMsgFrmt">Warning display format string</param>
        /// <param name="args">Warning display message</param>
        /// <returns> true/false based on Yes/No </returns>
        public static MessageBoxResult DisplayWarningWithYesNo(string displayMsgFrmt, params object[] args)
        {
            // No is the answer returned if anything fails, so a failed display never reads as
            // consent.
            var result = MessageBoxResult.No;
            try
            {
                StringBuilder message = new StringBuilder();
                if (args == null || args.Length == 0)
                {
                    message.Append(displayMsgFrmt);
                }
                else
                {
                    message.AppendFormat(displayMsgFrmt, args);
                }

                // Invoke, not BeginInvoke, because the caller needs the user's answer; the calling
                // thread blocks until the box is closed.
                Application.Current.Dispatcher.Invoke((new Action(() =>
                 result = _messageBoxService.Show(message.ToString(), "Warning", MessageBoxButton.YesNo, MessageBoxImage.Warning))));
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "QUASANIXMessageBox:DisplayWarningWithYesNo - Unable to display WarningWithYesNo");
            }
            return result;
        }

        /// <summary>
        /// Display Warning with Ok/Cancel Button
        /// </summary>
        /// <param name="displayMsgFrmt">Warning display format string</param>
        /// <param name="args">Warning display message</param>
        /// <returns> Selected</returns>
        public static MessageBoxResult DisplayWarningWithOkCancel(string displayMsgFrmt, params object[] args)
        {
            // Cancel is the fallback if formatting or display throws.
            var result = MessageBoxResult.Cancel;
            try
            {
                StringBuilder message = new StringBuilder();
                if (args == null || args.Length == 0)
                {
                    message.Append(displayMsgFrmt);
                }
                else
                {
                    message.AppendFormat(displayMsgFrmt, args);
                }
                // Blocking Invoke so the result is set before it is returned.
                Application.Current.Dispatcher.Invoke((new Action(() =>
                     result = _messageBoxService.Show(message.ToString(), "Warning", MessageBoxButton.OKCancel,
                 MessageBoxImage.Warning))));
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "QUASANIXMessageBox:DisplayWarningWithOkCancel - Unable to display WarningWithOkCancel");
            }
            return result;
        }

        /// <summary>
        /// Show message in a `MessageBox` with a `Window`, `MessageBoxButton`, and `MessageBoxImage`
        /// </summary>
        /// <param name="owner">Window to be blocked</param>
        /// <param name="message">message</param>
        /// <param name="caption">message caption</param>
        /// <param name="btn">message box button</param>
        /// <param name="img">message box button image</param>
        /// <returns>MessageBoxResult</returns>
        public static MessageBoxResult Show(Window owner, string message, string caption, MessageBoxButton btn, MessageBoxImage img)
        {
            // These Show overloads call the service directly on the current thread with no
            // dispatch and no catch, so they must be called from a UI thread.
            return _messageBoxService.Show(owner, message, caption, btn, img);
        }

        /// <summary>
        /// Show message in a `MessageBox` without a Windows handle to block
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="caption">message caption</param>
        /// <param name="btn">message box button</param>
        /// <param name="img">message box button image</param>
        /// <returns>MessageBoxResult</returns>
        public static MessageBoxResult Show(string message, string caption, MessageBoxButton btn, MessageBoxImage img)
        {
            return _messageBoxService.Show(message, caption, btn, img);
        }

        /// <summary>
        /// Show message in a `MessageBox` 
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="caption">message caption</param>
        /// <param name="btn">message box button</param>
        /// <returns>MessageBoxResult</returns>
        public static MessageBoxResult Show(string message, string caption, MessageBoxButton btn)
        {
            return _messageBoxService.Show(message, caption, btn);
        }

        /// <summary>
        /// Show message in a `MessageBox` 
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="caption">message caption</param>
        /// <returns>MessageBoxResult</returns>
        public static MessageBoxResult Show(string message, string caption)
        {
            return _messageBoxService.Show(message, caption);
        }

        /// <summary>
        /// Show message in a `MessageBox` 
        /// </summary>
        /// <param name="message">message</param>
        /// <returns>MessageBoxResult</returns>
        public static MessageBoxResult Show(string message)
        {
            return _messageBoxService.Show(message);
        }
    }
}
