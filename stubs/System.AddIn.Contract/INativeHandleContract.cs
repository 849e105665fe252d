// Stand-in for System.AddIn.Contract.INativeHandleContract, the .NET Framework add-in contract
// for a window handle passed across an isolation boundary; no package serves it on .NET 10.
// 010's add-in editor interfaces only name the type, so it has no members here.
namespace System.AddIn.Contract
{
    public interface INativeHandleContract
    {
    }
}
