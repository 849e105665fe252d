/*
 * Wraps one ExceptionMessage in a BaseException subtype that adds nothing else and is excluded
 * from coverage.
 */
using System.Diagnostics.CodeAnalysis;

namespace Brimerel.DDI.Exceptions
{
    [ExcludeFromCodeCoverage]
    public class ServiceUnavailableException : BaseException
    {
        public ServiceUnavailableException(ExceptionMessage message) : base(message)
        {
        }
    }
}
