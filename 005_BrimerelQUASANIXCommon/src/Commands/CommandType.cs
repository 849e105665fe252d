/*
 * Command categories marked [Flags], each a distinct power of two from 1 to 1024, so values
 * combine by OR. For example, Calibration | Tune is 4 | 32 = 36.
 */
using System;

namespace Brimerel.QUASANIX.Common.Commands
{
    [Flags]
    public enum CommandType
    {
        General = 1,
        Diagnostic = 2,
        Calibration = 4,
        IonSourceOptimization = 8,
        CompoundOptimization = 16,
        Tune = 32,
        SemiAutoCalibration = 64,
        FAIMSOptimization = 128,
        API = 256,
        DDI = 512,
        GHEmitterOptimization = 1024
    } // CommandType

} // Brimerel.QUASANIX.Common.Commands
