using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.AddIn.Contract;

namespace Brimerel.QUASANIX.Global
{
    /// <summary>
    /// Values are passed to GetMethodText; Text must stay zero.
    /// </summary>
    public enum CMMethodTextType
    {
        Text = 0,
        CmFormattedData,
    }

    /// <summary>
    /// Add-in contract for editing instrument methods; the host loads and saves method streams by
    /// name through the dictionary parameters.
    /// </summary>
    public interface ICMMethodEditor : IDisposable
    {
        /// <summary>
        /// Creates a new default method in the empty sockets of the editor
        /// </summary>
        void CreateNewMethod();

        /// <summary>
        /// Initialize method editor with configuration data
        /// </summary>
        /// <param name="config">Configuration stream</param>
        /// <param name="isRemote">Whether the editor runs remotely</param>
        void Initialize(System.IO.Stream config, bool isRemote);

        /// <summary>
        /// Indicates the data in the editor has been modified since the last call
        /// </summary>
        bool IsModified { get; }

        /// <summary>
        /// Indicates whether the method is valid
        /// </summary>
        /// <param name="errorMsg">Error message</param>
        /// <returns>True if valid</returns>
        bool IsValid(out string errorMsg);

        /// <summary>
        /// Loads the method parameters from the storage container into the method editor controls.
        /// </summary>
        /// <param name="method">Dictionary of streams</param>
        void LoadMethod(IDictionary<string, Stream> method);

        // <summary>
        // Gets the window handle for the add-in user interface
        // </summary>
        System.AddIn.Contract.INativeHandleContract NativeHandleContract { get; }

        /// <summary>
        /// Gets the method's runtime.
        /// </summary>
        /// <returns>The runtime of the method</returns>
        TimeSpan Runtime { get; }

        /// <summary>
        /// Saves the method parameters from the method editor controls into the storage container.
        /// </summary>
        /// <param name="method">Dictionary of streams</param>
        void SaveMethod(IDictionary<string, Stream> method);

        /// <summary>
        /// Returns the names of the streams the method wants saved to the raw file. Names must be unique.
        /// </summary>
        List<string> StreamNamesToSave { get; }

        /// <summary>
        /// Return the method text. Only implement this if the instrument uses a text based method
        /// </summary>
        /// <param name="formatType"></param>
        /// <returns></returns>
        string GetMethodText(CMMethodTextType formatType);
    }
}
