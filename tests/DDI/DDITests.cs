/*
 * Exercises the JSON side of the data layer: typed message parameters, tag and sample-parameter
 * converters that pick a subclass from a data type field, enum and minute-duration conversions,
 * and the messages folded from an aggregate exception. The token provider test runs a small
 * identity server on an HttpListener at a loopback port, serving a discovery document, a key set
 * and a client-credentials token endpoint. It then reads tokens from an ordinary thread and from
 * one whose synchronization context never runs posted work.
 */
using System;
using System.Buffers.Text;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Brimerel.DDI.Data;
using Brimerel.DDI.Data.CustomSampleParameters;
using Brimerel.DDI.Data.JsonConverters;
using Brimerel.DDI.Data.Tags;
using Brimerel.DDI.Exceptions;
using Brimerel.DDI.IdentityModel;
using Brimerel.DDI.Utils;
using Xunit;

namespace QUASANIX.Tests.DDI
{
    public class DDITests
    {
        [Fact]
        public void MessageData_RoundTripsItsTypedParameters()
        {
            var message = new MessageData { MessageId = "temp.high", Severity = EventSeverity.Warning };
            message.MessageTranslations.Add(new MessageTranslation { Locale = "en-us", Message = "{0} at {1} on {2}, {3}, {4:u}" });
            // AddParam(37.5, "C") adds one parameter with a unit, rendered as "37.5 C" for {0};
            // AddParams then appends "pump", 3, true and the date as parameters 1 to 4, five in
            // all.
            message.AddParam(37.5, "C").AddParams("pump", 3, true, new DateTimeOffset(2024, 5, 1, 8, 0, 0, TimeSpan.Zero));

            // Both calls use the same default options; the checks below show the JSON keeps enough
            // to rebuild each MessageParam<T> with its original T.
            string json = JsonSerializer.Serialize(message, DDIJsonSerializerOptions.GetDefaultOptions());
            var read = JsonSerializer.Deserialize<MessageData>(json, DDIJsonSerializerOptions.GetDefaultOptions());

            Assert.Equal(EventSeverity.Warning, read.Severity);
            Assert.IsType<MessageParam<double>>(read.MessageParams[0]);
            Assert.IsType<MessageParam<string>>(read.MessageParams[1]);
            Assert.IsType<MessageParam<int>>(read.MessageParams[2]);
            Assert.IsType<MessageParam<bool>>(read.MessageParams[3]);
            Assert.IsType<MessageParam<DateTimeOffset>>(read.MessageParams[4]);
            // Equal rendered text shows that values, unit and the {4:u} date format all came back,
            // not just the parameter types.
            Assert.Equal(message.GetMessage(), read.GetMessage());
            Assert.StartsWith("37.5 C at pump on 3", read.GetMessage());
        }

        [Fact]
        public void Tags_RoundTripAsTheSubclassTheirDataTypeNames()
        {
            var tags = new List<Tag>
            {
                new IntegerTag { Id = "i", Name = "Count", MinValue = 1, MaxValue = 9, Unit = "n", ValueOptions = new Dictionary<string, int> { ["one"] = 1 } },
                new DoubleTag { Id = "d", Name = "Flow", MinValue = 0.5, MaxValue = 2.5, Precision = 2, Unit = "ml" },
                new BooleanTag { Id = "b", Name = "On", DefaultValue = true },
                new StringTag { Id = "s", Name = "Label" },
                new Tag { Id = "n", Name = "Plain", DataType = TagDataType.None },
            };
            // Only the tag converter is registered, none of the default options, so the subclass
            // choice rests on it alone.
            var options = new JsonSerializerOptions { Converters = { new TagConverter() } };

            var read = JsonSerializer.Deserialize<List<Tag>>(JsonSerializer.Serialize(tags, options), options);

            var integer = Assert.IsType<IntegerTag>(read[0]);
            // Comparing tuples checks all four values in one assertion; ValueOptions must come
            // back as a dictionary keyed by the option name.
            Assert.Equal((1, 9, "n", 1), (integer.MinValue, integer.MaxValue, integer.Unit, integer.ValueOptions["one"]));
            var dbl = Assert.IsType<DoubleTag>(read[1]);
            Assert.Equal((0.5, 2.5, 2), (dbl.MinValue, dbl.MaxValue, dbl.Precision));
            Assert.True(Assert.IsType<BooleanTag>(read[2]).DefaultValue);
            Assert.Equal("Label", Assert.IsType<StringTag>(read[3]).Name);
            // IsType is exact, so a tag whose DataType is None must come back as the plain base
            // class and not as a subclass.
            Assert.Equal(TagDataType.None, Assert.IsType<Tag>(read[4]).DataType);
        }

