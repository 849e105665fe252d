/*
 * Reads and writes a FlatBuffers table whose one field, slot 0 at vtable offset 4, is a vector of
 * precursor tables. To read, GetRootAsFBTDIAFile follows the root offset stored at the buffer's
 * current position. Precursors(j) then resolves the j-th element through its 4-byte indirect
 * offset; an absent field gives null and a length of 0. To write, build the precursor tables
 * first, then the vector, then this table, then finish the buffer.
 */
using Google.FlatBuffers;

namespace FBTDIA
{
  public struct FBTDIAFile : IFlatbufferObject
  {
    private Table __p;
    public ByteBuffer ByteBuffer { get { return __p.bb; } }
    public static FBTDIAFile GetRootAsFBTDIAFile(ByteBuffer _bb) { return GetRootAsFBTDIAFile(_bb, new FBTDIAFile()); }
    public static FBTDIAFile GetRootAsFBTDIAFile(ByteBuffer _bb, FBTDIAFile obj) { return (obj.__assign(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
    public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
    public FBTDIAFile __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

    public FBTDIAPrecursor? Precursors(int j) { int o = __p.__offset(4); return o != 0 ? (FBTDIAPrecursor?)(new FBTDIAPrecursor()).__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
    public int PrecursorsLength { get { int o = __p.__offset(4); return o != 0 ? __p.__vector_len(o) : 0; } }

    public static Offset<FBTDIAFile> CreateFBTDIAFile(FlatBufferBuilder builder,
        VectorOffset precursorsOffset = default(VectorOffset)) {
      builder.StartTable(1);
      FBTDIAFile.AddPrecursors(builder, precursorsOffset);
      return FBTDIAFile.EndFBTDIAFile(builder);
    }

    public static void StartFBTDIAFile(FlatBufferBuilder builder) { builder.StartTable(1); }
    public static void AddPrecursors(FlatBufferBuilder builder, VectorOffset precursorsOffset) { builder.AddOffset(0, precursorsOffset.Value, 0); }
    /// <summary>
    /// The builder writes back to front, so adding the elements in reverse keeps the vector in the
    /// same order as the array.
    /// </summary>
    public static VectorOffset CreatePrecursorsVector(FlatBufferBuilder builder, Offset<FBTDIAPrecursor>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
    public static VectorOffset CreatePrecursorsVectorBlock(FlatBufferBuilder builder, Offset<FBTDIAPrecursor>[] data) { builder.StartVector(4, data.Length, 4); builder.Add(data); return builder.EndVector(); }
    public static void StartPrecursorsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
    public static Offset<FBTDIAFile> EndFBTDIAFile(FlatBufferBuilder builder) {
      int o = builder.EndTable();
      return new Offset<FBTDIAFile>(o);
    }
    /// <summary>
    /// The size-prefixed variant adds a length prefix, which a reader must skip before the root
    /// offset.
    /// </summary>
    public static void FinishFBTDIAFileBuffer(FlatBufferBuilder builder, Offset<FBTDIAFile> offset) { builder.Finish(offset.Value); }
    public static void FinishSizePrefixedFBTDIAFileBuffer(FlatBufferBuilder builder, Offset<FBTDIAFile> offset) { builder.FinishSizePrefixed(offset.Value); }
  };
}
