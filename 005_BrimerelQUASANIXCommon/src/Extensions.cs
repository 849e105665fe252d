/*
 * Declares two marker families that carry meaning only through their class and the display text
 * each returns from ToString. Client session types derive from QUASANIXClientSessionType and carry
 * no serialization attributes. Client types derive from QUASANIXClientType, carry DataContract and
 * Serializable, and are registered as known types on that base so DataContractSerializer can
 * rebuild the concrete class from a base-typed value. Neither family declares data members of its
 * own, so the class itself is the value.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;
using Brimerel.QUASANIX.Common.Log;
using Brimerel.QUASANIX.Framework;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.MEF;

namespace Brimerel.QUASANIX.Common
{
    /// <summary>
    /// Empty abstract base that groups the client-side session kinds; unlike QUASANIXClientType it
    /// lists no known types.
    /// </summary>
    public abstract class QUASANIXClientSessionType : SessionType
    {
    }

    public class ClientSessionTypeCalibration : QUASANIXClientSessionType
    {
        /// <summary>
        /// The returned text is display text, and several strings in this family differ from the
        /// session classes of the same suffix in Types.cs, so matching on text rather than on type
        /// would not pair them.
        /// </summary>
        public override string ToString()
        {
            return "Calibration";
        }
    }

    public class ClientSessionTypeSelfCheckCalibration : QUASANIXClientSessionType
    {
        public override string ToString()
        {
            // Shorter than the "Self-Check Calibration" text of SessionTypeSelfCheckCalibration.
            return "Self-Check";
        }
    }

    public class ClientSessionTypeDiagnostic : QUASANIXClientSessionType
    {
        public override string ToString()
        {
            return "Diagnostic";
        }
    }

    public class ClientSessionTypeIonSourceOptimization : QUASANIXClientSessionType
    {
        public override string ToString()
        {
            return "Ion Source Optimization";
        }
    }

    public class ClientSessionTypeDefineScanOptimization : QUASANIXClientSessionType
    {
        public override string ToString()
        {
            // The class name says DefineScan but the text shown is "Compound Optimization", the
            // same as SessionTypeDefineScanOptimization.
            return "Compound Optimization";
        }
    }
    public class ClientSessionTypeFAIMSOptimization : QUASANIXClientSessionType
    {
        public override string ToString()
        {
            // "FAIMS Optimization" and the other optimization texts in this family match the
            // session classes in Types.cs word for word.
            return "FAIMS Optimization";
        }
    }

    public class ClientSessionTypeOptimization : QUASANIXClientSessionType
    {
        public override string ToString()
        {
            return "Optimization";
        }
    }
    public class ClientSessionTypeCVScanAcquisition : QUASANIXClientSessionType
    {
        public override string ToString()
        {
            // Lowercase "scan" here, while SessionTypeCVScanAcquisition returns "CV Scan".
            return "CV scan";
        }
    }
    public class ClientSessionTypeUrsaPrimePumps : QUASANIXClientSessionType
    {
        public override string ToString()
        {
            return "Prime Pumps";
        }
    }
    public class ClientSessionTypeUrsaLoad : QUASANIXClientSessionType
    {
        public override string ToString()
        {
            // Plural "Plates", whereas SessionTypeUrsaLoad and SessionTypeUrsaUnload use "Load
            // Plate" and "Unload Plate".
            return "Load Plates";
        }
    }
    public class ClientSessionTypeUrsaUnload : QUASANIXClientSessionType
    {
        public override string ToString()
        {
            return "Unload Plates";
        }
    }
    public class ClientSessionTypeUrsaReadBarcodes : QUASANIXClientSessionType
    {
        public override string ToString()
        {
            return "Read Barcodes";
        }
    }
    public class ClientSessionTypeGHActivate : QUASANIXClientSessionType
    {
        public override string ToString()
        {
            // The four card classes return the same texts as the SessionTypeGH classes with
            // matching suffixes in Types.cs.
            return "Activate Card";
        }
    }
    public class ClientSessionTypeGHInactivate : QUASANIXClientSessionType
    {
        public override string ToString()
        {
            return "Inactivate Card";
        }
    }
    public class ClientSessionTypeGHEject : QUASANIXClientSessionType
    {
        public override string ToString()
        {
            return "Eject Card";
        }
    }
    public class ClientSessionTypeGHOptimize : QUASANIXClientSessionType
    {
        public override string ToString()
        {
            return "Optimize Card";
        }
    }

    /// <summary>
    /// Each attribute registers one concrete client type with DataContractSerializer; a client type
    /// class absent from this list cannot be read back when declared as QUASANIXClientType, so any
    /// new one must be added here as well as declared.
    /// </summary>
    [KnownType(typeof(ClientTypeAutomation))]
    [KnownType(typeof(ClientTypeXTP))]
    [KnownType(typeof(ClientTypeAPI))]
    [KnownType(typeof(ClientTypeConsole))]
    [KnownType(typeof(ClientTypeVI))]
    [KnownType(typeof(ClientTypeTune))]
    [KnownType(typeof(ClientTypeDatabase))]
    [KnownType(typeof(ClientTypeReportGenApp))]
    [KnownType(typeof(ClientTypeUrsaDiagnostics))]
    [KnownType(typeof(ClientTypeStatusControl))]
    [KnownType(typeof(ClientTypeInstrumentServer))]
    [KnownType(typeof(ClientTypeIPCInspector))]
    [KnownType(typeof(ClientTypeGlutamate))]
    [KnownType(typeof(ClientTypeMethodEditor))]
    [KnownType(typeof(ClientTypeSelfCheckApp))]
    [KnownType(typeof(ClientTypeDatabaseViewer))]
    [KnownType(typeof(ClientTypeDDI))]
    [KnownType(typeof(ClientTypeInstrumentConfiguration))]
    [DataContract]
    [Serializable]
    public abstract class QUASANIXClientType : ClientType
    {
    }

    /// <summary>
    /// DataContract with no DataMember means this class adds no serialized fields of its own beyond
    /// any that ClientType defines.
    /// </summary>
    [DataContract]
    [Serializable]
    public class ClientTypeAutomation : QUASANIXClientType
    {
        public override string ToString()
        {
            return "Automation";
        }
    }

    [DataContract]
    [Serializable]
    public class ClientTypeXTP : QUASANIXClientType
    {
        public override string ToString()
        {
            return "XTP";
        }
    }

    [DataContract]
    [Serializable]
    public class ClientTypeAPI : QUASANIXClientType
    {
        /// <summary>
        /// Shares the text "API" with SessionTypeAPI, and likewise "XTP" and "Automation" match
        /// their session classes.
        /// </summary>
        public override string ToString()
        {
            return "API";
        }
    }

    [DataContract]
    [Serializable]
    public class ClientTypeConsole : QUASANIXClientType
    {
        public override string ToString()
        {
            return "Console";
        }
    }

    [DataContract]
    [Serializable]
    public class ClientTypeVI : QUASANIXClientType
    {
        public override string ToString()
        {
            return "VI";
        }
    }

    [DataContract]
    [Serializable]
    public class ClientTypeTune : QUASANIXClientType
    {
        public override string ToString()
        {
            return "Tune";
        }
    }

    [DataContract]
    [Serializable]
    public class ClientTypeDatabase : QUASANIXClientType
    {
        public override string ToString()
        {
            return "Database";
        }
    }

    [DataContract]
    [Serializable]
    public class ClientTypeReportGenApp : QUASANIXClientType
    { 
        public override string ToString()
        {
            // Multi-word client type texts such as this one are written without spaces, unlike the
            // spaced session type texts.
            return "ReportGenApp";
        }
    }

    [DataContract]
    [Serializable]
    public class ClientTypeUrsaDiagnostics : QUASANIXClientType
    {
        public override string ToString()
        {
            return "UrsaDiagnostics";
        }
    }

    [DataContract]
    [Serializable]
    public class ClientTypeStatusControl : QUASANIXClientType
    {
        public override string ToString()
        {
            return "StatusControl";
        }
    }

    [DataContract]
    [Serializable]
    public class ClientTypeInstrumentServer : QUASANIXClientType
    {
        public override string ToString()
        {
            return "InstrumentServer";
        }
    }

    [DataContract]
    [Serializable]
    public class ClientTypeIPCInspector : QUASANIXClientType
    {
        public override string ToString()
        {
            return "IPCInspector";
        }
    }

    [DataContract]
    [Serializable]
    public class ClientTypeGlutamate : QUASANIXClientType
    {
        public override string ToString()
        {
            return "Glutamate";
        }
    }

    [DataContract]
    [Serializable]
    public class ClientTypeMethodEditor : QUASANIXClientType
    {
        public override string ToString()
        {
            return "MethodEditor";
        }
    }

    [DataContract]
    [Serializable]
    public class ClientTypeSelfCheckApp : QUASANIXClientType
    {
        public override string ToString()
        {
            return "SelfCheckApp";
        }
    }

    [DataContract]
    [Serializable]
    public class ClientTypeDatabaseViewer : QUASANIXClientType
    {
        public override string ToString()
        {
            return "DatabaseViewer";
        }
    }

    /// <summary>
    /// This class derives from ClientType directly rather than from QUASANIXClientType, even though
    /// QUASANIXClientType lists it as a known type.
    /// </summary>
    [DataContract]
    [Serializable]
    public class ClientTypeDDI : ClientType
    {
        public override string ToString()
        {
            // Returned text matches the class name suffix, as it does for every client type in
            // this file.
            return "DDI";
        }
    }

    [DataContract]
    [Serializable]
    public class ClientTypeInstrumentConfiguration : QUASANIXClientType
    {
        /// <summary>
        /// Expression-bodied form; it behaves the same as the block-bodied overrides above.
        /// </summary>
        public override string ToString() => "InstrumentConfiguration";
    }

}
