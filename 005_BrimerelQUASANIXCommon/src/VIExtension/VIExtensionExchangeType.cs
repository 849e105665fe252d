/*
 * Names the kind of exchange: request, response, event or other.
 */
namespace Brimerel.QUASANIX.Common.VIExtension
{
    public enum VIExtensionExchangeType
    {
        Request,
        Response,
        Event,
        Other
    }
}
