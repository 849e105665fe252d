using System;
using System.Runtime.InteropServices;

namespace Brimerel.QUASANIX.Global
{
    /// <summary>
    /// QUASANIXActivator component definition interface. This COM interface used
    /// to aid in activation of .NET objects.
    /// This interface is implemented by QUASANIXActivator object.
    /// </summary>
    [ComVisible(true)]
    [Guid("EFCA7F50-3B4A-43C1-8167-8796B51DE4D4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITNGActivator
    {
        /// <summary>
        /// Mirrors functionality of the System.Activator.CreateInstanceFrom()
        /// method.
        /// </summary>
        /// <remarks>
        /// Instantiates object defined in another assembly specified by its
        /// file name and concatenation of its namespace qualified type
        /// name (delimited by a decimal point).
        /// </remarks>
        /// <param name="assemblyFile">Name defining the location of the
        /// file containing the assembly defining the type of the object to
        /// create.</param>
        /// <param name="typeName">Namespace qualified type name of the
        /// requested type.</param>
        /// <example>
        /// CreateInstance("QUASANIXClient.dll", "QUASANIXClient.QUASANIXServerClient")
        /// will instantiate QUASANIXServerClient class from QUASANIXClient.dll.
        /// </example>
        /// <returns>
        /// It returns what Unwrap() method of System.Runtime.Remoting.ObjectHandle
        /// object returns. If .NET type can be instantiated, return value is
        /// a reference to an instance of that type represented by
        /// System.Object .NET class.
        /// </returns>
        object CreateInstanceFrom(string assemblyFile, string typeName);

        /// <summary>
        /// Checks to see if an appdomain is already created.
        /// </summary>
        /// <param name="appDomainName">Name of the app domain name.</param>
        bool IsAppDomainCreated(string appDomainName);

        /// <summary>
        /// Create the appdomain with the specified name.
        /// </summary>
        /// <param name="appDomainName">Name of the app domain name.</param>
        /// <returns>Return true on success else false.</returns>
        bool CreateAppDomain(string appDomainName);

        /// <summary>
        /// Mirrors functionality of the System.Activator.CreateInstanceFrom()
        /// method.
        /// </summary>
        /// <remarks>
        /// Instantiates object defined in another assembly specified by its
        /// file name and concatenation of its namespace qualified type
        /// name (delimited by a decimal point).
        /// </remarks>
        /// <param name="appDomainName">Name of the app domain to activate the object into.</param>
        /// <param name="assemblyFile">Name defining the location of the
        /// file containing the assembly defining the type of the object to
        /// create.</param>
        /// <param name="typeName">Namespace qualified type name of the
        /// requested type.</param>
        /// <example>
        /// CreateInstance("QUASANIXClient.dll", "QUASANIXClient.QUASANIXServerClient")
        /// will instantiate QUASANIXServerClient class from QUASANIXClient.dll.
        /// </example>
        /// <returns>
        /// It returns what Unwrap() method of System.Runtime.Remoting.ObjectHandle
        /// object returns. If .NET type can be instantiated, return value is
        /// a reference to an instance of that type represented by
        /// System.Object .NET class.
        /// </returns>
        object CreateInstanceFrom(string appDomainName, string assemblyFile, string typeName);

        /// <summary>
        /// Unload the appdomain.
        /// </summary>
        /// <param name="appDomainName">Name of the appdomain to unload.</param>
        /// <returns>Return true on success else returns false.</returns>
        bool UnloadAppDomain(string appDomainName);
    }
}
