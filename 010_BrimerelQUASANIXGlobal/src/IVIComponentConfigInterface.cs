using System;

namespace Brimerel.QUASANIX.Global
{
    /// <summary>
    /// Replacement interface for IVIComponentConfig which is a non-interop enabled interface with an IntPtr
    /// parameter as the first parameter to LaunchConfigDialog.
    /// </summary>
    public interface IVIComponentConfigInterface
    {
        /// <summary>
        /// Called to start the configuration on the hardware.
        /// </summary>
        /// <param name="parent">Owner window to the config dialog</param>
        /// <returns>HRESULTS: S_OK (0), E_FAIL (-2147467259) </returns>
        int LaunchConfigDialog(IntPtr parent);

        /// <summary>
        /// Obtain a HICON of the component's toolbar button bitmap.
        /// </summary>
        IntPtr GetButtonImage();
    }
}
