namespace Brimerel.QUASANIX.Common.DataParams
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Brimerel.QUASANIX.Common.ResourceAccess;

    /// <summary>
    /// The root node of the DataParameter Definition file
    /// </summary>
    [XmlRoot(ElementName = "DataDefinition")]
    public class DataDefinition
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataDefinition"/> class.
        /// </summary>
        public DataDefinition()
        {
            // Need to initialize the list otherwise it will be null when no items are defined 
            // when deserializing and the lists need to have items added to them (settings-parameter.xml for example has no contraints).
            this.ParameterList = new List<DataParameterType>();
            this.Synonyms = new List<string>();
        }

        /// <summary>
        /// Gets or sets the list of all the allowable data parameter options
        /// </summary>
        [XmlArray(ElementName = "ParameterList")]
        [XmlArrayItem(ElementName = "Parameter")]
        public List<DataParameterType> ParameterList { get; set; }

        /// <summary>
        /// Gets or sets the list of synonyms used for dependancies
        /// </summary>
        [XmlArray(ElementName = "ParameterSynonyms")]
        [XmlArrayItem(ElementName = "Synonyms")]
        public List<string> Synonyms { get; set; }

        /// <summary>
        /// Creates a Dictionary from the List of DataParameters
        /// </summary>
        /// <returns>The DataParameter Dictionary</returns>
        public Dictionary<string, DataParameterType> GetDataParameterTypes()
        {
            // Keys are parameter names. A duplicate name does not throw: the later entry in
            // ParameterList overwrites the earlier one. A null Name would throw when used as a
            // key.
            var parameters = new Dictionary<string, DataParameterType>();
            // Entries are the same objects as in ParameterList, not copies, so changes made
            // through the dictionary show in the list.
            this.ParameterList.ForEach(o => parameters[o.Name] = o);
            return parameters;
        }

        /// <summary>
        /// Updates the display names associated with synonyms after the compliemtary data has been loaded
        /// </summary>
        internal void UpdateSynonyms()
        {
            this.Synonyms.ForEach(o =>
            {
                // Each synonym entry is one comma-separated group of parameter names, for example
                // "Alpha, Beta" gives the names "Alpha" and "Beta" after trimming. Empty pieces
                // are kept as empty names.
                string[] synos = o.Split(',');
                List<string> nameList = new List<string>();
                foreach (var name in synos)
                {
                    nameList.Add(name.Trim());
                }
                // Every parameter is tested against every group, so a parameter named in two
                // groups ends up with the synonyms of whichever group is applied last.
                this.ParameterList.ForEach(p => p.UpdateSynonyms(nameList));
            });
        }

        /// <summary>
        /// Updates the UI data after the compliemtary data has been loaded
        /// </summary>
        internal void UpdateValueList()
        {
            this.ParameterList.ForEach(o => o.UpdateValueList());
        }

        /// <summary>
        /// Updates the UI data after the compliemtary data has been loaded
        /// </summary>
        internal void UpdateDataDefinition(string modelName, string familyName)
        {
            // With no model name there is nothing to override, so the base values and the
            // family-independent texts stay as loaded.
            if (string.IsNullOrWhiteSpace(modelName))
            {
                return;
            }

            // The family name is passed through unchecked; a null family still builds keys such as
            // "Name_" that are looked up like any other.
            this.ParameterList.ForEach(o => o.UpdateDataDefinition(modelName, familyName));      
        }
    }

    /// <summary>
    /// Models the data parameter type.
    /// </summary>
    public class DataParameterType : IDataParameterType, IDataParameterTypeEditor
    {
        /// <summary>
        /// The resource file holding the parameter texts.
        /// </summary>
        private const ResourceFileNames ParameterResourceFile = default(ResourceFileNames);

        /// <summary>
        /// The model value list (readonly integer list for IDataParameterType.ModelValue)
        /// </summary>
        [XmlIgnore]
        private List<int> _modelValueList = new List<int>();

        /// <summary>
        /// The display name resource read flag
        /// </summary>
        private bool _displayNameResourceRead = false;

        /// <summary>
        /// The display name
        /// </summary>
        private string _displayName = string.Empty;

        /// <summary>
        /// The tool tip resource read flag
        /// </summary>
        private bool _toolTipResourceRead = false;

        /// <summary>
        /// The tool tip
        /// </summary>
        private string _toolTip = string.Empty;

        /// <summary>
        /// The Extended tool tip
        /// </summary>
        private string _extendedtoolTip = string.Empty;

        /// <summary>
        /// The Extended tool tip resource read flag
        /// </summary>
        private bool _extendedtoolTipResourceRead = false;

        /// <summary>
        /// The synonyms
        /// </summary>
        private List<string> _synonyms = _staticSynonyms;


        /// <summary>
        /// Initializes a new instance of the <see cref="DataParameterType"/> class.
        /// </summary>
        public DataParameterType()
        {
            this.ValueList = new ValueList();
            ModelParameters = new List<ModelDataParameterType>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataParameterType"/> class.
        /// </summary>
        /// <param name="dpt">The data parameter type to copy.</param>
        public DataParameterType(IDataParameterType dpt)
        {
            this.Name = dpt.Name;
            this.DisplayFormat = dpt.DisplayFormat;
            this.DefaultValue = dpt.DefaultValue;
            this.MinimumValue = dpt.MinimumValue;
            this.MaximumValue = dpt.MaximumValue;
            this.StepSize = dpt.StepSize;
            this.ValueList = new ValueList(dpt.ValueList);
            if (dpt.Synonyms.Count > 0)
            {
                this._synonyms = new List<string>();
                this._synonyms.AddRange(dpt.Synonyms);
            }
            else
            {
                // Sharing the static empty list is only safe while nothing adds to _synonyms in
                // place; UpdateSynonyms always replaces it with a new list instead.
                this._synonyms = _staticSynonyms;
            }
        }

        #region IDataParameterType Members

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the display format.
        /// </summary>
        /// <value>
        /// The display format.
        /// </value>
        [XmlElement("Format")]
        public string DisplayFormat { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        [XmlElement("Default")]
        public string DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        /// <value>
        /// The minimum value.
        /// </value>
        [XmlElement("Min")]
        public string MinimumValue { get; set; }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>
        /// The maximum value.
        /// </value>
        [XmlElement("Max")]
        public string MaximumValue { get; set; }

        /// <summary>
        /// Gets or sets the step size.
        /// </summary>
        /// <value>
        /// The step size.
        /// </value>
        [XmlElement("StepSize")]
        public string StepSize { get; set; }

        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        /// <value>
        /// The tag.
        /// </value>
        [XmlElement("Tag")]
        public string Tag { get; set; }

        /// <summary>
        /// Gets or sets the TInitialValue.
        /// </summary>
        /// <value>
        /// The value list.
        /// </value>
        [XmlElement]
        public ValueList ValueList { get; set; }

        /// <summary>
        /// Gets or sets the delimiter.
        /// </summary>
        /// <value>
        /// The delimiter.
        /// </value>
        [XmlElement]
        public string Separator { get; set; }

        /// <summary>
        /// Gets the TInitialValue list.
        /// </summary>
        /// <value>
        /// The value list.
        /// </value>
        [XmlIgnore]
        IReadOnlyList<ValueListValue> IDataParameterType.ValueList
        {
            // The interface exposes the live backing list, so callers see later changes to
            // ValueList.Values.
            get { return this.ValueList.Values; }
        }

        /// <summary>
        /// Gets the TInitialValue list.
        /// </summary>
        /// <value>
        /// The value list.
        /// </value>
        [XmlIgnore]
        IReadOnlyList<ValueListValue> IDataParameterTypeEditor.ValueList
        {
            set
            {
                // A null value leaves an empty list rather than a null ValueList, so readers of
                // ValueList.Values do not need a null check.
                this.ValueList = new ValueList();
                lock (this._modelValueList) { this._modelValueList.Clear(); }
                if(value != null)
                {
                    this.ValueList = new ValueList();
                    this.ValueList.Values.AddRange(value);
                }
            }
        }

        /// <summary>
        /// Gets the model value list.
        /// </summary>
        /// <value>
        /// The model value list.
        /// </value>
        [XmlIgnore]
        IReadOnlyList<int> IDataParameterType.ModelValueList
        {
            get
            {
                // Double null test and lock on a standad list to avoid using Concurent.
                if (this._modelValueList.Count == 0)
                {
                    lock (this._modelValueList)
                    {
                        // The second count test stops a second thread that waited on the lock from
                        // adding the values a second time. The first test runs without the lock,
                        // so a reader can see a list that is only part filled.
                        if (this._modelValueList.Count == 0)
                        {
                            // An empty value list leaves the cache empty, so the fill is tried
                            // again on every read.
                            this.ValueList.Values.ForEach(o => this._modelValueList.Add(o.Value));
                        }
                    }
                }

                IReadOnlyList<int> returnValue = this._modelValueList;
                return returnValue;
            }
        }

        /// <summary>
        /// Gets or sets the model parameter list.
        /// </summary>
        /// <value>
        /// The model parameter list.
        /// </value>
        [XmlArray(ElementName = "ModelList")]
        [XmlArrayItem(ElementName = "Model")]
        public List<ModelDataParameterType> ModelParameters { get; set; }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        [XmlIgnore]
        public string DisplayName
        {
            get
            {
                if (this._displayNameResourceRead == false)
                {
                    // The parameter name is the resource key and also the fallback, so a parameter
                    // with no translation shows its raw name.
                    this._displayName = ResourceReader.GetString(ParameterResourceFile, this.Name, this.Name);
                    this._displayNameResourceRead = true;
                }

                return this._displayName;
            }

            set
            {
                this._displayName = value;
                // Setting a value marks it as read, so a later get returns the value set here and
                // does not overwrite it from resources.
                this._displayNameResourceRead = true;
            }
        }

        /// <summary>
        /// Gets the tool tip.
        /// </summary>
        /// <value>
        /// The tool tip.
        /// </value>
        [XmlIgnore]
        public string Tooltip
        {
            get
            {
                if (this._toolTipResourceRead == false)
                {
                    this._toolTip = ResourceReader.GetString(ParameterResourceFile, this.Name + "_Tooltip", string.Empty);
                    // A missing or blank tooltip becomes null rather than an empty string, so
                    // callers can test for null to show no tooltip.
                    this._toolTip = string.IsNullOrWhiteSpace(this._toolTip) ? null : this._toolTip;
                    this._toolTipResourceRead = true;
                }

                return this._toolTip;
            }

            set
            {
                this._toolTip = value;
                this._toolTipResourceRead = true;
            }
        }


        /// <summary>
        /// Gets the Extended tool tip.
        /// </summary>
        /// <value>
        /// The tool tip.
        /// </value>
        [XmlIgnore]
        public string ExtendedTooltip
        {
            get
            {
                if (this._extendedtoolTipResourceRead == false)
                {
                    this._extendedtoolTip = ResourceReader.GetString(ParameterResourceFile, this.Name + "_ExtendedTooltip", string.Empty);
                    // This uses the same rule as Tooltip: a blank extended tooltip is returned as
                    // null.
                    this._extendedtoolTip = string.IsNullOrWhiteSpace(this._extendedtoolTip) ? null : this._extendedtoolTip;
                    this._extendedtoolTipResourceRead = true;
                }

                return this._extendedtoolTip;
            }

            set
            {
                this._extendedtoolTip = value;
                this._extendedtoolTipResourceRead = true;
            }
        }

        /// <summary>
        /// Gets the synonyms.
        /// </summary>
        /// <value>
        /// The synonyms.
        /// </value>
        [XmlIgnore]
        public IReadOnlyList<string> Synonyms
        {
            get { return this._synonyms; }
        }

        #endregion

        /// <summary>
        /// Gets the minimum value as the specified type.
        /// </summary>
        /// <typeparam name="T">Type to extract the minumum value as</typeparam>
        /// <returns>The minimum value</returns>
        public T GetMinimumValue<T>()
        {
            // This and the getters below parse the string with the invariant culture, so "0.5"
            // reads the same on every machine. A value that cannot be converted makes the
            // converter throw.
            return ChangeType<T>(this.MinimumValue);
        }

        /// <summary>
        /// Gets the maximum value as the specified type.
        /// </summary>
        /// <typeparam name="T">Type to extract the maximum value as</typeparam>
        /// <returns>The maximum value</returns>
        public T GetMaximumValue<T>()
        {
            return ChangeType<T>(this.MaximumValue);
        }

        /// <summary>
        /// Gets the step size value as the specified type.
        /// </summary>
        /// <typeparam name="T">Type to extract the step size value as</typeparam>
        /// <returns>The step size value</returns>
        public T GetStepSize<T>()
        {
            return ChangeType<T>(this.StepSize);
        }

        /// <summary>
        /// Gets the default value as the specified type.
        /// </summary>
        /// <typeparam name="T">Type to extract the default value as</typeparam>
        /// <returns>The default value</returns>
        public T GetDefaultValue<T>()
        {
            return ChangeType<T>(this.DefaultValue);
        }


        /// <summary>
        /// Gets the default value as the specified type.
        /// </summary>
        /// <typeparam name="T">Type to extract the default value as</typeparam>
        /// <param name="value">The value to convert</param>
        /// <returns>The default value</returns>
        private static T ChangeType<T>(string value)
        {
            var tc = System.ComponentModel.TypeDescriptor.GetConverter(typeof(T));
            // A null string passed in is handed straight to the converter; what that gives depends
            // on the converter for T.
            return (T)tc.ConvertFromInvariantString(value);
        }

        /// <summary>
        /// Updates the Model Dependent Data Definition after the compliemtary data has been loaded
        /// </summary>
        /// <param name="modelName">The name of the model</param>
        internal void UpdateDataDefinition(string modelName, string familyName = null)
        {
            if (string.IsNullOrWhiteSpace(modelName) || this.ModelParameters == null)
            {
                return;
            }

            // 1) Find the modelspecific extras
            // 2) Set the defaults for use if no modelspcific entries are provided
            this.ModelParameters.ForEach(
                o => 
                    {
                        if (o.Name == modelName)
                        {
                            // Only the model values that are filled in replace the base values;
                            // blank ones keep the base value. If several entries share the model
                            // name, the last one applied wins.
                            this.DefaultValue = string.IsNullOrWhiteSpace(o.DefaultValue) ? this.DefaultValue : o.DefaultValue;
                            this.MinimumValue = string.IsNullOrWhiteSpace(o.MinimumValue) ? this.MinimumValue : o.MinimumValue;
                            this.MaximumValue = string.IsNullOrWhiteSpace(o.MaximumValue) ? this.MaximumValue : o.MaximumValue;
                            // The replacing ValueList is the model's own instance, not a copy, so
                            // UpdateValueList must run after this step to stamp the parameter name
                            // and numeric flag onto its values.
                            this.ValueList = o.ValueList ?? this.ValueList;
                            lock (this._modelValueList) { this._modelValueList.Clear(); }
                        }
                    });

            // For the Display Name, Tooltip and readable Value List.
            this._displayName = ResourceReader.GetString(ParameterResourceFile, this.Name + "_" + familyName, this.DisplayName);
            this._toolTip = ResourceReader.GetString(ParameterResourceFile, this.Name + "_" + familyName + "_Tooltip", this.Tooltip);
            this._extendedtoolTip = ResourceReader.GetString(ParameterResourceFile, this.Name + "_" + familyName + "_ExtendedTooltip", this.ExtendedTooltip);

            // The model lookups fall back to the family result, so a model with no entries of its
            // own keeps the family or base text.
            this._displayName = ResourceReader.GetString(ParameterResourceFile, this.Name + "_" + modelName, this._displayName);
            this._toolTip = ResourceReader.GetString(ParameterResourceFile, this.Name + "_" + modelName + "_Tooltip", this._toolTip);
            this._extendedtoolTip = ResourceReader.GetString(ParameterResourceFile, this.Name + "_" + modelName + "_ExtendedTooltip", this._extendedtoolTip);
        }

        /// <summary>
        /// Updates the UI data after the compliemtary data has been loaded
        /// </summary>
        internal void UpdateValueList()
        {
            this.ValueList.UpdateValueList(this.Name);
        }

        /// <summary>
        /// Updates the display names associated with synonyms after the compliemtary data has been loaded
        /// </summary>
        /// <param name="synonyms">The synonyms to test against.</param>
        internal void UpdateSynonyms(List<string> synonyms)
        {
            // Only a parameter named in the group takes the group's synonyms. The list it gets
            // includes its own name, turned into a display text through the resource file with the
            // raw name as fallback.
            if (synonyms.Contains(this.Name))
            {
                this._synonyms = new List<string>();
                synonyms.ForEach(o => this._synonyms.Add(ResourceReader.GetString(ParameterResourceFile, o, o)));
            }
        }

        /// <summary>
        /// Empty list to set whenever an emply list is found.  Save allocating a list each time.
        /// </summary>
        private static List<string> _staticSynonyms = new List<string>();
    }

    /// <summary>
    /// Adds model specific parameter information to a data parameter type.
    /// </summary>
    public class ModelDataParameterType
    {
        //// TYPICALLY THESE WON'T EXIST AND WILL DEFAULT TO THE BASE VALUES

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        [XmlElement("Default")]
        public string DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        /// <value>
        /// The minimum value.
        /// </value>
        [XmlElement("Min")]
        public string MinimumValue { get; set; }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>
        /// The maximum value.
        /// </value>
        [XmlElement("Max")]
        public string MaximumValue { get; set; }

        /// <summary>
        /// Gets or sets the TInitialValue.
        /// </summary>
        /// <value>
        /// The value list.
        /// </value>
        [XmlElement]
        public ValueList ValueList { get; set; }
    }

    /// <summary>
    /// Value list associated with a parameter
    /// </summary>
    public class ValueList
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValueList"/> class.
        /// </summary>
        public ValueList()
        {
            this.IsNumeric = false;
            this.Values = new List<ValueListValue>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueList"/> class.
        /// </summary>
        /// <param name="vl">The vl.</param>
        public ValueList(IReadOnlyList<ValueListValue> vl)
        {
            this.Values = new List<ValueListValue>();
            if (vl != null)
            {
                foreach (ValueListValue value in vl)
                {
                    // Each value is copied, so edits to this list do not reach the source it was
                    // built from.
                    this.Values.Add(new ValueListValue(value));
                }
            }
        }

        /// <summary>
        /// Gets or sets the values.
        /// </summary>
        /// <value>
        /// The values.
        /// </value>
        [XmlElement(ElementName = "Value")]
        public List<ValueListValue> Values { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is numeric.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is numeric; otherwise, <c>false</c>.
        /// </value>
        [XmlAttribute]
        public bool IsNumeric { get; set; }

        /// <summary>
        /// Updates the UI data after the compliemtary data has been loaded
        /// </summary>
        /// <param name="parameterName">Name of the parameter</param>
        internal void UpdateValueList(string parameterName)
        {
            // The numeric flag and parameter name live on the list but are read per value by
            // DisplayName, so both must be copied onto every value before any display name is
            // asked for.
            this.Values.ForEach(v => v.IsNumeric = this.IsNumeric);
            this.Values.ForEach(v => v.ParameterName = parameterName);
        }
    }

    /// <summary>
    /// Value List Value
    /// </summary>
    public class ValueListValue
    {
        /// <summary>
        /// The resource file holding the value list texts.
        /// </summary>
        private const ResourceFileNames ParameterResourceFile = default(ResourceFileNames);

        /// <summary>
        /// A flag to determine whether the UI display Name has been defined
        /// </summary>
        private bool _displayNameInitialized = false;

        /// <summary>
        /// Glocal object to hold the UI readable value
        /// </summary>
        private string _displayName = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueListValue"/> class.
        /// </summary>
        public ValueListValue()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueListValue"/> class.
        /// </summary>
        /// <param name="val">The data to copy.</param>
        public ValueListValue(ValueListValue val)
        {
            this.Name = val.Name;
            this.Value = val.Value;
            this.ParameterName = val.ParameterName;
            this.IsNumeric = val.IsNumeric;
            // The cached display text is copied as well, so a copy keeps any text already resolved
            // for the source value.
            this._displayNameInitialized = val._displayNameInitialized;
            this._displayName = val._displayName;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        [XmlText]
        public int Value { get; set; }

        /// <summary>
        /// Gets the UI value string.
        /// </summary>
        /// <value>
        /// The UI value string.
        /// </value>
        [XmlIgnore]
        public string DisplayName
        {
            get
            {
                if (this._displayNameInitialized == false)
                {
                    // The name is derived from a value from a resource file
                    if (!this.IsNumeric)
                    {
                        // The resource key is the parameter name and value name joined by "_", for
                        // example "Mode_Fast". The raw value name is the fallback.
                        this._displayName = ResourceReader.GetString(ParameterResourceFile, this.ParameterName + "_" + this.Name, this.Name);
                    }

                    // No translation is possible or desireable for Numeric Value List Values.  Use a fixed culture.
                    else
                    {
                        // A numeric value name is parsed with the invariant culture and then
                        // formatted for the UI culture. For example "0.5" may show as "0,5" under
                        // a culture that uses a comma as the decimal mark. A name that is not a
                        // number makes decimal.Parse throw.
                        decimal valueDecimal = decimal.Parse(this.Name, System.Globalization.CultureInfo.InvariantCulture);
                        this._displayName = valueDecimal.ToString(ResourceReader.UICulture);
                    }

                    // The display text is resolved once. Changing IsNumeric or ParameterName after
                    // the first read has no effect on it.
                    this._displayNameInitialized = true;
                }

                return this._displayName;
            }
        }

        /// <summary>
        /// Gets or sets the name of the parameter.
        /// </summary>
        /// <value>
        /// The name of the parameter.
        /// </value>
        [XmlIgnore]
        internal string ParameterName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ValueListValue"/> is numeric.
        /// </summary>
        /// <value>
        ///   <c>true</c> if numeric; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        internal bool IsNumeric { get; set; }
    }
}
