/*
 * Wraps one ExceptionMessage in a BaseException subtype with no extra behaviour, excluded from
 * coverage.
 */
using System.Diagnostics.CodeAnalysis;

namespace Brimerel.DDI.Exceptions
{
    [ExcludeFromCodeCoverage]
    public class InternalErrorException : BaseException
    {
        public InternalErrorException(ExceptionMessage message) : base(message)
        {
        }
    }
}
