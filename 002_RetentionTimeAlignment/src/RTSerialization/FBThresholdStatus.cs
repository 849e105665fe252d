/*
 * Defines sbyte-backed threshold status codes stored with serialized validation parameters.
 */
namespace RTSerialization
{
    public enum FBThresholdStatus : sbyte
    {
        Ok = 0,
        LargeWidthInMiddle = 1,
        NoisyWidthInMiddle = 2,
    }
}
