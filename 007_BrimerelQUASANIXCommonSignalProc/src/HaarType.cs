namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    /// <summary>
    /// Which Haar coefficients HaarTransform keeps, numbered as 003's -h option gives them:
    /// 0 details only (the default), 1 averages only, 2 averages and details.
    /// </summary>
    public enum HaarType
    {
        Details = 0,
        Default = Details,
        None = 1,
        AveragesAndDetails = 2
    }
}