        [Fact]
        public void CustomSampleParameters_RoundTripAndUnknownTypesAreRefused()
        {
            var parameters = new List<CustomSampleParameter>
            {
                new IntegerSampleParameter { Id = "i", Name = "Vial", MinValue = 1, MaxValue = 96, Unit = "pos" },
                new DoubleSampleParameter { Id = "d", Name = "Volume", MaxValue = 10.5, Precision = 1, Unit = "ul" },
                new BooleanSampleParameter { Id = "b", Name = "Blank", DefaultValue = true },
                new StringSampleParameter { Id = "s", Name = "Note", Length = 40 },
            };
            var options = new JsonSerializerOptions { Converters = { new CustomSampleParameterConverter() } };

            var read = JsonSerializer.Deserialize<List<CustomSampleParameter>>(JsonSerializer.Serialize(parameters, options), options);

            Assert.Equal(96, Assert.IsType<IntegerSampleParameter>(read[0]).MaxValue);
            Assert.Equal(10.5, Assert.IsType<DoubleSampleParameter>(read[1]).MaxValue);
            Assert.True(Assert.IsType<BooleanSampleParameter>(read[2]).DefaultValue);
            Assert.Equal(40, Assert.IsType<StringSampleParameter>(read[3]).Length);

            // 4 is no SampleParameterDataTypes member (it was read as a bare parameter before).
            string unknown = JsonSerializer.Serialize("{\"Id\":\"x\",\"Name\":\"X\",\"DataType\":4}");
            // Assert.Throws matches the exact exception type, so a derived exception or a
            // JsonException would fail here.
            Assert.Throws<System.NotSupportedException>(() => JsonSerializer.Deserialize<CustomSampleParameter>(unknown, options));
        }

        [Fact]
        public void DataConverters_ReadEnumsInAnyCaseAndDurationsInMinutes()
        {
            // No options are passed, so reading the lower-case name relies on a converter the enum
            // type carries itself.
            Assert.Equal(EventSeverity.Error, JsonSerializer.Deserialize<EventSeverity>("\"error\""));
            Assert.Throws<JsonException>(() => JsonSerializer.Deserialize<EventSeverity>("\"nonsense\""));

            var prediction = JsonSerializer.Deserialize<SubstateTimePredictionData>("{\"predictedSubstateDurationInMin\":90,\"maxSubstateDurationInMin\":0.5}");
            // The field holds minutes: 90 minutes becomes 1.5 hours.
            Assert.Equal(TimeSpan.FromHours(1.5), prediction.PredictedDuration);
            // Writing goes back to minutes under the same name: the 0.5 read in, thirty seconds,
            // is written as 0.5 again.
            Assert.Contains("\"maxSubstateDurationInMin\":0.5", JsonSerializer.Serialize(prediction));

            // A sample's lock survives the JSON it is carried in.
            Assert.True(JsonSerializer.Deserialize<SampleData>("{\"lockedForPreparation\":true}", DDIJsonSerializerOptions.GetDefaultOptions()).LockedForPreparation);
        }

        [Fact]
        public void ExceptionMessage_OfAnAggregateKeepsTheMessagesOfEveryBaseException()
        {
            // Each failure carries two messages: the first with an English translation, and the
            // second, its id plus ".detail", with none.
            static BaseException Failure(string id)
            {
                var first = new ExceptionMessage { MessageId = id };
                first.MessageTranslations.Add(new MessageTranslation { Locale = "en-us", Message = id + " failed" });
                var detail = new ExceptionMessage { MessageId = id + ".detail" };
                return new BaseException(new List<ExceptionMessage> { first, detail });
            }

            // Two BaseExceptions and one ordinary exception, to show how each kind is folded into
            // a single message.
            var message = new ExceptionMessage(new AggregateException(Failure("pump"), Failure("valve"), new InvalidOperationException("plain")));

            // The inner messages are the second message of each BaseException, in order; the
            // ordinary exception adds none.
            Assert.Equal(new[] { "pump.detail", "valve.detail" }, message.InnerMessages.ConvertAll(m => m.MessageId));
            // Translations hold the first message's text from each BaseException and, for the
            // ordinary exception, its Message, in the order given.
            Assert.Equal(new[] { "pump failed", "valve failed", "plain" }, message.MessageTranslations.ConvertAll(t => t.Message));
            Assert.Equal(EventSeverity.Error, message.Severity);
        }

