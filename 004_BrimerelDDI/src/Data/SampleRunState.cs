/*
 * Phases of a sample run, from Idle through PreRun, Run and PostRun to End, plus Stop and Error.
 */
using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;

namespace Brimerel.DDI.Data
{
    [JsonConverter(typeof(EnumConverterFactory<SampleRunState>))]
    public enum SampleRunState
    {
        Idle,
        Begin,
        PreRun,
        StartRun,
        Run,
        PostRun,
        Stop,
        End,
        Error
    }
}
