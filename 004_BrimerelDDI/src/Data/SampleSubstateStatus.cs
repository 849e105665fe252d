/*
 * Status of a sample substate, including waiting on an internal or external sync before it
 * progresses to completion.
 */
using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;
namespace Brimerel.DDI.Data
{
    [JsonConverter(typeof(EnumConverterFactory<SampleSubstateStatus>))]
    public enum SampleSubstateStatus
    {
        Idle,
        WaitingForInternalSync,
        WaitingForExternalSync,
        InProgress,
        Complete
    }
}
