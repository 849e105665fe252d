using System;

namespace Brimerel.QUASANIX.Common.SystemData
{
    /// <summary>
    /// Gas flow conversions from arbitrary units to litres per minute for Merkur instruments. No
    /// Merkur-specific curve is known here, so these use the curves QUASANIXSystemData applies to
    /// the other instruments.
    /// </summary>
    public static class MerkurCalculations
    {
        public static double SheathGasArbToLpm(double arbValue)
        {
            return 9.831081E-09 * Math.Pow(arbValue, 5) +
                   -2.256537927E-06 * Math.Pow(arbValue, 4) +
                   1.92826640308E-04 * Math.Pow(arbValue, 3) +
                   -7.49436188892429E-03 * Math.Pow(arbValue, 2) +
                   2.24958991980259E-01 * arbValue;
        }

        public static double AuxGasArbToLpm(double arbValue)
        {
            return 0.00000049045126 * Math.Pow(arbValue, 5) +
                   -0.000069799477483 * Math.Pow(arbValue, 4) +
                   0.003648972261139 * Math.Pow(arbValue, 3) +
                   -0.087134447114636 * Math.Pow(arbValue, 2) +
                   1.368506478207110 * arbValue;
        }

        public static double SweepGasArbToLpm(double arbValue)
        {
            return 0.000002518631635 * Math.Pow(arbValue, 5) +
                   -0.000242013633914 * Math.Pow(arbValue, 4) +
                   0.008626842723231 * Math.Pow(arbValue, 3) +
                   -0.142191402798289 * Math.Pow(arbValue, 2) +
                   1.59283414224319 * arbValue +
                   0.039193713145323;
        }
    }
}
