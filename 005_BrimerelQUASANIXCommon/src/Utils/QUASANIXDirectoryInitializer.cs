/*
 * Picks the directory type for the instrument model reported by SysInfo, creates it by reflection
 * and registers it with QUASANIXDirectory. The model checks run in a fixed order, so the first
 * that matches wins. A model matching none of them fails a debug assertion and throws
 * ApplicationException. Once QUASANIXDirectory is initialized, later calls do nothing.
 */
using System;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// No need to reference Directory types in all assemblies, allow the type to be selected
    /// without explicit reference
    /// </summary>
    public static class QUASANIXDirectoryInitializer
    {
        /// <summary>
        /// Initializes singleton instance of QUASANIXDirectory.
        /// </summary>
        public static void Initialize()
        {
            if (!QUASANIXDirectory.IsInitialized)
            {
                string typeName = string.Empty;
                if (SysInfo.Instance.IsCalcium())
                {               

                    typeName = "Brimerel.QUASANIX.Calcium.Common.CalciumDirectory,Brimerel.QUASANIX.Calcium.Common";
                }
                else if (SysInfo.Instance.IsHyperion())
                {
                    typeName = "Brimerel.QUASANIX.Hyperion.Common.HyperionDirectory,Brimerel.QUASANIX.Hyperion.Common";
                }
                else if (SysInfo.Instance.IsMerkur())
                {
                    typeName = "Brimerel.QUASANIX.Merkur.Common.MerkurDirectory,Brimerel.QUASANIX.Merkur.Common";
                }
                else if (SysInfo.Instance.IsThorium())
                {
                    typeName = "Brimerel.QUASANIX.Thorium.Common.ThoriumDirectory,Brimerel.QUASANIX.Thorium.Common";
                }
                else
                {
                    System.Diagnostics.Debug.Assert(false, "Invalid Instrument Model: " + SysInfo.Instance.InstModel);
                    throw new ApplicationException("Invalid Instrument Model: " + SysInfo.Instance.InstModel);
                }

                // The type is loaded from an assembly-qualified name, so this assembly needs no
                // compile-time reference to the model assemblies.
                Type directoryType = Type.GetType(typeName);
                object directory = Activator.CreateInstance(directoryType);
                // The as-cast gives null when the created object is not a QUASANIXDirectoryBase.
                QUASANIXDirectoryBase instance = directory as QUASANIXDirectoryBase;
                QUASANIXDirectory.Initialize(instance);
            }
        }
    }
}
