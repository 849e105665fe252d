/*
 * Wraps one ExceptionMessage in a BaseException subtype that adds no behaviour and is excluded
 * from coverage.
 */
using System.Diagnostics.CodeAnalysis;

namespace Brimerel.DDI.Exceptions
{
    [ExcludeFromCodeCoverage]
    public class BadRequestException : BaseException
    {
        public BadRequestException(ExceptionMessage message) : base(message)
        {
        }
    }
}
