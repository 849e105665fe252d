/*
 * Supplies a cached bearer token, renewing it through IdentityTokenGenerator only when the stored
 * expiry has passed. Initialize validates and stores the credentials and starts a background
 * fetch; BearerToken returns the cached token, and when it has expired a locked, re-checked
 * refresh lets one thread at a time request a new one. Any failure leaves Token null and Expiry at
 * the minimum, so the next read tries again.
 */
using System;
using IdentityModel.Client;
using Microsoft.Extensions.Logging;

namespace Brimerel.DDI.IdentityModel
{
    public class TokenProvider: ITokenProvider
    {
        private bool _isInitialized;
        protected string IdentityServerAddress { get; set; }
        protected string ClientId { get; set; }
        protected string ClientSecret { get; set; }
        protected string Scope { get; set; }

        protected string Token { get; private set; }

        /// <summary>
        /// Starts at the minimum so the first read counts as expired and triggers a fetch.
        /// </summary>
        protected DateTime Expiry { get; set; } = DateTime.MinValue;

        protected ILogger Logger { get; private set; }

        private readonly object _lockObj = new object();
        private readonly int _expiryCushionInSeconds = 60;

        public TokenProvider()
        {
        }

        /// <summary>
        /// Holds a token supplied up front with no credentials, so once the expiry passes the
        /// refresh hits GetToken's not-initialized check, the error is caught, and BearerToken
        /// returns null.
        /// </summary>
        public TokenProvider(string token, DateTime expiry)
        {
            Token = token;
            Expiry = expiry;
        }
        
        public TokenProvider(string identityServerAddress, string clientId, string clientSecret, string scope, ILogger logger)
        {
            Initialize(identityServerAddress, clientId, clientSecret, scope, logger);
        }

        protected void Initialize(string identityServerAddress, string clientId, string clientSecret, string scope, ILogger logger)
        {
            if (string.IsNullOrWhiteSpace(identityServerAddress))
                throw new ArgumentNullException(nameof(identityServerAddress));
            if (string.IsNullOrWhiteSpace(clientId))
                throw new ArgumentNullException(nameof(clientId));
            if (string.IsNullOrWhiteSpace(clientSecret))
                throw new ArgumentNullException(nameof(clientSecret));
            if (string.IsNullOrWhiteSpace(scope))
                throw new ArgumentNullException(nameof(scope));

            Logger = logger;
            IdentityServerAddress = identityServerAddress;
            ClientId = clientId;
            ClientSecret = clientSecret;
            Scope = scope;
            _isInitialized = true;
            // Fetches a token in the background so the first read may find it already cached; the
            // task is not awaited, and a failure inside it leaves the same null token state as a
            // failed read.
            System.Threading.Tasks.Task.Run<string>(() => GetTokenInternal()).ConfigureAwait(false);
        }

        public string BearerToken 
        {
            get
            {
               return GetTokenInternal();
            }
        }

        private bool IsTokenExpired()
        {
            // Expiry is compared with UTC time, so an expiry passed to the constructor must be in
            // UTC.
            return DateTime.UtcNow > Expiry;
        }

        private string GetTokenInternal()
        {
            if (IsTokenExpired())
            {
                return GetTokenLocked();
            }

            return Token;
        }

        private string GetTokenLocked()
        {
            lock (_lockObj)
            {
                // Re-checked under the lock: threads that waited while another refreshed find a
                // fresh token and skip their own request.
                if (IsTokenExpired())
                {
                    try
                    {
                        var response = GetToken();
                        if (response.IsError)
                        {
                            Logger?.LogError($"Error requesting client_credentials access token\r\nErrorType: {response.ErrorType} Error: {response.Error}");
                            Token = null;
                            Expiry = DateTime.MinValue;
                        }
                        else
                        {
                            Token = response.AccessToken;
                            // Example: an ExpiresIn of 3600 gives an Expiry 3540 seconds from now;
                            // a lifetime of 60 seconds or less puts Expiry at or before now, so
                            // the next read requests again.
                            Expiry = DateTime.UtcNow.AddSeconds(response.ExpiresIn - _expiryCushionInSeconds);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger?.LogError(e, "Error requesting client_credentials access token");
                        Token = null;
                        Expiry = DateTime.MinValue;
                    }
                }
            }

            return Token;
        }

        /// <summary>
        /// Virtual so a subclass can supply tokens another way; the base version requires
        /// Initialize to have run.
        /// </summary>
        protected virtual TokenResponse GetToken()
        {
            if (!_isInitialized)
                throw new InvalidOperationException("TokenProvider is not initialized");
                
            // Blocks on the async call because BearerToken is a synchronous property.
            // Task.Run starts the call on the thread pool, so its inner awaits do not need the caller's context.
            return System.Threading.Tasks.Task.Run(() => IdentityTokenGenerator.GetClientCredentialsTokenAsync(IdentityServerAddress, ClientId, ClientSecret, Scope, Logger)).GetAwaiter().GetResult();
        }
    }
}
