// Stand-in for SkylineTool.SkylineToolClient, the client through which an external tool talks to
// the Skyline program that started it. There is no Skyline host here: the calling process plays
// the host, and the elements it is asked to delete are kept in DeletedElements.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace SkylineTool
{
    public class SkylineToolClient : IDisposable
    {
        public SkylineToolClient(string connection_name, string tool_name)
        {
        }

        /// <summary>Locators of every DeleteElements call, in order.</summary>
        public List<string> DeletedElements { get; } = new List<string>();

        /// <summary>The id of the host process, here the calling process.</summary>
        public int GetProcessId()
        {
            return Process.GetCurrentProcess().Id;
        }

        public void DeleteElements(string[] element_locators)
        {
            DeletedElements.AddRange(element_locators);
        }

        public void Dispose()
        {
        }
    }
}
