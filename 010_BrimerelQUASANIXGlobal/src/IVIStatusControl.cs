using System.Linq;
using System.Windows;

namespace Brimerel.QUASANIX.Global
{
    /// <summary>
    /// This interface can be implemented by the Add-Ins following the Add-Ins pipeline
    /// contract to provde the status UI for an instrument.
    /// </summary>
    /// <remarks>
    /// When this interface isn't implemented, the host will supply a default status control for
    /// the Add-In, based upon the status devices that the Add-In may contain.
    /// </remarks>
    public interface IVIStatusControl
    {
        /// <summary>
        /// Provide the UserControl(<see cref="System.Windows.Controls.UserControl"/>) the codebehind will be generated from.
        /// 
        /// Note that this should be a Mop.UserControl (<see cref="Mop.UserControl"/>), which is designed to simplify MOP design-time resource handling.
        /// </summary>
        /// <returns>FrameworkElement of the object to be used as the Visual status control</returns>
        FrameworkElement GetUserControl();
    }
}
