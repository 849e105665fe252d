/*
 * Declares an assembly-internal class whose only member is an empty constructor.
 */
namespace Brimerel.QUASANIX.Common.SystemData
{
    class SystemErrorCodes
    {
        public SystemErrorCodes() { }
    }
}
