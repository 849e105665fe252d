using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Event Data class to notify list of parameter values.
    /// </summary>
    [Serializable]
    [DataContract]
    public class InstParamListEventData : DataStoreEventData
    {
        public InstParamListEventData() : base()
        {
            ParamList = new List<InstParam>();
        }
        [DataMember]
        public List<InstParam> ParamList { get; set; }

        /// <summary>
        /// Always false so every list notification counts as a change, even if identical to the
        /// last one.
        /// </summary>
        public override bool IsDataEqual(EventData data)
        {
            return false;
        }
    }

    /// <summary>
    /// Event Data class to notify parameter value.
    /// </summary>
    [Serializable]
    [DataContract]
    public class InstParamEventData : QUASANIXEventData
    {
        [DataMember]
        public InstParam Param { get; set; }

        /// <summary>
        /// Always false, so repeated identical values are never treated as unchanged.
        /// </summary>
        public override bool IsDataEqual(EventData data)
        {
            return false;
        }

    }

    /// <summary>
    /// Definition for instrument Independent Parameter.
    /// </summary>
    [Serializable]
    [DataContract]
    public class InstParam
    {
        /// <summary>
        /// Name of the instrument independent parameter.
        /// </summary>
        [DataMember]
        public string ParamId
        {
            get { return _paramId; }
            set { _paramId = value; }
        }

        /// <summary>
        /// Collection of device parameter values mapped to this instrument independent parameter.
        /// </summary>
        [DataMember]
        public List<ParamValue> ValueSet
        {
            get { return _paramValueList; }
            set { _paramValueList = value; }
        }

        private string _paramId;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public InstParam() : this("", new List<ParamValue>())
        {
        }

        /// <summary>
        /// Constructor to assign name of the parameter.
        /// </summary>
        public InstParam(string paramId) : this(paramId, new List<ParamValue>())
        {
        }

        private List<ParamValue> _paramValueList = new List<ParamValue>();

        /// <summary>
        /// Constructor to assign
        /// </summary>
        public InstParam(string paramId, List<ParamValue> pValueList)
        {
            _paramId = paramId;
            _paramValueList = pValueList;
        }


        /// <summary>
        /// Find a parameter value
        /// </summary>
        /// <param name="name">device parameter id</param>
        /// <param name="value">value of the parameter</param>
        public bool FindParamValue(string name, out double value)
        {
            // Compares names case-sensitively; a ParamValue with a null Name throws here.
            foreach (ParamValue p in this.ValueSet)
            {
                if (p.Name.Equals(name))
                {
                    value = p.Value;
                    return true;
                }
            }
            // -1 is returned alongside false; callers must check the result, since -1 can also be
            // a real value.
            value = -1;
            return false;
        }

        /// <summary>
        /// Overwrites the value of the last entry with a matching name, keeping that entry's
        /// instance; otherwise appends the given object itself, so later changes to it show in the
        /// list.
        /// </summary>
        public void UpdateParamValue(ParamValue value)
        {
            ParamValue paramVal = null;
            foreach (ParamValue p in this.ValueSet)
            {
                if (p.Name.Equals(value.Name))
                {
                    paramVal = p;
                }
            }
            if (paramVal != null)
            {
                paramVal.Value = value.Value;
            }
            else
            {
                this.ValueSet.Add(value);
            }
        }
    }

    /// <summary>
    /// Definition for instrument Device Parameter.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ParamValue
    {
        /// <summary>
        /// Name of the device parameter.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Value of the device parameter.
        /// </summary>
        [DataMember]
        public double Value
        {
            get { return _value; }
            set { _value = value; }
        }

        private string _name;
        private double _value;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ParamValue()
            : this("", 0)
        {

        }

        /// <summary>
        /// Constructor to assign name and value.
        /// </summary>
        public ParamValue(string name, double value)
        {
            _name = name;
            _value = value;
        }
    }
}
