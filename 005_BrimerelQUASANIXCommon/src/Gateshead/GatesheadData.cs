/*
 * Data contracts for Gateshead card commands, their completion events, and card and relay
 * snapshots, serialized through their DataContract members. GatesheadActionCompletedData records
 * an action's outcome from three sources: enum codes, LC controller error text and a free custom
 * message. It reduces them to one integer code and one message, and each of the two uses its own
 * precedence. GHActionCompletedEvtData carries that record inside an event, and
 * GHActivateCardCompletedEvtData adds nothing to it. GatesheadCardUsageInfo and
 * GatesheadLCRelaySignals offer field-by-field comparison, and the usage info also offers a full
 * copy.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.CmdData;
using Brimerel.QUASANIX.Common.EvtData;
using Brimerel.QUASANIX.Common.Utils;


namespace Brimerel.QUASANIX.Common.Gateshead
{
  /// <summary>
  /// 1) Data classes used by Gateshead controller commands sent from InstrumentSever.
  /// 2) Data classes used by Gateshead serial data integretor
  /// Any breaking change to these data classes requires update the version string returned from command IGatesheadCtrlCmds.GetVersion. See also IGatesheadCtrlCmds.GatesheadLCControllerVersionString
  /// </summary>

  //=========================================================================================
  //=========================================================================================

  [Serializable]
  [DataContract]
  public class GHActivateCardCmdData : QUASANIXCommandData
  {
    /// <summary>
    /// The true default holds for instances made with new; DataContractSerializer does not run
    /// property initializers, so a received message without this member deserializes as false.
    /// </summary>
    [DataMember]
    public bool Switch8Kv { get; set; } = true;

    [DataMember]
    public GatesheadCardLocation Location { get; set; }
  }

  //=========================================================================================
  //=========================================================================================

  [Serializable]
  [DataContract]
  public class GatesheadActionCompletedData
  {
    [DataMember]
    public bool IsSuccess { get; set; } = false;

    [DataMember]
    public GatesheadErrorCodes ErrorCode { get; set; } = GatesheadErrorCodes.NO_ERROR;

    [DataMember]
    public GatesheadSystemErrorCodes SystemErrorCode { get; set; } = GatesheadSystemErrorCodes.NO_ERROR;

    /// <summary>
    /// LCErrorID and LCError are only shown by GetErrorMessage when ErrorCode is LCError and
    /// neither a custom message nor a system code is set.
    /// </summary>
    [DataMember]
    public string LCErrorID { get; set; } = string.Empty;

    [DataMember]
    public string LCError { get; set; } = string.Empty;

    [DataMember]
    public string CustomErrorMessage { get; set; } = string.Empty;

    /// <summary>
    /// Keeps the two codes consistent: any system code other than NO_ERROR also sets ErrorCode to
    /// SystemError, while NO_ERROR clears both; IsSuccess is left untouched.
    /// </summary>
    public void SetSystemErrorCode(GatesheadSystemErrorCodes errorCode)
    {
      ErrorCode = errorCode == GatesheadSystemErrorCodes.NO_ERROR ? GatesheadErrorCodes.NO_ERROR : GatesheadErrorCodes.SystemError;
      SystemErrorCode = errorCode;
    }

    /// <summary>
    /// Picks the first set code in the order system code, ErrorCode, custom message, and casts it
    /// to int, so values from two different enums share one integer result. For example, no system
    /// code and ErrorCode LCError returns (int)LCError, while only a custom message returns
    /// (int)SystemError. IsSuccess is not consulted.
    /// </summary>
    public int GetErrorCode()
    {
      if(SystemErrorCode != GatesheadSystemErrorCodes.NO_ERROR)
      {
        return (int)SystemErrorCode;
      }
      else if(ErrorCode != GatesheadErrorCodes.NO_ERROR)
      {
        return (int)ErrorCode;
      }
      else if(!string.IsNullOrWhiteSpace(CustomErrorMessage))
      {
        // customer specific non-enum error
        return (int)GatesheadErrorCodes.SystemError;
      }

      return (int)GatesheadErrorCodes.NO_ERROR;
    }

    /// <summary>
    /// Uses a different precedence from GetErrorCode: success yields an empty string, then a
    /// non-blank custom message wins over both codes, then the system code's enum description, then
    /// the LC error text, then ErrorCode's description. For example, ErrorCode LCError with
    /// LCErrorID "17" and LCError "Pressure high" gives "LC Error ID = 17" and "Pressure high" on
    /// two lines joined by CRLF.
    /// </summary>
    public string GetErrorMessage()
    {
      if(IsSuccess)
      {
        return string.Empty;
      }
      else if(!string.IsNullOrWhiteSpace(CustomErrorMessage))
      {
        // customer specific non-enum error
        return CustomErrorMessage;
      }
      else if (SystemErrorCode != GatesheadSystemErrorCodes.NO_ERROR)
      {
        // System error happened before LC Error Callback is called
        return EnumConverterUtil.GetEnumDescription(SystemErrorCode);
      }
      else if (ErrorCode == GatesheadErrorCodes.LCError)
      {
        // LC Error Callback is called with error data returned from LC controller
        return $"LC Error ID = {LCErrorID}\r\n{LCError}";
      }
      else if (ErrorCode != GatesheadErrorCodes.NO_ERROR)
      {
        return EnumConverterUtil.GetEnumDescription(ErrorCode);
      }

      // Reached when IsSuccess is false but no code or custom message is set.
      return string.Empty;
    }
  }

  //=========================================================================================
  //=========================================================================================

  [Serializable]
  [DataContract]
  public class GatesheadCardUsageInfo
  {
    [DataMember]
    public GatesheadCardLocation Location { get; set; }
    [DataMember]
    public int NoOfInjectionsPerformed { get; set; }
    [DataMember]
    public double TotalTimeUsedInMins { get; set; }
    [DataMember]
    public double MaxPressureObservedInBar { get; set; }
    [DataMember]
    public double MaxTemperatureObservedInC { get; set; }
    [DataMember]
    public double MaxFlowRateObservedInMicroLPM { get; set; }
    [DataMember]
    public DateTime? MaxPressureObservedTime { get; set; }
    [DataMember]
    public DateTime? MaxTemperatureObservedTime { get; set; }
    [DataMember]
    public DateTime? MaxFlowRateObservedTime { get; set; }
    [DataMember]
    public DateTime? FirstInsertedTime { get; set; }
    [DataMember]
    public DateTime? LastEjectedTime { get; set; }
    [DataMember]
    public DateTime? LastInsertedTime { get; set; }

    /// <summary>
    /// Compares every property with ==, so the doubles must match exactly and two null timestamps
    /// count as equal; a null card throws NullReferenceException.
    /// </summary>
    public bool IsEqual(GatesheadCardUsageInfo card)
    {
      return Location == card.Location &&
        NoOfInjectionsPerformed == card.NoOfInjectionsPerformed &&
        TotalTimeUsedInMins == card.TotalTimeUsedInMins &&
        MaxPressureObservedInBar == card.MaxPressureObservedInBar &&
        MaxTemperatureObservedInC == card.MaxTemperatureObservedInC &&
        MaxFlowRateObservedInMicroLPM == card.MaxFlowRateObservedInMicroLPM &&
        MaxPressureObservedTime == card.MaxPressureObservedTime &&
        MaxTemperatureObservedTime == card.MaxTemperatureObservedTime &&
        MaxFlowRateObservedTime == card.MaxFlowRateObservedTime &&
        FirstInsertedTime == card.FirstInsertedTime &&
        LastEjectedTime == card.LastEjectedTime &&
        LastInsertedTime == card.LastInsertedTime;
    }

    /// <summary>
    /// Copies every property one to one, so IsEqual against the original returns true unless one of
    /// the doubles is NaN.
    /// </summary>
    public GatesheadCardUsageInfo Clone()
    {
      return new GatesheadCardUsageInfo()
      {
        Location = Location,
        NoOfInjectionsPerformed = NoOfInjectionsPerformed,
        TotalTimeUsedInMins = TotalTimeUsedInMins,
        MaxPressureObservedInBar = MaxPressureObservedInBar,
        MaxTemperatureObservedInC = MaxTemperatureObservedInC,
        MaxFlowRateObservedInMicroLPM = MaxFlowRateObservedInMicroLPM,
        MaxPressureObservedTime = MaxPressureObservedTime,
        MaxTemperatureObservedTime = MaxTemperatureObservedTime,
        MaxFlowRateObservedTime = MaxFlowRateObservedTime,
        FirstInsertedTime = FirstInsertedTime,
        LastEjectedTime = LastEjectedTime,
        LastInsertedTime = LastInsertedTime
      };
    }
  }

  //=========================================================================================
  //=========================================================================================

  [Serializable]
  [DataContract]
  public class GatesheadLCRelaySignals
  {
    /// <summary>
    /// Control Signal 
    /// </summary>
    [DataMember]
    public Boolean ControlSignal { get; set; }

    /// <summary>
    /// Left Card Signal 
    /// </summary>
    [DataMember]
    public Boolean LeftCardSignal { get; set; }

    /// <summary>
    /// Right Card Signal 
    /// </summary>
    [DataMember]
    public Boolean RightCardSignal { get; set; }

    public GatesheadLCRelaySignals()
    {
    }

    public GatesheadLCRelaySignals(Boolean controlSignal, Boolean leftCardSignal, Boolean rightCardSignal)
    {
      ControlSignal = controlSignal;
      LeftCardSignal = leftCardSignal;
      RightCardSignal = rightCardSignal;
    }

    /// <summary>
    /// Equal only when all three flags match; a null source throws NullReferenceException.
    /// </summary>
    public bool IsEqual(GatesheadLCRelaySignals source)
    {
      return ControlSignal == source.ControlSignal &&
        LeftCardSignal == source.LeftCardSignal &&
        RightCardSignal == source.RightCardSignal;
    }
  }

  //=========================================================================================
  //=========================================================================================
  /// <summary>
  /// Generic event data class to be used to notify Gateshead action completed.
  /// </summary>
  [Serializable]
  [DataContract]
  public class GHActionCompletedEvtData : QUASANIXEventData
  {
    /// <summary>
    /// Has no default value, so Data is null until the sender assigns it, and readers must check it
    /// before calling GetErrorMessage or GetErrorCode.
    /// </summary>
    [DataMember]
    public GatesheadActionCompletedData Data { get; set; }
  }

  //=========================================================================================
  //=========================================================================================

  /// <summary>
  /// Data class for event of GH Card activating completed.
  /// </summary>
  [Serializable]
  [DataContract]
  public class GHActivateCardCompletedEvtData : GHActionCompletedEvtData
  {
  }

}
