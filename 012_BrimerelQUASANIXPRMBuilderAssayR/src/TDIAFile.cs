/*
 * Holds a list of precursor records plus an index from precursor name to record, and writes or
 * reads the whole list as one FlatBuffers file. Both constructors fill Precursors first, from a
 * list or from the file, then call Initialize to rebuild the name index, so the index matches the
 * list only as of that call. Equality walks both lists in order and uses each precursor's own
 * tolerant comparison.
 */
using FBTDIA;
using Google.FlatBuffers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public class TDIAFile
    {
        public List<TDIAPrecursor> Precursors { get; set; } = new List<TDIAPrecursor>();

        public Dictionary<string, TDIAPrecursor> NameToPrecursor = new Dictionary<string, TDIAPrecursor>();

        public TDIAFile(List<TDIAPrecursor> precursors)
        {
            this.Precursors = precursors;

            Initialize();
        }

        public TDIAFile(string file_name)
        {
            Deserialize(file_name);

            Initialize();
        }

        void Initialize()
        {
            // Clearing first lets this run again without stale entries; Dictionary.Add throws
            // ArgumentException if two precursors share a name.
            this.NameToPrecursor.Clear();

            foreach (var p in this.Precursors)
            {
                NameToPrecursor.Add(p.Name, p);
            }
        }

        public void SerializeToBinary(string file_name)
        {
            FlatBufferBuilder builder = new FlatBufferBuilder(1024);

            // Each precursor table is written into the builder before the vector of their offsets,
            // and that vector before the root table, because a FlatBuffers table can only refer to
            // objects already written; 1024 is only the starting size and the builder grows as
            // needed.
            Offset<FBTDIAPrecursor>[] fb_precursor_array = new Offset<FBTDIAPrecursor>[Precursors.Count];

            for (int i = 0; i < Precursors.Count; i++)
            {
                fb_precursor_array[i] = Precursors[i].GetFlatBuffer(builder);
            }

            builder.Finish(FBTDIAFile.CreateFBTDIAFile(builder, FBTDIAFile.CreatePrecursorsVector(builder, fb_precursor_array)).Value);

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

            var tdia = FBTDIAFile.GetRootAsFBTDIAFile(buf);

            // Precursors is replaced outright, but NameToPrecursor is not rebuilt here; only the
            // file-name constructor follows this call with Initialize.
            Precursors = new List<TDIAPrecursor>();

            for (int i = 0; i < tdia.PrecursorsLength; ++i)
            {
                Precursors.Add(new TDIAPrecursor(tdia.Precursors(i).Value));
            }
        }

        public static bool operator ==(TDIAFile a1, TDIAFile a2)
        {
            if (a1 is null)
            {
                return a2 is null;
            }

            return a1.Equals(a2);
        }
        public static bool operator !=(TDIAFile a1, TDIAFile a2)
        {
            return !(a1 == a2);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            TDIAFile other = (TDIAFile)obj;

            // Zip stops at the shorter list, so without this count check a list that is a prefix
            // of the other would compare equal.
            if (this.Precursors.Count != other.Precursors.Count)
            {
                return false;
            }

            foreach (var my_other_zip in this.Precursors.Zip(other.Precursors, (first, second) =>
            {
                return new { first, second };
            }
                ))
            {
                if (my_other_zip.first != my_other_zip.second)
                {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            return this.Precursors.GetHashCode();
        }
    }
}
