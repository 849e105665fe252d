/*
 * Wraps one ExceptionMessage in a BaseException subtype that adds nothing else and is excluded
 * from coverage.
 */
using System.Diagnostics.CodeAnalysis;

namespace Brimerel.DDI.Exceptions
{
    [ExcludeFromCodeCoverage]
    public class WebhookValidationException : BaseException
    {
        public WebhookValidationException(ExceptionMessage message) : base(message)
        {
        }
    }
}
