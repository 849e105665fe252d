using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Represents data for signature
    /// </summary>
    [Serializable]
    [DataContract]
    public class SignatureData
    {
        /// <summary>
        /// Identifies the signature requested.
        /// </summary>
        [DataMember]
        public string SignatureId { get; set; }
    }

    /// <summary>
    /// Represents data for generated signature
    /// ErrorMessage is to be used if signature is not generated due to missing required information
    /// </summary>
    [Serializable]
    [DataContract]
    public class SignatureGeneratedData
    {
        /// <summary>
        /// Id of the signature that was generated.
        /// </summary>
        [DataMember]
        public string SignatureId { get; set; }
        [DataMember]
        [Required]
#pragma warning disable CA2227
        public string Signature { get; set; }
#pragma warning restore CA2227
        /// <summary>
        /// Set when no signature could be generated.
        /// </summary>
        [DataMember]
        public MessageData ErrorMessage { get; set; }
    }

    /// <summary>
    /// Represents data for service bundle identification
    /// </summary>
    [Serializable]
    [DataContract]
    public class ServiceBundleData
    {
        /// <summary>
        /// Identifies a generated service bundle.
        /// </summary>
        [DataMember]
        [Required]
        public string ServiceBundleId { get; set; }
    }

    /// <summary>
    /// Represents data for service bundle request
    /// </summary>
    [Serializable]
    [DataContract]
    public class ServiceBundleRequest
    {
        [DataMember]
        public string RequestedServiceBundleId { get; set; }
        /// <summary>
        /// Target date of the requested bundle, including its UTC offset.
        /// </summary>
        [DataMember]
        public System.DateTimeOffset TargetDate { get; set; }
    }

    /// <summary>
    /// Represents data for service bundle generated information
    /// ErrorMessage is to be used if service bundle is not generated due to missing required information
    /// </summary>
    [Serializable]
    [DataContract]
    public class ServiceBundleGeneratedInfo
    {
        /// <summary>
        /// Echoes the request, so a reply can be matched to its request even when generation fails.
        /// </summary>
        [DataMember]
        public string RequestedServiceBundleId { get; set; }
        [DataMember]
        public string ServiceBundleId { get; set; }
        /// <summary>
        /// Set when no bundle could be generated.
        /// </summary>
        [DataMember]
        public MessageData ErrorMessage { get; set; }
    }

    /// <summary>
    /// Represents data for signature supported
    /// </summary>
    [Serializable]
    [DataContract]
    public class SignatureSupportedData
    {
        /// <summary>
        /// Not nullable, so a missing value reads as false.
        /// </summary>
        [DataMember]
        [Required]
        public bool IsSupported { get; set; }
    }
}
