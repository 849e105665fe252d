using System;

namespace Brimerel.QUASANIX.Framework.Common
{
    /// <summary>
    /// This class is used to override the lifetime of remoting object by infinite. By default this class returns null
    /// so that the objects of this type always alive unless or until garbage collector kicks the object explicitly.
    /// </summary>
	public class InfinityMarshalByRefObject : MarshalByRefObject
	{
        /// <summary>
        /// Returns null to indicate that this object has infinite lifetime.
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // Infinite lease
            return null;
        }
    }
}
