/*
 * Holds a control data set made of per-scan-definition entries, the extraction parameters and the
 * validation thresholds, and round-trips all three through a FlatBuffers binary file. Loading
 * reads Params first and then builds each ControlData entry with them. It then either reads the
 * stored thresholds or computes them by running an autocorrelation simulation over the loaded
 * data. Saving serializes every entry, fills in thresholds if none are set, and overwrites the
 * target file. Other members filter or look up entries by scan definition, report the MS2
 * precursor span and export an isolation list as CSV.
 */
using Google.FlatBuffers;
using RTSerialization;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Brimerel.QUASANIX;
using Brimerel.QUASANIX.Common.SignalProcessing;
using Brimerel.QUASANIX.Glutamate;

namespace RetentionTimeAlignment
{
    /// <summary>
    /// Scan-definition overrides used by ControlDataConversion. A value of -1, the constructor
    /// default, means leave the field as it is, because ConvertScanDefinitions applies masses,
    /// width and energy only when they are above zero.
    /// </summary>
    public class ScanDefConversionParams
    {
        // Mass analyzer
        public MZAnalyzer Analyzer { get; }
        // First mass
        public float FirstMass { get; }
        // Last mass
        public float LastMass { get; }
        // The isolation width of the precursor mass isolation window
        public float IsolationWidth { get; }
        // The Normalized Collision Energy value
        public float ActivationEnergy { get; }

        /// <summary>
        /// Only the analyzer is required. Omitted values stay at -1, and ConvertMassRange returns
        /// the spectrum untouched when either mass is negative.
        /// </summary>
        public ScanDefConversionParams(MZAnalyzer analyzer, float first_mass = -1.0f, float last_mass = -1.0f,
                                       float isolation_width = -1.0f, float activation_energy = -1.0f)
        {
            Analyzer = analyzer;
            FirstMass = first_mass;
            LastMass = last_mass;
            IsolationWidth = isolation_width;
            ActivationEnergy = activation_energy;
        }
    }

    public class ControlDataAndParams
    {
        /// <summary>
        /// Rebuilds Data with one entry per requested definition, in the set's enumeration order,
        /// and drops every entry not asked for. The new list is assigned only after all lookups
        /// succeed, so a missing match throws and leaves Data as it was. An empty set empties Data.
        /// </summary>
        public void KeepOnlySelectedData(HashSet<AlignmentScanDefinition> scan_defs)
        {
            List<ControlData> new_data = new List<ControlData>();
            foreach (AlignmentScanDefinition scan_def in scan_defs)
            {
                ControlData found_data = null;
                if (!FindMatchingScanDefinition(scan_def,ref found_data))
                {
                    throw new System.ArgumentException(String.Format("No control data exist that correspond to this Scan Definition :\n{0}", scan_def.ToString()));
                }
                new_data.Add(found_data);
            }
            Data = new_data;
        }

        /// <summary>
        /// Linear scan using the == operator of AlignmentScanDefinition. The first matching entry
        /// wins and is handed back through found_data, which is left untouched when false is
        /// returned.
        /// </summary>
        private bool FindMatchingScanDefinition(AlignmentScanDefinition scan_def, ref ControlData found_data)
        {
            foreach (ControlData data in Data)
            {
                if (data.ScanDef == scan_def)
                {
                    found_data = data;
                    return true;
                }
            }
            return false;
        }

        public bool MatchesAControlScan(AlignmentScanDefinition scan_def)
        {
            return Data.Any(x => x.ScanDef == scan_def);
        }

        /// <summary>
        /// Returns a new definition built from the matching stored control entry, so callers get
        /// the control data's own field values instead of their own. Throws ApplicationException
        /// when nothing matches.
        /// </summary>
        public AlignmentScanDefinition MakeScanDefExactlyEqual(AlignmentScanDefinition scan_def)
        {
            foreach (ControlData data in Data)
            {
                if (data.ScanDef == scan_def)
                    return new AlignmentScanDefinition(data.ScanDef);
            }
            throw new System.ApplicationException(string.Format("Scan def {0} has no match",scan_def.ToString()));
        }