        [Fact]
        public void TokenProvider_GetsItsTokenThroughTheDiscoveryDocumentAndNoneForAWrongSecret()
        {
            string authority = "http://127.0.0.1:" + Loopback.FreePort();
            // Only the public part is exported (false); the key set hands the provider nothing but
            // modulus and exponent.
            using var rsa = RSA.Create(2048);
            RSAParameters key = rsa.ExportParameters(false);
            int tokenRequests = 0;
            using var listener = new HttpListener();
            listener.Prefixes.Add(authority + "/");
            listener.Start();
            // The identity server: discovery document, its key set and the client-credentials token endpoint.
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    var context = await listener.GetContextAsync();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd(), answer;
                    switch (context.Request.Url.AbsolutePath)
                    {
                        case "/.well-known/openid-configuration":
                            answer = $"{{\"issuer\":\"{authority}\",\"jwks_uri\":\"{authority}/keys\",\"token_endpoint\":\"{authority}/token\"}}";
                            break;
                        case "/keys":
                            // The key set publishes the RSA modulus and exponent,
                            // base64url-encoded, as n and e under key id k1.
                            answer = $"{{\"keys\":[{{\"kty\":\"RSA\",\"use\":\"sig\",\"kid\":\"k1\",\"n\":\"{Base64Url.EncodeToString(key.Modulus)}\",\"e\":\"{Base64Url.EncodeToString(key.Exponent)}\"}}]}}";
                            break;
                        default:
                            // Every path other than the two above is treated as the token request
                            // and counted, so the count shows how often the provider fetched a
                            // token.
                            tokenRequests++;
                            // Accepted only when the Basic header carries the expected client id
                            // and secret and the form body is exactly this grant type and scope,
                            // field order included.
                            bool known = context.Request.Headers["Authorization"] == "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("instrument:s3cret"))
                                && body == "grant_type=client_credentials&scope=ddi";
                            context.Response.StatusCode = known ? 200 : 401;
                            // An expires_in of 3600 seconds lets the token be reused for the
                            // second read below; a refused client gets 401 and an invalid_client
                            // error.
                            answer = known ? "{\"access_token\":\"token-1\",\"token_type\":\"Bearer\",\"expires_in\":3600}" : "{\"error\":\"invalid_client\"}";
                            break;
                    }
                    context.Response.ContentType = "application/json";
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.OutputStream.Write(bytes);
                    context.Response.Close();
                }
            });

            var provider = new TokenProvider(authority, "instrument", "s3cret", "ddi", null);
            Assert.Equal("token-1", provider.BearerToken);
            Assert.Equal("token-1", provider.BearerToken);
            Assert.Equal(1, tokenRequests); // kept until near its expiry
            Assert.Null(new TokenProvider(authority, "instrument", "wrong", "ddi", null).BearerToken);

            // Read on a UI thread, whose context runs posted work only once the thread is free again.
            string uiRead = "unread";
            var ui = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new BusyContext());
                // BusyContext drops everything posted to it, so this call can only finish if the
                // provider never waits on work posted to the calling thread's context.
                uiRead = new TokenProvider(authority, "instrument", "wrong", "ddi", null).BearerToken;
            }) { IsBackground = true };
            ui.Start();
            Assert.True(ui.Join(TimeSpan.FromSeconds(20)));
            // Null rather than "unread" shows the call returned and set the variable, with the
            // wrong secret refused as before.
            Assert.Null(uiRead);
        }

        /// <summary>The context of a UI thread that stays busy: work posted to it waits.</summary>
        private sealed class BusyContext : SynchronizationContext
        {
            /// <summary>
            /// Posted callbacks are discarded and never run; Send is inherited and runs its
            /// callback at once.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) { }
        }
    }
}
