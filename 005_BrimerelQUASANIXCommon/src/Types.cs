/*
 * Defines the session types as marker classes whose only behaviour is a display text from
 * ToString, all deriving from QUASANIXSessionType. That base registers them as known types so
 * DataContractSerializer can restore the concrete class from a base-typed value.
 * QUASANIXSessionTypes turns a session instance into a numeric ID through a private enum:
 * GetSessionID tests the instance against a chain of type checks and falls back to the NoSession
 * value, which GetNoSessionID exposes for comparison. Adding a session type means declaring the
 * class and listing it as a known type; if it needs its own ID, it also needs an enum value and a
 * branch.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common
{

    /// <summary>
    /// Every concrete session type sent through the base type must be listed here for
    /// DataContractSerializer to resolve it.
    /// </summary>
    [KnownType(typeof(SessionTypeAPI))]
    [KnownType(typeof(SessionTypeAutomation))]
    [KnownType(typeof(SessionTypeIonSourceAutoTune))]
    [KnownType(typeof(SessionTypeXTP))]
    [KnownType(typeof(SessionTypeCalibration))]
    [KnownType(typeof(SessionTypeDiagnostic))]
    [KnownType(typeof(SessionTypeIonSourceOptimization))]
    [KnownType(typeof(SessionTypeDefineScanOptimization))]
    [KnownType(typeof(SessionTypeInstBootup))]
    [KnownType(typeof(SessionTypeFAIMSOptimization))]
    [KnownType(typeof(SessionTypeOptimization))]
    [KnownType(typeof(SessionTypeGHManualOptimization))]
    [KnownType(typeof(SessionTypeGHQuickOptimization))]
    [KnownType(typeof(SessionTypeGHFullOptimization))]
    [KnownType(typeof(SessionTypeUrsaPrimePumps))]
    [KnownType(typeof(SessionTypeCVScanAcquisition))]
    [KnownType(typeof(SessionTypeUrsaLoad))]
    [KnownType(typeof(SessionTypeUrsaUnload))]
    [KnownType(typeof(SessionTypeUrsaReadBarcodes))]
    [KnownType(typeof(SessionTypeUrsaStressTest))]
    [KnownType(typeof(SessionTypeGHActivate))]
    [KnownType(typeof(SessionTypeGHInactivate))]
    [KnownType(typeof(SessionTypeGHEject))]
    [KnownType(typeof(SessionTypeGHOptimize))]
    [KnownType(typeof(SessionTypeSelfCheckCalibration))]    
    [KnownType(typeof(SessionTypeQueueRun))]
    [KnownType(typeof(SessionTypeSampleRunWithoutQueue))]            
    [DataContract]
    [Serializable]
    public abstract class QUASANIXSessionType : SessionType
    {
    }

    /// <summary>
    /// Only this class and SessionTypeXTP carry Serializable as well as DataContract; the others
    /// below use DataContract alone.
    /// </summary>
    [DataContract]
    [Serializable]
    public class SessionTypeAPI : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "API";
        }
    }

    [DataContract]
    [Serializable]
    public class SessionTypeXTP : QUASANIXSessionType
    {
        /// <summary>
        /// Maps to 7, while SessionTypeAPI maps to 11; the enum order does not follow the class
        /// order.
        /// </summary>
        public override string ToString()
        {
            return "XTP";
        }
    }

    [DataContract]
    public class SessionTypeAutomation : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "Automation";
        }
    }

    /// <summary>
    /// GetSessionID maps this type to 2.
    /// </summary>
    [DataContract]
    public class SessionTypeCalibration : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "Calibration";
        }
    }

    /// <summary>
    /// GetSessionID has no branch for this type, so it yields 0, the NoSession value.
    /// </summary>
    [DataContract]
    public class SessionTypeSelfCheckCalibration : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "Self-Check Calibration";
        }
    }

    /// <summary>
    /// Diagnostic is ID 1, the lowest non-zero value.
    /// </summary>
    [DataContract]
    public class SessionTypeDiagnostic : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "Diagnostic";
        }
    }

    [DataContract]
    public class SessionTypeIonSourceOptimization : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "Ion Source Optimization";
        }
    }

    /// <summary>
    /// Neither this class nor SessionTypeGHFullOptimization or SessionTypeGHManualOptimization has
    /// a GetSessionID branch, so each gets 0.
    /// </summary>
    [DataContract]
    public class SessionTypeGHQuickOptimization : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "OptiSpray Quick Optimization";
        }
    }

    [DataContract]
    public class SessionTypeGHFullOptimization : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "OptiSpray Full Optimization";
        }
    }

    /// <summary>
    /// Displayed as "Compound Optimization" despite the DefineScan name; its ID is 4.
    /// </summary>
    [DataContract]
    public class SessionTypeDefineScanOptimization : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "Compound Optimization";
        }
    }

    /// <summary>
    /// No GetSessionID branch, so the ID is 0.
    /// </summary>
    [DataContract]
    public class SessionTypeFAIMSOptimization : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "FAIMS Optimization";
        }
    }

    [DataContract]
    public class SessionTypeInstBootup : QUASANIXSessionType
    {
        /// <summary>
        /// Displays "Instrument Boot Up" and maps to ID 5.
        /// </summary>
        public override string ToString()
        {
            return "Instrument Boot Up";
        }
    }

    /// <summary>
    /// Listed as a known type but given no ID branch, so GetSessionID returns 0 for it.
    /// </summary>
    [DataContract]
    public class SessionTypeUrsaStressTest : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "Ursa Stress Test";
        }
    }

    [DataContract]
    public class SessionTypeOptimization : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "Optimization";
        }
    }

    [DataContract]
    public class SessionTypeGHManualOptimization : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "Manual Optimization";
        }
    }
    /// <summary>
    /// This type has no session ID, so GetSessionID returns 0 for it.
    /// </summary>
    [DataContract]
    public class SessionTypeIonSourceAutoTune : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "AutoTune";
        }
    }

    [DataContract]
    public class SessionTypeUrsaPrimePumps : QUASANIXSessionType
    {
        /// <summary>
        /// Prime Pumps, Load Plate, Unload Plate and Read Barcodes map to 10, 13, 14 and 15.
        /// </summary>
        public override string ToString()
        {
            return "Prime Pumps";
        }
    }
    /// <summary>
    /// Maps to the CVScan enum value, 12, whose name differs from the class name.
    /// </summary>
    [DataContract]
    public class SessionTypeCVScanAcquisition : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "CV Scan";
        }
    }
    [DataContract]
    public class SessionTypeUrsaLoad : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "Load Plate";
        }
    }
    [DataContract]
    public class SessionTypeUrsaUnload : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "Unload Plate";
        }
    }
    [DataContract]
    public class SessionTypeUrsaReadBarcodes : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "Read Barcodes";
        }
    }
    [DataContract]
    public class SessionTypeGHActivate : QUASANIXSessionType
    {
        /// <summary>
        /// The four card classes map to 16 through 19 in declaration order: Activate, Inactivate,
        /// Eject, Optimize.
        /// </summary>
        public override string ToString()
        {
            return "Activate Card";
        }
    }
    [DataContract]
    public class SessionTypeGHInactivate : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "Inactivate Card";
        }
    }
    [DataContract]
    public class SessionTypeGHEject : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "Eject Card";
        }
    }
    [DataContract]
    public class SessionTypeGHOptimize : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "Optimize Card";
        }
    }

    /// <summary>
    /// QueueRun and SampleRunWithoutQueue map to the two highest IDs, 20 and 21.
    /// </summary>
    [DataContract]
    public class SessionTypeQueueRun : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "Queue Run";
        }
    }
    [DataContract]
    public class SessionTypeSampleRunWithoutQueue : QUASANIXSessionType
    {
        public override string ToString()
        {
            return "Sample Run Without Queue";
        }
    }
    public class QUASANIXSessionTypes
    {

        /// <summary>
        /// Private, so the numbers leave this class only as plain ints; changing a value changes
        /// the ID every caller receives for that session type.
        /// </summary>
        enum SessionTypeEnum
        {
            /// <summary>
            /// Zero is the fallback for null and for every session class without a branch.
            /// </summary>
            NoSession = 0,
            Diagnostic = 1,
            Calibration = 2,
            IonSourceOptimization = 3,
            DefineScanOptimization = 4,
            InstBootup = 5,
            MethodAcquisition = 6,
            XTP = 7,
            Automation = 8,
            Optimization = 9,
            UrsaPrimePumps = 10,
            API = 11,
            CVScan = 12,
            UrsaLoad = 13,
            UrsaUnload = 14,
            UrsaReadBarcodes = 15,
            GHActivate = 16,
            GHInactivate = 17,
            GHEject = 18,
            GHOptimize = 19,
            QueueRun = 20,
            SampleRunWithoutQueue = 21
        }

        /// <summary>
        /// Each test uses is, which also matches subclasses; the shown session classes all derive
        /// directly from QUASANIXSessionType, so no two tests overlap and their order does not
        /// change any result. Example: a SessionTypeCVScanAcquisition fails every earlier test,
        /// passes the CVScan one and returns 12; a null argument fails every is test and returns 0.
        /// </summary>
        public static int GetSessionID(SessionType st)
        {
            if (st is SessionTypeCalibration)
                return (int)SessionTypeEnum.Calibration;
            else if (st is SessionTypeDiagnostic)
                return (int)SessionTypeEnum.Diagnostic;
            else if (st is SessionTypeIonSourceOptimization)
                return (int)SessionTypeEnum.IonSourceOptimization;
            else if (st is SessionTypeDefineScanOptimization)
                return (int)SessionTypeEnum.DefineScanOptimization;
            else if (st is SessionTypeInstBootup)
                return (int)SessionTypeEnum.InstBootup;
            else if (st is SessionTypeAPI)
                return (int)SessionTypeEnum.API;
            else if (st is SessionTypeXTP)
                return (int)SessionTypeEnum.XTP;
            else if (st is SessionTypeAutomation)
                return (int)SessionTypeEnum.Automation;
            else if (st is SessionTypeOptimization)
                return (int)SessionTypeEnum.Optimization;
            else if (st is SessionTypeUrsaPrimePumps)
                return (int)SessionTypeEnum.UrsaPrimePumps;
            else if (st is SessionTypeCVScanAcquisition)
                return (int)SessionTypeEnum.CVScan;
            else if (st is SessionTypeUrsaLoad)
                return (int)SessionTypeEnum.UrsaLoad;
            else if (st is SessionTypeUrsaUnload)
                return (int)SessionTypeEnum.UrsaUnload;
            else if (st is SessionTypeUrsaReadBarcodes)
                return (int)SessionTypeEnum.UrsaReadBarcodes;
            else if (st is SessionTypeGHActivate)
                return (int)SessionTypeEnum.GHActivate;
            else if (st is SessionTypeGHInactivate)
                return (int)SessionTypeEnum.GHInactivate;
            else if (st is SessionTypeGHEject)
                return (int)SessionTypeEnum.GHEject;
            else if (st is SessionTypeGHOptimize)
                return (int)SessionTypeEnum.GHOptimize;
            else if (st is SessionTypeQueueRun)
                return (int)SessionTypeEnum.QueueRun;
            else if (st is SessionTypeSampleRunWithoutQueue)
                return (int)SessionTypeEnum.SampleRunWithoutQueue;
            else
                return (int)SessionTypeEnum.NoSession;
        }

        /// <summary>
        /// Gives callers the NoSession value, 0, so they can recognise an unmapped result of
        /// GetSessionID without seeing the private enum.
        /// </summary>
        public static int GetNoSessionID()
        {
            return (int)SessionTypeEnum.NoSession;
        }
    }
}
