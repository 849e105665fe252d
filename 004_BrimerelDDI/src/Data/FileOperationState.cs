/*
 * Progress of a file operation; unlike its neighbours, this enum carries no JsonConverter
 * attribute.
 */
using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;

namespace Brimerel.DDI.Data
{
    public enum FileOperationState
    {
        InProcess,
        Success,
        Failed
    }
}
