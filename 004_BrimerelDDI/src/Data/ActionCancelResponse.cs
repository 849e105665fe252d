/*
 * Lists the outcomes that a request to cancel an action can return, serialized through the
 * EnumConverterFactory attached to the enum.
 */
using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;

namespace Brimerel.DDI.Data
{
    [JsonConverter(typeof(EnumConverterFactory<ActionCancelResponse>))]
    public enum ActionCancelResponse
    {
        ActionNotRunning,
        InvalidClient,
        InvalidInstanceId,
        NotOwnerOfInstance,
        CannotCancel,
        QueuedForCancellation,
        CancelNotSupported
    }
}
