/*
 * Holds the identifiers for the bearer and OAuth2 security schemes as constants.
 */
namespace Brimerel.DDI.OpenApi
{
    public class OpenApiConstants
    {
        public const string SecurityBearerId = "bearer";
        public const string SecurityOauth2Id = "oauth2";
    }
}
