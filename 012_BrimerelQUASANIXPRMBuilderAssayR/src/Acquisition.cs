/*
 * Groups one or more precursors into a single scheduled acquisition and caches their combined
 * extents: the retention-time span, the acquisition window, the precursor m/z span, the isolation
 * edges and the transition m/z span. The constructor and AddPrecursor both recompute every extent
 * from the precursor list. Any window set from outside is therefore replaced on the next
 * AddPrecursor, including one widened by the expander or narrowed by TightenIsolationWindow. Name,
 * charge, polarity and FAIMS CV come from the first precursor or from the combined extents.
 */
using System;
using System.Text;
using System.Linq;
using Brimerel.QUASANIX.Common.SignalProcessing;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public class Acquisition
    {
        public List<Precursor> Precursors { get; } = new List<Precursor>();
        /// <summary>
        /// The passed list is stored as is, not copied, so AddPrecursor also grows the caller's
        /// list. An empty list throws, because every derived property reads the first precursor.
        /// </summary>
        public Acquisition(List<Precursor> precursors, RefinementParams refinement_params) {
            if(precursors.Count == 0) {
                throw new ArgumentException("Number of precursors must be > 0");
            }
            Precursors = precursors;
            BaseAcquisitionWidthMin = refinement_params.AcquisitionWindowMin.Value;
            UpdateExtents();
        }

        public Acquisition(Precursor precursor, RefinementParams refinement_params) : this(new List<Precursor> { precursor }, refinement_params) { }

        private double BaseAcquisitionWidthMin { get; }
        public Extent AcquisitionWindowExtent { get; set; }
        public Extent RTExtent { get; set; }
        public Extent PrecMzExtent { get; set; }
        public Extent IsolationEdgeExtent { get; set; }
        public Extent TransitionMzExtent { get; set; }

        public void AddPrecursor(Precursor precursor) {
            Precursors.Add(precursor);
            UpdateExtents();
        }

        private void UpdateExtents() {
            RTExtent = GetRTExtent();
            AcquisitionWindowExtent = GetAcquisitionWindowExtent();
            PrecMzExtent = GetPrecursorMzExtent();
            IsolationEdgeExtent = GetIsolationEdges();
            TransitionMzExtent = GetTransitionMzExtent();
        }

        /// <summary>
        /// Replaces the isolation edges with the precursor m/z span padded on both sides. For an
        /// m/z span of 500..502 and a half width of 0.5, the result is 499.5..502.5.
        /// </summary>
        public void TightenIsolationWindow(double half_isolation_width) {
            IsolationEdgeExtent = new Extent(PrecMzExtent.Min - half_isolation_width, PrecMzExtent.Max + half_isolation_width);
        }

        /// <summary>
        /// Joins the distinct protein names with ';', so duplicates across precursors appear once.
        /// </summary>
        public string Protein {
            get {
                HashSet<string> proteins = new HashSet<string>();
                foreach (Precursor prec in Precursors) {
                    proteins.Add(prec.Protein);
                }

                StringBuilder protein_string_builder = new StringBuilder();
                int index = 0;
                foreach (string protein in proteins) {
                    if (index == 0) {
                        protein_string_builder.Append(protein.ToString());
                    }
                    else {
                        protein_string_builder.Append($";{protein.ToString()}");
                    }
                    index++;
                }
                return protein_string_builder.ToString();
            }
        }

        /// <summary>
        /// A single precursor uses its compound name, quoted if it contains a comma so the name
        /// stays one delimited field. Several precursors give a label such as "m/z 501.0000 Width
        /// 4.0000", built from the isolation center and the edge width.
        /// </summary>
        public string Name {
            get {
                if (Precursors.Count == 1) {
                    string compound_name = Precursors.First().CompoundName;
                    
                    if (compound_name.Contains(',')) {
                        return string.Format("\"{0}\"", compound_name);
                    }
                    return compound_name;
                }
                return string.Format("m/z {0:F4} Width {1:F4}", IsolationCenter, IsolationEdgeExtent.Max - IsolationEdgeExtent.Min);
            }
        }

        public double FAIMSCV {
            get => Precursors.First().FAIMSCV;
        }

        public int Z {
            get => Precursors.First().Z;
        }

        /// <summary>
        /// A single precursor uses its own m/z. Otherwise the value is the midpoint of the
        /// isolation edges, not of the precursor m/z values.
        /// </summary>
        public double IsolationCenter {
            get {
                if (Precursors.Count == 1) return Precursors.First().Mz;
                return IsolationEdgeExtent.Min + IsolationEdgeExtent.Range / 2.0;
            }
        }

        public string Polarity {
            get {
                if (Precursors.First().Z < 0) { return "Negative"; }
                return "Positive";
            }
        }

        #region Extent Computations

        /// <summary>
        /// Pads the retention-time span by half the base width on each side. An RT span of 10..12
        /// with a base width of 2 gives 9..13.
        /// </summary>
        private Extent GetAcquisitionWindowExtent() {
            Extent rt_extent = GetRTExtent() ;
            return new Extent(rt_extent.Min - BaseAcquisitionWidthMin / 2.0, rt_extent.Max + BaseAcquisitionWidthMin / 2.0);
        }

        private Extent GetRTExtent() {
            double min_rt = double.MaxValue;
            double max_rt = double.MinValue;
            foreach (Precursor precursor in Precursors) {
                double med_rt = precursor.MedianRTMin;
                min_rt = Math.Min(min_rt, med_rt);
                max_rt = Math.Max(max_rt, med_rt);
            }
            return new Extent(min_rt, max_rt);

        }

        private Extent GetPrecursorMzExtent() {
            double min_mz = double.MaxValue;
            double max_mz = double.MinValue;
            foreach (Precursor precursor in Precursors) {
                min_mz = Math.Min(min_mz, precursor.Mz);
                max_mz = Math.Max(max_mz, precursor.Mz);
            }
            return new Extent(min_mz, max_mz);

        }

        /// <summary>
        /// Isolation width extents are offsets relative to each precursor's m/z. For a precursor at
        /// 500 with offsets -1..+1 and one at 502, the edges are 499..503. A single precursor with
        /// an unknown width makes the whole result null.
        /// </summary>
        private Extent GetIsolationEdges() {
            double min_edge = double.MaxValue;
            double max_edge = double.MinValue;
            foreach (Precursor precursor in Precursors) {
                if(precursor.IsolationWidthExtent == null) {
                    return null; // there is a precursor with unknown isolation width.
                }
                min_edge = Math.Min(min_edge, precursor.Mz + precursor.IsolationWidthExtent.Min);
                max_edge = Math.Max(max_edge, precursor.Mz + precursor.IsolationWidthExtent.Max);
            }
            return new Extent(min_edge, max_edge);
        }

        /// <summary>
        /// Precursors without transitions are skipped. If none have transitions, the extent stays
        /// at MaxValue..MinValue, so its Min is greater than its Max.
        /// </summary>
        private Extent GetTransitionMzExtent() {
            double min_mz = double.MaxValue;
            double max_mz = double.MinValue;
            foreach (Precursor precursor in Precursors) {
                if (precursor.Transitions.Count > 0) {
                    min_mz = Math.Min(min_mz, precursor.GetMinTransitionMz(10, true));
                    max_mz = Math.Max(max_mz, precursor.GetMaxTransitionMz(10, true));
                }
            }
            return new Extent(min_mz, max_mz);
        }

        #endregion
    }
}