        // Returns the precursor m/z extent of the control data
        public Extent PrecursorMassRange
        {
            // Spans the lowest to highest MS2 precursor, widened on each side by half the
            // isolation width of the first MS2 entry. Example: precursors 400 and 600 with width
            // 20 give 390 to 610. With no entries, or no MS2 entries, the extent is 0 to 0.
            get
            {
                double minimum = 0.0;
                double maximum = 0.0;
                if (Data.Count > 0)
                {
                    var ms2_scan_defs = Data.Where(x => x.ScanDef.MSOrder == MSOrderType.MS2).ToList();
                    if (ms2_scan_defs.Count > 0)
                    {
                        var half_window = ms2_scan_defs.First().ScanDef.IsolationWidth / 2.0;
                        maximum = ms2_scan_defs.Max(x => x.ScanDef.PrecursorMz) + half_window;
                        minimum = ms2_scan_defs.Min(x => x.ScanDef.PrecursorMz) - half_window;
                    }
                }
                return new Extent(minimum, maximum);
            }
        }

        /// <summary>
        /// Entries of the control set. The parameterless constructor leaves this null, so it must
        /// be assigned before any member that enumerates it.
        /// </summary>
        public List<ControlData> Data { get; set; }

        public ControlParams Params { get; set; }

        /// <summary>
        /// Stays null until loaded or computed; GetValidationParams treats null as a request to
        /// compute.
        /// </summary>
        public ValidationParams ValidationParams { get; set; }

        // Get the validation params if the control data has not be set
        private ValidationParams GetDefaultValidationParams()
        {
            if (ValidationParams != null)
                return ValidationParams;
            return new ValidationParams();
        }

        // Gets or computes the validation params
        // Note that computing the validation params is not thread-safe
        private ValidationParams GetValidationParams(bool force_recompute  = false, IProgressReporter progress_reporter = null)
        {
            // Empty params will just exit
            if (Data.Count > 0)
            {
                // Compute the validation params if required
                if (force_recompute || ValidationParams == null)
                {
                    // Computation is skipped in favour of the stored or default params when the
                    // first entry's time column count yields no evaluations at the default test
                    // chunk size.
                    var real_time_params = new RealTimeParams();
                    if (RealTimeUtilities.CalculateNumberOfEvaluations(Data.First().NumTimeCols, real_time_params.TestChunkSize) <= 0)
                        return GetDefaultValidationParams();
                    // Output names are passed only for data that has a file name; otherwise the
                    // simulation gets null.
                    var output_names = ControlFileName == null ? null : new OutputNames(ControlFileName, ControlFileName, "");
                    // The simulation runs over this whole object and its results become the
                    // thresholds. The result is returned, not stored, so callers must assign it.
                    var positives = Simulation.RunAutoCorrelationSimulation(this, real_time_params, output_names, progress_reporter);
                    return EstimationValidation.ComputeThresholds(positives);
                }
            }
            // Reached with empty Data, or when thresholds exist and no recompute is forced. Both
            // cases hand back the stored params, or fresh defaults if none are stored.
            return GetDefaultValidationParams();
        }

        public void SerializeToBinary(string file_name, IProgressReporter progress_reporter = null)
        {
            // Each entry is written into the builder before the root table is created, because
            // FlatBuffers needs child offsets to exist before the table that refers to them.
            FlatBufferBuilder builder = new FlatBufferBuilder(1024);
            Offset<FBControlData>[] data_array = new Offset<FBControlData>[Data.Count];
            byte[] bytes;
            for (int ii = 0; ii < Data.Count; ii++)
            {
                data_array[ii] = Data[ii].GetFlatBuffer(builder);
            }
            // NOTE: This maybe computationally intensive
            ValidationParams = GetValidationParams(false,progress_reporter);
            builder.Finish(FBControlParamsAndData.CreateFBControlParamsAndData(builder,
                                                                               Params.GetFlatBuffer(builder),
                                                                               FBControlParamsAndData.CreateDataSetVector(builder, data_array),
                                                                               ValidationParams.GetFlatBuffer(builder)).Value);
            // Takes just the finished buffer bytes. FileMode.Create then overwrites any existing
            // file.
            bytes = builder.SizedByteArray();
            using (FileStream fs = new FileStream(file_name, FileMode.Create))
            {
                using (BinaryWriter writer = new BinaryWriter(fs))
                {
                    writer.Write(bytes);
                }
            }
            Console.WriteLine("Writing file\n" + file_name + "\n");
        }
        public string ControlFileName { get; set; }

