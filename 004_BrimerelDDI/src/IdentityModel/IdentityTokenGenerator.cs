/*
 * Obtains an OAuth client-credentials token in two requests: it reads the server's discovery
 * document to find the token endpoint, then sends the client id, secret and scope there. A
 * discovery failure is written to the logger, or to the console when none is given, and thrown as
 * HttpRequestException.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using IdentityModel.Client;
using Microsoft.Extensions.Logging;

namespace Brimerel.DDI.IdentityModel
{
    public static class IdentityTokenGenerator
    {
        public static async Task<TokenResponse> GetClientCredentialsTokenAsync(string identityServerAddress, string clientId, string clientSecret, string scope, ILogger logger)
        {
            var client = new HttpClient();
            var discoverResponse = await client.GetDiscoveryDocumentAsync(identityServerAddress);
            if (discoverResponse.IsError)
            {
                var errorMessage = $"Error connecting to discovery endpoint\r\nErrorType: {discoverResponse.ErrorType} Error: {discoverResponse.Error}";
                if (logger == null)
                    Console.WriteLine(errorMessage);
                else
                    logger?.LogError(errorMessage);
                throw new HttpRequestException(errorMessage);
            }

            // A token error is not turned into an exception here; the response comes back with
            // IsError set and the caller must check it.
            var tokenResponse = await client.RequestClientCredentialsTokenAsync(
                new ClientCredentialsTokenRequest
                {
                    Address = discoverResponse.TokenEndpoint,
                    ClientId = clientId,
                    ClientSecret = clientSecret,
                    Scope = scope
                });

            return tokenResponse;
        }
    }
}
