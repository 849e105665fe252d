using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Common;
using Brimerel.QUASANIX.Common.Log;
using Brimerel.QUASANIX.Common.SystemData;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.EvtData
{
  /// <summary>
  /// This class holds the evaluation result data
  /// </summary>
  [Serializable]
  [DataContract]
  public class EvaluationResultValue
  {
    /// <summary>
    /// Name of the evaluated result
    /// </summary>
    [DataMember]
    public String Name { get; set; }

    /// <summary>
    /// Evaluated result value
    /// </summary>
    [DataMember]
    public Object Value { get; set; }

    /// <summary>
    /// Unit of measure for measure for measured/modelled value
    /// </summary>
    [DataMember]
    public String Unit { get; set; }

    /// <summary>
    /// Result range of the evaluated result
    /// </summary>
    [DataMember]
    public RangeDefinition ResultRange { get; set; }

    #region Constructor(s)

    /// <summary>
    /// Default constructor
    /// </summary>
    public EvaluationResultValue()
    {
      // Unit starts empty rather than null so the display methods can test it with IsNullOrEmpty
      // and never append a stray unit.
      this.Value = null;
      this.Unit = string.Empty;
      this.ResultRange = null;
    }

    #endregion

    /// <summary>
    /// Method calls during xml data parsing from Event Adapter Service
    /// </summary>
    public T GetValue<T>()
    {
      // A null Value yields default(T). Any other value goes through Convert.ChangeType, which
      // throws if Value cannot be converted to T.
      return this.Value != null ? (T)Convert.ChangeType(this.Value, typeof(T)) : default(T); 
    }

    /// <summary>
    /// Method calls during xml data parsing from Event Adapter Service
    /// </summary>
    public String GetDisplayValueWithUnit(String ValueType)
    {
      // Builds display text from ValueType: null or unknown types fall back to Convert.ToString,
      // and "double"/"float" get numeric formatting.
      String strDisplayVal = string.Empty;
      double dValue;

      if (Value == null)
      {
        // A missing value shows as a dash, the same text NilDefinition.ToString returns.
        strDisplayVal = "—";
      }
      else if (ValueType == null)
      {
        strDisplayVal = Convert.ToString(Value);
      }
      else
      {
        // The lower-casing lets "Double", "FLOAT" and similar spellings select the numeric branch.
        switch (ValueType.ToLower())
        {
          case "double":
          case "float":
            dValue = Convert.ToDouble(Value);
            // Magnitudes at or above 3.01e+38 are just past the float maximum and are shown as
            // infinity rather than as digits.
            if (dValue >= 3.01e+38)
            {
              strDisplayVal = "infinity";
            }
            else if (dValue <= -3.01e+38)
            {
              strDisplayVal = "- infinity";
            }
            else if( dValue > -0.001 && dValue < 0.001)
            {
              // The third format section prints exact zero as "0". Other small values use
              // one-digit exponent notation, e.g. 0.0005 gives "5e-4".
              strDisplayVal = string.Format("{0:0.#e-0;;0}", dValue);
              if( ! string.IsNullOrEmpty(Unit))
              {
                strDisplayVal += " " + Unit;
              }
            }
            else
            {
              // Up to three decimals with trailing zeros dropped, e.g. 12.34567 gives "12.346" and
              // 2.5 gives "2.5".
              strDisplayVal = string.Format("{0:0.###}", dValue);

              if (!string.IsNullOrEmpty(Unit))
              {
                strDisplayVal += " " + Unit;
              }
            }

            break;
          case "bool":
          case "boolean":
          case "string":
          default:
            strDisplayVal = Convert.ToString(Value);
            break;
        }
      }

      return strDisplayVal;
    }

    /// <summary>
    /// Method calls during xml data parsing from Event Adapter Service
    /// </summary>
    public List<String> GetRangeTypes()
    {
      // Returns every RangeType name in enum order. These are the names the NumericRangeDefinition
      // keys are built from.
      return Enum.GetValues(typeof(RangeType)).Cast<RangeType>().Select(v => v.ToString()).ToList();
    }
  }

  /// <summary>
  /// RangeDefinition defines the specification range by defining possible types and its values
  /// </summary>
  [Serializable]
  [KnownType(typeof(NumericRangeDefinition))]
  [KnownType(typeof(NilDefinition))]
  [DataContract]
  public abstract class RangeDefinition
  {
    /// <summary>
    /// Method calls during xml data parsing from Event Adapter Service
    /// </summary>
    public abstract override string ToString();
  }

  /// <summary>
  /// NilDefinition to be set if an evaluation is executed but no evaluation result can be determined
  /// </summary>
  [Serializable]
  [DataContract]
  public class NilDefinition : RangeDefinition
  {
    /// <summary>
    /// Method calls during xml data parsing from Event Adapter Service
    /// </summary>
    public override String ToString()
    {
      return "—";
    }
  }

  /// <summary>
  /// Range definitions to define the evaluation results.
  /// </summary>
  [Serializable]
  [DataContract]
  public class NumericRangeDefinition : RangeDefinition
  {
    /// <summary>
    /// Map of range type and range value for evaluation result
    /// </summary>
    [DataMember]
    public Dictionary<string, double> Range { get; set; }

    /// <summary>
    /// Default constructor
    /// </summary>
    public NumericRangeDefinition()
    {
      // Starts empty, so ToString on a new instance returns an empty string.
      this.Range = new Dictionary<string, double>();
    }

    /// <summary> 
    /// Method calls during xml data parsing from Event Adapter Service
    /// </summary>
    public override String ToString()
    {
      // Output order is always EQ, then NE, then the bounds, joined by ", ", e.g. "value != 0, 1 <
      // value ≤ 5".
      StringBuilder strRangeResult = new StringBuilder();
      String strRT;
      String strRV;

      #region EQ case
      if (this.Range.ContainsKey(RangeType.EQ.ToString().ToUpper()))
      {
        strRT = RangeType.EQ.ToString();
        strRV = GetFormatedValue(Range[strRT]); 

        strRangeResult.Append("value == " + strRV);
      }

      #endregion
      #region NE case

      if (this.Range.ContainsKey(RangeType.NE.ToString().ToUpper()))
      {
        if (strRangeResult.Length > 0)
        {
          strRangeResult.Append(", ");
        }

        strRT = RangeType.NE.ToString().ToUpper();
        strRV = GetFormatedValue(Range[strRT]);

        strRangeResult.Append("value != " + strRV);
      }


      #endregion
      #region LT, LTE, GT, GTE case

      strRT = RangeType.GT.ToString().ToUpper();
      // Any of the four bound keys makes one combined clause with the lower bound placed before
      // "value" and the upper bound after it.
      if (this.Range.ContainsKey(RangeType.LT.ToString().ToUpper()) ||
        this.Range.ContainsKey(RangeType.LTE.ToString().ToUpper()) ||
        this.Range.ContainsKey(RangeType.GT.ToString().ToUpper()) ||
        this.Range.ContainsKey(RangeType.GTE.ToString().ToUpper()))
      {
        if (strRangeResult.Length > 0)
        {
          strRangeResult.Append(", ");
        }

        // To print the value in first
        if (this.Range.ContainsKey(RangeType.GT.ToString().ToUpper()))
        {
          strRT = RangeType.GT.ToString().ToUpper();
          strRV = GetFormatedValue(Range[strRT]);

          strRangeResult.Append(strRV + " < ");
        }
        else if (this.Range.ContainsKey(RangeType.GTE.ToString().ToUpper()))
        {
          strRT = RangeType.GTE.ToString().ToUpper();
          strRV = GetFormatedValue(Range[strRT]);

          strRangeResult.Append(strRV + " ≤ ");
        }

        strRangeResult.Append("value");
        
        if (this.Range.ContainsKey(RangeType.LT.ToString().ToUpper()))
        {
          strRT = RangeType.LT.ToString().ToUpper();
          strRV = GetFormatedValue(Range[strRT]);

          strRangeResult.Append(" < " + strRV);
        }

        if (this.Range.ContainsKey(RangeType.LTE.ToString().ToUpper()))
        {
          strRT = RangeType.LTE.ToString().ToUpper();
          strRV = GetFormatedValue(Range[strRT]);

          strRangeResult.Append(" ≤ " + strRV);
        }
      }
      
      #endregion

      return strRangeResult.ToString();
    }

    /// <summary>
    /// Same thresholds as GetDisplayValueWithUnit, but zero is excluded from exponent notation so
    /// it prints as "0".
    /// </summary>
    private String GetFormatedValue(double value)
    {
      String strValue = String.Empty;
      if (value >= 3.01e+38)
      {
        strValue = "infinity";
      }
      else if (value <= -3.01e+38)
      {
        strValue = "- infinity";
      }
      else if (value > -0.001 && value < 0.001 && value != 0)
      {
        // With "#" as the leading digit, e.g. 0.00012 gives "1.2e-4".
        strValue = string.Format("{0:#.#e-0}", value);
      }
      else
      {
        strValue = string.Format("{0:0.###}", value);
      }

      return strValue;
    }
  }

  /// <summary>
  /// This class is used to handle diagnostic error.
  /// It is defined DTOs to be used in parser/application service/client side.
  /// </summary>
  [Serializable]
  [DataContract]
  public class GeneralErrorEventData : EventData
  {
    /// <summary>
    /// The Error Id
    /// </summary>
    [DataMember]
    public Int32? ErrorCode { get; set; }

    /// <summary>
    /// The Error Name
    /// </summary>
    [DataMember]
    public String ErrorName { get; set; }

    /// <summary>
    /// Severity form MSPaceErrors
    /// </summary>
    [DataMember]
    public Severity Severity { get; set; } = Severity.Error;

    /// <summary>
    /// Message form MSPaceErrors
    /// </summary>
    [DataMember]
    public String Message { get; set; }

    /// <summary>
    /// Parameter form MSPaceErrors
    /// </summary>
    [DataMember]
    public List<String> Params { get; set; } = new List<String>();

    /// <summary>
    /// Recovery state (true = recovered, false = not recovered) form MSPaceErrors
    /// </summary>
    [DataMember]
    public Boolean IsRecovered { get; set; }

    /// <summary>
    /// Error Data Source
    /// </summary>
    [DataMember]
    public ErrorConsoleMsgSource ErrorDataSource { get; set; }
  }
}
