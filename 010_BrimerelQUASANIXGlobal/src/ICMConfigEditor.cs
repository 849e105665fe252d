using System;
using System.Linq;
using System.AddIn.Contract;

namespace Brimerel.QUASANIX.Global
{
    /// <summary>
    /// This interface is implemented by the Add-In designed to edit the configuration
    /// </summary>
    public interface ICMConfigEditor:IDisposable
    {
        /// <summary>
        /// Called by the host to get the add-in to initialize the configuration and
        /// retrieve the important information from the stream
        /// </summary>
        /// <param name="config">Configuration to initialize the add-in with</param>
        void Initialize(System.IO.Stream config);


        /// <summary>
        /// Lets the host decide whether a save is needed before closing.
        /// </summary>
        bool IsModified{get;}

        bool IsValid{get;}

        void SaveConfiguration(System.IO.Stream output);

        /// <summary>
        /// Window handle contract the host uses to embed the add-in's UI across the isolation
        /// boundary.
        /// </summary>
        System.AddIn.Contract.INativeHandleContract NativeHandleContract { get; }
    }
}
