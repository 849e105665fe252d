/*
 * Tag value kinds that TagConverter dispatches on; None yields a plain Tag.
 */
namespace Brimerel.DDI.Data.Tags
{
    public enum TagDataType
    {
        Boolean,
        Double,
        Integer,
        String,
        None
    }
}
