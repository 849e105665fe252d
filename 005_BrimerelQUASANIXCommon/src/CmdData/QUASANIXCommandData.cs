/*
 * Common base for the command payloads. It derives from the framework CommandData type and adds no
 * members of its own. Its KnownType list tells the DataContract serializer which derived types may
 * appear where a QUASANIXCommandData or CommandData is declared. A subclass missing from that list
 * fails to serialize or deserialize when it is sent through a base-typed member or parameter. The
 * using directives bring in the EvtData, Gateshead, Optimization and Ursa namespaces so types
 * declared there can be named in the list. Adding a new payload type therefore means writing the
 * class and also adding a KnownType line here.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.EvtData;
using Brimerel.QUASANIX.Common.Gateshead;
using Brimerel.QUASANIX.Common.Optimization;
using Brimerel.QUASANIX.Common.Ursa;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common.CmdData
{
    // [Serializable] and [DataContract] apply to this base only. Neither attribute is inherited,
    // so each derived payload declares its own. No member here is marked [DataMember], so the base
    // adds nothing to the serialized form; a payload's contents are its own data members plus
    // whatever CommandData contributes. The KnownType entries may appear in any order. The blank
    // lines between groups only separate related families, such as the CM, control-tree,
    // optimization, Ursa and GH commands.
    [Serializable]
    [DataContract]
    [KnownType(typeof(LicenseCmdData))]
    [KnownType(typeof(AcquisitionSettingsCmdData))]
    [KnownType(typeof(ApiEventCmdData))]
    [KnownType(typeof(DataTypeCmdData))]
    [KnownType(typeof(DotCommandCmdData))]
    [KnownType(typeof(GenerateReportCmdData))]
    [KnownType(typeof(ReportInfoCmdData))]
    [KnownType(typeof(GenerateReportCompletedCmdData))]
    [KnownType(typeof(GenerateSystemParameterGraphCmdData))]
    [KnownType(typeof(OperatingModeCmdData))]
    [KnownType(typeof(PolarityCmdData))]
    [KnownType(typeof(RunSpecialToolsCmdData))]
    [KnownType(typeof(ScanEventCmdData))]
    [KnownType(typeof(StopAcquisitionCmdData))]
    [KnownType(typeof(SystemParameterGraphCmdData))]
    [KnownType(typeof(SystemParamsCmdData))]
    [KnownType(typeof(VIChangeOperatingModeCmdData))]
    [KnownType(typeof(VIPrepareForRunCmdData))]
    [KnownType(typeof(VIStartRunCmdData))]
    [KnownType(typeof(VIStopRunCmdData))]
    [KnownType(typeof(GetCommandItemsCmdData))]
    [KnownType(typeof(GetSourceParamsCmdData))]
    [KnownType(typeof(SetSourceParamsCmdData))]
    [KnownType(typeof(GetCalibrationItemsInfoCmdData))]
    [KnownType(typeof(SysInfoUpdateCmdData))]
    [KnownType(typeof(CalibrationSettingCmdData))]
    [KnownType(typeof(SystemSelfCheckCmdData))]
    [KnownType(typeof(ValidateMethodCmdData))]
    [KnownType(typeof(RunCommandsWithWaitCmdData))]
    [KnownType(typeof(RunCommandWithoutWaitCmdData))]
    [KnownType(typeof(CancelCommandsWithWaitCmdData))]

    [KnownType(typeof(GetCommandParamsCmdData))]
    [KnownType(typeof(VIValidateMethodCmdData))]
    [KnownType(typeof(VIReadBarcodeCmdData))]

    [KnownType(typeof(CMGetConfigurationCmdData))]
    [KnownType(typeof(CMSaveConfigurationCmdData))]
    [KnownType(typeof(CMCompareConfigurationCmdData))]
    [KnownType(typeof(CMGetPropertyDescriptionsCmdData))]
    [KnownType(typeof(CMGetPropertiesCmdData))]
    [KnownType(typeof(CMSetPropertyCmdData))]
    [KnownType(typeof(ReadbackIndexMappingCmdData))]
    [KnownType(typeof(ReadbackSystemInfoCmdData))]
    [KnownType(typeof(PeripheralReadbackSystemInfoCmdData))]
    [KnownType(typeof(DiagConfigCmdData))]
    [KnownType(typeof(SysParamIndexMappingCmdData))]

    [KnownType(typeof(ControlTreeRootCmdData))]
    [KnownType(typeof(ControlTreeChildrenCmdData))]
    [KnownType(typeof(ControlTreeRemoveChildrenCmdData))]
    [KnownType(typeof(ControlTreeContextMenuCmdData))]
    [KnownType(typeof(ControlTreeSetCmdData))]

    [KnownType(typeof(OptimizationStartCmdData))]
    [KnownType(typeof(OptimizationAbortCmdData))]
    [KnownType(typeof(OptimizationSyringeChangedCmdData))]
    [KnownType(typeof(OptimizationSaveToDBCmdData))]
    [KnownType(typeof(OptimizationGetCompoundInfoCmdData))]
    
    [KnownType(typeof(UrsaRunCommandWithoutWaitCmdData))]
    [KnownType(typeof(UrsaRunCommandWithWaitCmdData))]
    [KnownType(typeof(UrsaCancelCommandsWithWaitCmdData))]
    [KnownType(typeof(UrsaSettingsForMethodRecordCmdData))]
    [KnownType(typeof(UrsaLoadPlateCmdData))]
    [KnownType(typeof(UrsaReadBarcodesCmdData))]
    [KnownType(typeof(UrsaUnloadPlateCmdData))]
    [KnownType(typeof(UrsaPrimePumpsCmdData))]

    [KnownType(typeof(SpectrumTransientsCmdData))]

    [KnownType(typeof(GHActivateCardCmdData))]
    [KnownType(typeof(GHInactivateCardCmdData))]
    [KnownType(typeof(GHEjectCardCmdData))]
    [KnownType(typeof(GHOptimizeXYZCardCmdData))]
    [KnownType(typeof(GHManualOptimizeXYZCardCmdData))]
    [KnownType(typeof(GHQuickOptimizeCmdData))]
    [KnownType(typeof(GHRestoreOptimizedPositionCardCmdData))]
    [KnownType(typeof(GHSetCameraLEDCmdData))]
    [KnownType(typeof(GHSetTemperatureCmdData))]
    [KnownType(typeof(GHEjectCardCancelCmdData))]
    
    [KnownType(typeof(DBErrorCmdData))]

    [KnownType(typeof(SequenceQueueCmdData))]
    
    [KnownType(typeof(NotifySelfCheckUpdateCmdData))]
    [KnownType(typeof(SelfCheckUserInputCmdData))]
    [KnownType(typeof(SelfCheckCompletedCmdData))]

    [KnownType(typeof(SoftContactClosureCmdData))]
    [KnownType(typeof(BeginQueueCmdData))]
    [KnownType(typeof(EndQueueCmdData))]
    [KnownType(typeof(InstrumentConfigCmdData))]
    [KnownType(typeof(CalculatePredictionsCmdData))]
    [KnownType(typeof(ConfigPropertiesCmdData))]
    [KnownType(typeof(GetCalibrationItemStatusCmdData))]
    public class QUASANIXCommandData : CommandData
    {
    } // QUASANIXCommandData

} // Brimerel.QUASANIX.Common.CmdData
