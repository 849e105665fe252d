/*
 * Each member's name becomes the last segment of a resource base name, so renaming a member
 * changes which resource is looked up.
 */
namespace Brimerel.QUASANIX.Common.ResourceAccess
{ 
    public enum ResourceFileNames
    {
        Parameter,
        Readbacks,
        Diagnostics,
        DDI,
        WebComponents,
        WebParameters,
        WebMessages,
        Gateshead,
        ConsoleMessages,
        TuneDiagnosticCmdRes,

    }
}
