using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Framework.Common
{
    /// <summary>
    /// A base class for an object that has its equality determined
    /// by its Type.  <see cref="ClientType"/> and <see cref="SessionType"/>
    /// inherit from this class.
    /// </summary>
	[Serializable()]
    [DataContract]
    public abstract class TypeEqualityObject
    {
        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public sealed override bool Equals(object obj)
        {
            if (obj != null)
            {
                TypeEqualityObject typeEqualityObj = obj as TypeEqualityObject;

                if (typeEqualityObj as object != null)
                {
                    // Two instances of the same concrete type are always equal, whatever their
                    // fields hold.
                    return (this.GetType() == typeEqualityObj.GetType());
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a hash code for this property value which is an instance of Type object
        /// </summary>
        /// <returns>Hash code hold by this property type value</returns>
        public sealed override int GetHashCode()
        {
            // Matches Equals, since equal objects share a type and so share a hash code.
            return this.GetType().GetHashCode();
        }

        /// <summary>
        /// Compares the equality of first and second Type objects
        /// </summary>
        /// <param name="first">First type object to be compared</param>
        /// <param name="second">Second type object for equivalence comparing with first</param>
        /// <returns>True or False, True if both objects are equal.</returns>
        public static bool operator == (TypeEqualityObject first, TypeEqualityObject second)
        {
            // Casting to object avoids calling this operator again; two nulls are equal, and null
            // never equals an instance.
            return first as object != null ? first.Equals(second as object) : second as object == null;
        }

        /// <summary>
        /// Compares the negative equality of first and second Type objects
        /// </summary>
        /// <param name="first">First type object to be compared</param>
        /// <param name="second">Second type object for equivalence comparing with first</param>
        /// <returns>True or False, True if both objects are not equal.</returns>
        public static bool operator != (TypeEqualityObject first, TypeEqualityObject second)
        {
            return !(first == second);
        }
    }
}
