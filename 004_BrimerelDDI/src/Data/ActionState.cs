using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Life cycle of an action from queueing to its final outcome.
    /// </summary>
    [JsonConverter(typeof(EnumConverterFactory<ActionState>))]
    public enum ActionState
    {
        Queued, // Action was accepted and is expecting to run
        Executing, // Action is running
        Succeeded, // Action completed successfully
        Failed, // Action attempted to run but had a failure and/or did not complete as expected
        Cancelled, //Action did not run because queued action was cancelled
    }
}
