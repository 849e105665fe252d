/*
 * A BaseException subtype, excluded from coverage, built from either one ExceptionMessage or a
 * list whose first entry supplies the exception text.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Brimerel.DDI.Exceptions
{
    [ExcludeFromCodeCoverage]
    public class NoPermissionException : BaseException
    {
        public NoPermissionException(ExceptionMessage message) : base(message)
        {
        }

        public NoPermissionException(IList<ExceptionMessage> messages) : base(messages)
        {
        }
    }
}
