/*
 * Holds a list of per-m/z-range shift curves kept in FirstMass order and maps an m/z and a
 * retention time to a shifted retention time. A set is built from a list or loaded from a
 * .shiftset flatbuffer file, and can be written back with SerializeToBinary. GetShiftedRTSec picks
 * the datum for the m/z with GetDatumForMZ and adds that datum's median shift at the given time,
 * falling back to the unshifted time on any error.
 */
namespace RetentionTimeAlignment
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using static RetentionTimeAlignment.FileNameConversions;

    public class IntrafractionShiftSet
    {
        /// <summary>
        /// Records that SortData has already ordered Data, so later calls skip the sort.
        /// </summary>
        bool _is_sorted = false;

        private void SortData()
        {
            if (_is_sorted) return;

            Data = Data.OrderBy(x => x.FirstMass).ToList();
            _is_sorted = true;
        }

        public List<IntrafractionDatum> Data { get; set; }

        public IntrafractionShiftSet(List<IntrafractionDatum> data)
        {
            Data = data;
            SortData();
        }

        public IntrafractionShiftSet(string file_name)
        {
            Deserialize(file_name);
        }

        public void SerializeToBinary(string file_name)
        {
            // 1024 bytes is only the builder's starting capacity; it grows as data are added.
            Google.FlatBuffers.FlatBufferBuilder builder = new Google.FlatBuffers.FlatBufferBuilder(1024);
            Google.FlatBuffers.Offset<RTSerialization.FBIntraFractionDatum>[] shift_data =
                new Google.FlatBuffers.Offset<RTSerialization.FBIntraFractionDatum>[Data.Count];

            // Each datum's vectors and table are built before the set's vector, because the vector
            // can only hold offsets to children already written.
            for (int i = 0; i < Data.Count; i++)
            {
                shift_data[i] = Data[i].GetFlatBuffer(builder);
            }

            var offset = RTSerialization.FBIntraFractionShiftSet.CreateFBIntraFractionShiftSet(builder,
                RTSerialization.FBIntraFractionShiftSet.CreateShiftSetVector(builder, shift_data));
            builder.Finish(offset.Value);

            byte[] all_data = builder.SizedByteArray();
            using (FileStream loc_stream = new FileStream(file_name, FileMode.Create))
            {
                using (BinaryWriter loc_reader = new BinaryWriter(loc_stream))
                {
                    loc_reader.Write(all_data);
                }
            }

            Console.WriteLine("Writing file\n" + file_name + "\n");
        }

        private void Deserialize(string file_name)
        {
            if (!File.Exists(file_name))
                throw new FileNotFoundException(String.Format("Unable to load file {0}", file_name));
            var extension = Path.GetExtension(file_name);
            // Plain string comparison, so the extension must match ".shiftset" exactly, case
            // included; anything else is rejected before the bytes are read.
            if (extension != ShiftSetExtension)
                throw new FileLoadException(
                    String.Format("File extension {0} is not valid, must be a {1} flatbuffer file", extension, ShiftSetExtension));

            var loc_root = RTSerialization.FBIntraFractionShiftSet.GetRootAsFBIntraFractionShiftSet(
                new Google.FlatBuffers.ByteBuffer(File.ReadAllBytes(file_name)));

            Data = new List<IntrafractionDatum>();
            for (int i = 0; i < loc_root.ShiftSetLength; i++)
            {
                Data.Add(new IntrafractionDatum(loc_root.ShiftSet(i).Value));
            }
            SortData();
        }

        /// <summary>
        /// An m/z below the first range returns the first datum and one above the last range
        /// returns the last. Inside, the first range whose inclusive bounds contain mz is returned,
        /// and an m/z in a gap between ranges throws. E.g. with ranges 400–600 and 610–800, mz 300
        /// gives the first datum and 605 throws.
        /// </summary>
        public IntrafractionDatum GetDatumForMZ(double mz)
        {
            if (Data.Count == 0)
            {
                throw new ApplicationException("No shift set data are loaded");
            }

            SortData();
            if (mz < Data.First().FirstMass)
            {
                return Data.First();
            }

            if (mz > Data.Last().LastMass)
            {
                return Data.Last();
            }

            foreach (var zpair in Data)
            {
                if (mz >= zpair.FirstMass && mz <= zpair.LastMass) return zpair;
            }

            throw new ApplicationException($"m/z {mz} could not fit into the shiftset data");
        }
        

        /// <summary>
        /// Any exception from the lookup, including an empty set or an m/z in a gap, leaves the
        /// time unshifted.
        /// </summary>
        public double GetShiftedRTSec(double mz, double rt_sec)
        {
            double loc_result = rt_sec;
            try
            {
                var loc_datum = GetDatumForMZ(mz);
                loc_result = rt_sec + loc_datum.GetShiftForRTSec(rt_sec);
            }
            catch (Exception)
            {
                loc_result = rt_sec;
            }

            return loc_result;
        }
    }
}
