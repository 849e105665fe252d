/*
 * Stores one precursor's transition m/z values with two matrices of equal shape, correlations and
 * areas, whose rows are transitions and whose columns are neighbors, and converts them to and from
 * a FlatBuffers table. The matrices are written flattened, so the stored transition and neighbor
 * counts are what Initialize uses to reshape them when reading. Every construction path ends by
 * building TransNameToIndex, which keys transition positions by m/z formatted to four decimals, so
 * m/z lookups go through the same string formatting instead of comparing floats.
 */
using System.IO;
using Google.FlatBuffers;
using Accord.Math;

using Brimerel.QUASANIX.Common.SignalProcessing;
using FBTDIA;
using System.Collections.Generic;
using System.Globalization;
using System;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    /// <summary>
    /// This class represents the binary tdia file that is output from GenerateTDIAModel.
    /// The format for input into python is 
    /// double a [4] = { -110.0, 60.0, 148, 150};
    /// np.save("C:\\Temp\\Fox\\my_array.npy", a)
    /// The format for input into c++ is
    /// int rows, cols, frames;
    /// rows = g_num_trans;
    /// cols = g_num_neighbors;
    /// frames = 1;
    /// np.save("c:\\temp\\npy_read_test.npy", corr_congregate.Transpose());<-- use python save this transposed to get it to organize correctly into c++
    /// The bin file should be c - style, go through the transition first since this is easier to matrix multiply
    /// </summary>
    public class TDIAPrecursor
    {
        private float _isolation_width = 0;
        /// <summary>
        /// The child vectors and the name string are created while the argument list is evaluated
        /// left to right, before CreateFBTDIAPrecursor opens the table, as FlatBuffers requires;
        /// the caller owns the builder and must still finish it, as SerializeToBinary does here or
        /// TDIAFile does when it collects many precursors.
        /// </summary>
        public Offset<FBTDIAPrecursor> GetFlatBuffer(FlatBufferBuilder builder)
        {
            return FBTDIAPrecursor.CreateFBTDIAPrecursor(builder,
                //correlations
                FBTDIAPrecursor.CreateCorrelationsVectorBlock(builder, Correlations.Flatten()),
                //areas
                FBTDIAPrecursor.CreateAreasVectorBlock(builder, Areas.Flatten()),
                //transitions_mz
                FBTDIAPrecursor.CreateTransitionsMzVectorBlock(builder, TransitionsMZ),
                _num_transitions,
               _num_neighbors,
               _isolation_width,
                builder.CreateString(_name));
        }

        public void SerializeToBinary(string file_name)
        {
            FlatBufferBuilder builder = new FlatBufferBuilder(1024);

            builder.Finish(GetFlatBuffer(builder).Value);

            // SizedByteArray copies only the written part of the builder's buffer, and
            // FileMode.Create overwrites an existing file.
            byte[] bytes = builder.SizedByteArray();

            using (var stream = new FileStream(file_name, FileMode.Create))
            {
                using (var writer = new BinaryWriter(stream))
                {
                    writer.Write(bytes);
                }
            }
        }

        public void Deserialize(string file_name)
        {
            if (!File.Exists(file_name))
            {
                throw new FileNotFoundException(string.Format("Unable to load file {0}", file_name));
            }

            byte[] bytes = File.ReadAllBytes(file_name);

            ByteBuffer buf = new ByteBuffer(bytes);

            // The bytes are read with an FBTDIAPrecursor as root, so this expects a file written
            // by this class's SerializeToBinary, not a TDIAFile whose root holds a precursor
            // vector.
            FBTDIAPrecursor intermediate_object = FBTDIAPrecursor.GetRootAsFBTDIAPrecursor(buf);

            Initialize(intermediate_object);
        }

        void Initialize(FBTDIAPrecursor fb_tdia_precursor)
        {
            // The counts must be set before the reshapes below because Reshape takes them as the
            // target shape; for example 3 transitions and 4 neighbors turn 12 stored floats back
            // into a 3-by-4 matrix.
            this.NumTransitions = fb_tdia_precursor.NumTransitions;
            this.NumNeighbors = fb_tdia_precursor.NumNeighbors;
            this.IsolationWidth = fb_tdia_precursor.IsolationWidth;
            this.Name = fb_tdia_precursor.Name;
            this.Correlations = fb_tdia_precursor.GetCorrelationsArray().Reshape(NumTransitions, NumNeighbors);
            this.Areas = fb_tdia_precursor.GetAreasArray().Reshape(NumTransitions, NumNeighbors);
            this.TransitionsMZ = fb_tdia_precursor.GetTransitionsMzArray();

            // Runs after TransitionsMZ and NumTransitions are set, since the index loop reads
            // both.
            InitializeTransNameToIndex();
        }

        /// <summary>
        /// Mz value to string with four decimals
        /// </summary>
        public Dictionary<string, int> TransNameToIndex { get; set; } = new Dictionary<string, int>();

        private float[,] _correlations = new float[0, 0];
        private float[,] _areas = new float[0, 0];
        private float[] _transitions_mz = new float[0];

        /// <summary>
        /// Counts of -1 and empty arrays are the state before any load; with NumTransitions at -1
        /// the index loop runs zero times.
        /// </summary>
        private int _num_transitions = -1;
        private int _num_neighbors = -1;

        string _name = string.Empty;

        public TDIAPrecursor(string file_name)
        {
            Deserialize(file_name);
        }

        public TDIAPrecursor(FBTDIAPrecursor fb_tdia_precursor)
        {
            Initialize(fb_tdia_precursor);
        }

        public TDIAPrecursor(string name, float[] transitions_mz, float isolation_width, float[,] correlations, float[,] areas)
        {
            this.Name = name;
            this.TransitionsMZ = transitions_mz;
            this.IsolationWidth = isolation_width;
            this.Correlations = correlations;
            this.Areas = areas;
            // Both counts come from the correlation matrix; areas must be non-empty and match it
            // in both dimensions or ApplicationException is thrown. TransitionsMZ is not checked
            // here, but the index build reads one m/z per correlation row, so it needs at least
            // that many entries.
            this.NumTransitions = this.Correlations.Rows();
            this.NumNeighbors = this.Correlations.Columns();

            if (this.Areas.Rows() == 0 || this.Areas.Columns() == 0)
            {
                throw new ApplicationException("Dimensions cannot be 0");
            }

            if (this.Areas.Rows() != this.Correlations.Rows())
            {
                throw new ApplicationException(string.Format("Areas and Correlations Rows Should be Equal, are {0} and {1}", this.Areas.Rows(), this.Correlations.Rows()));
            }

            if (this.Areas.Columns() != this.Correlations.Columns())
            {
                throw new ApplicationException(string.Format("Areas and Correlations Columns Should be Equal, are {0} and {1}", this.Areas.Columns(),
                    this.Correlations.Columns()));
            }

            InitializeTransNameToIndex();
        }

        /// <summary>
        /// the mz to string in fox
        /// </summary>
        /// <param name="mz"></param>
        /// <returns></returns>
        private string MZToStr(float mz)
        {
            // InvariantCulture keeps '.' as the decimal separator on every machine, so keys stay
            // the same across locales; for example 445.12f formats as "445.1200".
            return string.Format(CultureInfo.InvariantCulture, "{0:F4}", mz);
        }

        /// <summary>
        /// Initialize TransNameToIndex
        /// </summary>
        void InitializeTransNameToIndex()
        {
            for (int i = 0; i < NumTransitions; ++i)
            {
                // The indexer overwrites instead of throwing, so two m/z values that format to the
                // same four-decimal string keep only the later transition's index.
                this.TransNameToIndex[MZToStr(this.TransitionsMZ[i])] = i;
            }
        }

        /// <summary>
        /// Check to see if this mz value is in the container
        /// </summary>
        /// <param name="mz">mz value, compared with four decimals</param>
        /// <returns></returns>
        public bool ContainsTransMZ(float mz)
        {
            return TransNameToIndex.ContainsKey(MZToStr(mz));
        }

        /// <summary>
        /// returns the index of the transition, compared with four decimals, returns -1 if it doesn't exist
        /// </summary>
        /// <param name="mz"></param>
        /// <returns></returns>
        public int TransMZToIndex(double mz)
        {
            // The double is cast to float before formatting so it rounds the same way the stored
            // float values did when the keys were built; any input that formats to an existing key
            // finds that transition.
            string mz_as_str = MZToStr((float)mz);

            if (!TransNameToIndex.ContainsKey(mz_as_str))
            {
                return -1;
            }

            return TransNameToIndex[mz_as_str];
        }

        /// <summary>
        /// rows = trans, cols = neigh
        /// </summary>
        public float[,] Correlations
        {
            get
            {
                return _correlations;
            }
            set
            {
                _correlations = value;
            }
        }

        /// <summary>
        /// rows = trans, cols = neigh
        /// </summary>
        public float[,] Areas
        {
            get
            {
                return _areas;
            }
            set
            {
                _areas = value;
            }
        }

        public float[] TransitionsMZ
        {
            get
            {
                return _transitions_mz;
            }
            set
            {
                _transitions_mz = value;
            }
        }

        /// <summary>
        /// Set when reading the bin
        /// </summary>
        public int NumTransitions
        {
            get
            {
                return _num_transitions;
            }
            set
            {
                _num_transitions = value;
            }
        }

        /// <summary>
        /// Set when reading the bin
        /// </summary>
        public int NumNeighbors
        {
            get
            {
                return _num_neighbors;
            }
            set
            {
                _num_neighbors = value;
            }
        }

        public float IsolationWidth
        {
            get
            {
                return _isolation_width;
            }
            set
            {
                _isolation_width = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public static bool operator ==(TDIAPrecursor a1, TDIAPrecursor a2)
        {
            if (a1 is null)
            {
                // A null left side is handled here because calling Equals on it would throw; a
                // null right side reaches Equals, which returns false.
                return a2 is null;
            }

            return a1.Equals(a2);
        }
        public static bool operator !=(TDIAPrecursor a1, TDIAPrecursor a2)
        {
            return !(a1 == a2);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            TDIAPrecursor other = (TDIAPrecursor)obj;

            // GetType must match exactly, so a derived instance never equals a base one.
            // Floating-point fields match within 1e-4 and the name and counts must match exactly;
            // the matrices are compared as flattened sequences, so it is the counts that tell
            // shapes such as 2-by-6 and 3-by-4 apart.
            return Utilities.NearlyEqual(this.Correlations.Flatten(), other.Correlations.Flatten(), 1e-4f) &&
                Utilities.NearlyEqual(this.Areas.Flatten(), other.Areas.Flatten(), 1e-4f) &&
                Utilities.NearlyEqual(this.TransitionsMZ, other.TransitionsMZ, 1e-4f) &&
                this.NumTransitions == other.NumTransitions &&
                this.NumNeighbors == other.NumNeighbors &&
                Utilities.NearlyEqual(this.IsolationWidth, other.IsolationWidth, 1e-4f) &&
                this.Name == other.Name;
        }

        public override int GetHashCode()
        {
            return
                Correlations.GetHashCode() ^
                Areas.GetHashCode() ^
                TransitionsMZ.GetHashCode() ^
                NumTransitions.GetHashCode() ^
                NumNeighbors.GetHashCode() ^
                IsolationWidth.GetHashCode() ^
                Name.GetHashCode();
        }
    }
}
