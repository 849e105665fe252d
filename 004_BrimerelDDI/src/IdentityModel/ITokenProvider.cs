namespace Brimerel.DDI.IdentityModel
{
    /// <summary>
    /// Provides bearer token to attach to requests.
    /// </summary>
    public interface ITokenProvider
    {
        /// <summary>
        /// Token attached as the bearer credential on requests.
        /// </summary>
        string BearerToken { get; }
    }
}
