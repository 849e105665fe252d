/*
 * CID gas types with explicit values: Argon is 0, Nitrogen is 1.
 */
namespace Brimerel.QUASANIX.Common.Config
{
    public enum CIDGasTypes
    {
        Argon = 0,

        Nitrogen = 1
    }  // CIDGasTypes
}
