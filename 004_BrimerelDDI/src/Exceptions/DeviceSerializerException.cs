/*
 * Wraps one ExceptionMessage in a BaseException subtype with no added behaviour, excluded from
 * code coverage.
 */
using System.Diagnostics.CodeAnalysis;

namespace Brimerel.DDI.Exceptions
{
    [ExcludeFromCodeCoverage]
    public class DeviceSerializerException : BaseException
    {
        public DeviceSerializerException(ExceptionMessage message) : base(message)
        {
        }
    }
}
