namespace Brimerel.QUASANIX.PRMBuilder.SurveyResultsImporter
{
    /// <summary>
    /// DIA isolation schemes in combo order: each member's value is its index in the scheme combo,
    /// the int that the DIAScheme setting stores.
    /// </summary>
    public enum DIAScheme
    {
        Isolation1Th,
        Isolation2Th,
        Isolation3Th,
        Isolation4Th,
        Isolation5Th,
        Isolation6Th,
        Isolation7Th,
        Isolation8Th,
        Isolation9Th,
        Isolation10Th,
        Isolation11Th,
        Isolation12Th,
        AddFromFile
    }
}
