/*
 * Wraps one ExceptionMessage in a BaseException subtype with no extra behaviour, excluded from
 * coverage.
 */
using System.Diagnostics.CodeAnalysis;

namespace Brimerel.DDI.Exceptions
{
    [ExcludeFromCodeCoverage]
    public class UnauthorizedException : BaseException
    {
        public UnauthorizedException(ExceptionMessage message) : base(message)
        {
        }
    }
}