        public void Deserialize(string file_name)
        {
            if (!File.Exists(file_name))
                throw new FileNotFoundException(String.Format("Unable to load file {0}", file_name));
            // The whole file is read into memory and accessed in place through the FlatBuffers
            // accessors.
            FBControlParamsAndData flatbuf = FBControlParamsAndData.GetRootAsFBControlParamsAndData(new ByteBuffer(File.ReadAllBytes(file_name)));
            // Params comes first because every ControlData entry is constructed with them.
            Params = new ControlParams(flatbuf.Params.Value);
            Data = new List<ControlData>();
            for (int ii = 0; ii < flatbuf.DataSetLength; ii++)
            {
                Data.Add(new ControlData(flatbuf.DataSet(ii).Value, Params));
            }
            // The file name is set before the thresholds step so that a recompute can name its
            // simulation outputs after it. Files without stored thresholds get them recomputed
            // here, which can be slow, but the file is not written back.
            ControlFileName = file_name;
            // Backwards compatibility
            if (flatbuf.ValidationParams.HasValue)
                ValidationParams = new ValidationParams(flatbuf.ValidationParams.Value);
            else
                ValidationParams = GetValidationParams(true);
        }
        // The Validation params used to be optional, as files generated by Alignment_Train
        // did not have validation params generated, if that is the case, then recompute and resave the file
        public void ComputeAndSaveValidationParamsIfNonExistant()
        {
            // Recomputes the thresholds and saves them back to the file they were loaded from; data
            // with no file name (e.g. after RemoveScanFromData) keeps them in memory only.
            if (ValidationParams == null)
            {
                // Forces a fresh computation. The SerializeToBinary call below then keeps these
                // values because they are no longer null.
                ValidationParams = GetValidationParams(true);
                if (ControlFileName != null)
                    SerializeToBinary(ControlFileName);
            }
        }

        // Exports a user friendly isolation list
        // Exports to a .csv file
        public void ExportIsolationList(string file_name)
        {
            // Overwrites any existing file.
            using (FileStream fs = new FileStream(file_name, FileMode.Create))
            {
                using (StreamWriter writer = new StreamWriter(fs))
                {
                    writer.WriteLine("m/z,Scan Range (m/z),Isolation Window (m/z)");
                    foreach (var data in Data)
                    {
                        // Only MS2 entries are listed; the masses are written with the invariant
                        // culture, so the column format does not depend on the current culture.
                        if (data.ScanDef.MSOrder == MSOrderType.MS2)
                        {
                            // Example: precursor 500.5 with range 400 to 1200 and width 4 gives
                            // the row 500.5000,400-1200,4.0000.
                            writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:F4},{1}-{2},{3:F4}",
                                data.ScanDef.PrecursorMz, data.ScanDef.FirstMass,
                                data.ScanDef.LastMass, data.ScanDef.IsolationWidth));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Keeps the given list and params by reference, so later changes to either are seen by
        /// this object.
        /// </summary>
        public ControlDataAndParams(ControlParams control_params, List<ControlData> control_data)
        {
            Params = control_params;
            Data = control_data;
        }

        public ControlDataAndParams(string serialized_file_name)
        {
            Deserialize(serialized_file_name);
        }

        /// <summary>
        /// Leaves Data and Params null until they are assigned.
        /// </summary>
        public ControlDataAndParams()
        {

        }

        // ********** Operators *********

        public static bool operator ==(ControlDataAndParams a1, ControlDataAndParams a2)
        {
            // Casting to object keeps the null checks from recursing into this operator; two nulls
            // compare equal.
            if (((object)a1) == null)
                return ((object)a2) == null;
            return a1.Equals(a2);
        }

        public static bool operator !=(ControlDataAndParams a1, ControlDataAndParams a2)
        {
            return !(a1 == a2);
        }

        public override bool Equals(Object obj)
        {
            // Exact runtime types must match, so a derived type never equals a base instance.
            if ((obj == null) || GetType() != obj.GetType())
            {
                return false;
            }
            ControlDataAndParams other = (ControlDataAndParams)obj;
            // Compares with ControlParams equality, which allows SelectedScans to match any
            // extraction type.
            if (Params != other.Params)
                return false;
            // Zip stops at the shorter list, so the counts are checked first. Entries are then
            // compared pairwise in order with ControlData ==, so the same entries in a different
            // order do not match.
            if (Data.Count != other.Data.Count)
                return false;
            // http://stackoverflow.com/questions/2908035/comparing-two-generic-lists-in-c-sharp
            return Data.Zip(other.Data, (first, second) => new { first, second }).All(lists => lists.first == lists.second);
        }

        public override int GetHashCode()
        {
            // XOR of the Params hash, which covers only HaarLevel and HaarType, and the hash of
            // the Data list object.
            return Params.GetHashCode() ^ Data.GetHashCode();
        }
    }
}
