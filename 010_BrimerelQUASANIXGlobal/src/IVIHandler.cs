using System;
using System.Linq;

namespace Brimerel.QUASANIX.Global
{
    /// <summary>
    /// Instrument server API definition
    /// </summary>
    public interface IVIHandler
    {
        /// <summary>
        /// Gets called when an instrument server is connecting to the VIHandler.
        /// The VIHandle must save the VIServer object so that it can be used by
        /// the VIHandler to signal events to the server.
        /// </summary>
        /// <param name="viServer">Server Object</param>
        void AddVIServer(WeakReference viServer);

        /// <summary>
        /// This method is called by the server to inform the handler that the
        /// operational mode of the server has changed, this information can be used
        /// by the device handler to restart the online mode if necessary.
        /// </summary>
        /// <param name="lNewMode">0=Instrument existing, used for offline tasks
        /// configuration, etc.; 1=Instrument control active, online tasks such 
        /// as tune, etc.; 2=Instrument operate, run can be performed</param>
        /// <returns>True if successful</returns>
        bool ChangeOperatingMode(int lNewMode);

        /// <summary>
        /// This function compares the configuration passed via the method call
        /// with the device configuration maintained in the vi handler.  The format
        /// of the configuration blob is specified by the device manufacturer and
        /// the client does not handle any of the data.  It merely passes this pointer
        /// to a structure that the device understands.
        /// </summary>
        /// <param name="config">Pointer to a the configuration blob</param>
        /// <returns>True when the client should resend the configurations. When the method
        /// returns false, the client will refresh the new configuration from the server
        /// </returns>
        bool CompareConfiguration(byte[] config);

        /// <summary>
        /// Pass the current configuration off to the client
        /// </summary>
        /// <returns>Configuration blob</returns>
        byte[] GetConfiguration();

        /// <summary>
        /// Gets the current calibration factor from the VIHandle
        /// </summary>
        /// <param name="list">Array of params to return</param>
        /// <returns>Array of values corresponding to the passed in param list</returns>
        object[] GetPropertiesForCM(short[] list);

        /// <summary>
        /// Retrieves a string representing the description of all the properties
        /// that may be set by the control manager that are returned by the instrument
        /// </summary>
        /// <returns>An empty string by default, an xml formatted string when valid property descriptions are returned</returns>
        string GetPropertyDescriptionsForCM();

        /// <summary>
        /// Pass the current status off to the client
        /// </summary>
        /// <returns>Current status</returns>
        int GetStatus();

        /// <summary>
        /// Once the control has connected the deviceAccess makes itself available to the client
        /// and calls in for the Initialize.  At this point the Hander > Server connection has
        /// been established and the server can now be used by the server.
        /// </summary>
        /// <returns>True on Success</returns>
        bool Initialize();

        /// <summary>
        /// Indicates whether the instrument of the given device type has stopped.
        /// </summary>
        /// <param name="lDeviceType">Type of device to check</param>
        /// <returns>True if the instrument has stopped</returns>
        bool InstrumentHasStopped(int lDeviceType);


        /// <summary>
        /// Leave is called when the client application is terminating or when a 
        /// Hub connection is being destroyed.
        /// </summary>
        void Leave();

        /// <summary>
        /// Lock the issuing module, usually the server on the first control acquisition
        /// </summary>
        /// <returns>True on success, false if the vihandler is already locked</returns>
        bool Lock();

        /// <summary>
        /// Receive an event from a VI. This is a wrapper for the SendVIEvent that
        /// is used by the instrument server all, this is to hide the VARIANT interface
        /// from managed code.
        /// </summary>
        /// <param name="EventID">ID of the event, see VIHandleAxis</param>
        void NotificationEvent(short EventID);


        /// <summary>
        /// This command prepares for the launching of an analysis by setting up the
        /// file names, etc.
        /// </summary>
        ///  <param name="RawFilename">Name of file that will store all acquisition data</param>
        ///  <param name="MethFilename">Name of file containing method parameters</param>
        ///  <param name="SampleListFilename">Name of table file</param>
        ///  <param name="lSampleListRowIdx">Row index for the current sample or batch group to run</param>
        ///  <param name="lStartMode">Mode for device to enter; used for cmmdtOperate only</param>
        ///  <param name="lpszVial">Name of the vial to inject.</param>
        ///  <param name="dbInjVolume">Volume to be injected (microlitres)</param>
        ///  <param name="lFlags">Run flags are defined by the enum figDeviceRunFlags</param>
        ///  <returns>True on success</returns>
        bool PrepareForRun(string RawFilename, string MethFilename, string SampleListFilename, int lSampleListRowIdx, int lStartMode, string lpszVial, double dbInjVolume, int lFlags);


        /// <summary>
        /// This method read a bar code or converts a string value to a bar code and
        /// returns the value through the pBarcode parameter.
        /// </summary>
        /// <param name="strVial">string to convert; this value will be converted to a barcode 
        /// If the NULL string is specified the vial barcode will be read from the instrument;</param>
        /// <param name="strBarcode">Location for the barcode if connected to the present injector, if its a
        /// simulated injector this value will equal the string argument.</param>
        /// <returns></returns>
        int ReadBarcode(string strVial, out string strBarcode);

        /// <summary>
        /// Removes the reference to the VIServer from the VIHandler.
        /// </summary>
        /// <param name="viServer">Server Object</param>
        void RemoveVIServer(WeakReference viServer);

        /// <summary>
        /// Save the configuration to the VIHandler
        /// </summary>
        /// <param name="config">Configuration to save, this packed set of config information is decoded by the
        /// device and the client does not attempt to read the structure.</param>
        void SaveConfiguration(byte[] config);

        /// <summary>
        /// Sets the current calibration factor for the specified device
        /// </summary>
        /// <param name="identifier">Identifier of the config to set</param>
        /// <param name="value">New value of the config to set</param>
        void SetPropertyForCM(short identifier, object value);

        /// <summary>
        /// This virtual method is called after a successfull prepare for run
        /// </summary>
        /// <returns>True on success</returns>
        bool StartRun();


        /// <summary>
        /// This method stops the run in progress.
        /// </summary>
        /// <returns>True on success</returns>
        bool StopRun();

        /// <summary>
        /// Unlock the issuing module.
        /// </summary>
        /// <returns>True on success</returns>
        bool Unlock();

        /// <summary>
        /// Asks the instrument to validate the method at the end of the method pointed
        /// to by the first parameter.
        /// 
        /// An instrument should check all the parameters in the method
        /// </summary>
        /// <param name="pUnknown">IUnknown which points to a method with some number of individual streams</param>
        /// <returns>BSTR pointing to an error description.  Allocated with the current
        /// runtime not the OLE Task Memory Allocator</returns>
        string ValidateMethod(ref IntPtr pUnknown);


        /// <summary>
        /// Asks the instrument to validate the method at the end of the method pointed
        /// to by the first parameter.
        /// 
        /// An instrument should check all the parameters in the method
        /// </summary>
        /// <param name="MethFilename">Method file name</param>
        /// <param name="SampleListFilename">Sample list filename</param>
        /// <param name="lSampleListRowIdx">Row index</param>
        /// <returns>BSTR pointing to an error description.  Allocated with the current
        /// runtime not the OLE Task Memory Allocator</returns>
        string ValidateMethod2(string MethFilename, string SampleListFilename, int lSampleListRowIdx);
    }
}
