using System;
using Google.FlatBuffers;

namespace FBTDIA
{
  public struct FBTDIAPrecursor : IFlatbufferObject
  {
    private Table __p;
    public ByteBuffer ByteBuffer { get { return __p.bb; } }
    public static FBTDIAPrecursor GetRootAsFBTDIAPrecursor(ByteBuffer _bb) { return GetRootAsFBTDIAPrecursor(_bb, new FBTDIAPrecursor()); }
    public static FBTDIAPrecursor GetRootAsFBTDIAPrecursor(ByteBuffer _bb, FBTDIAPrecursor obj) { return (obj.__assign(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
    public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
    public FBTDIAPrecursor __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

    public float Correlations(int j) { int o = __p.__offset(4); return o != 0 ? __p.bb.GetFloat(__p.__vector(o) + j * 4) : (float)0; }
    public int CorrelationsLength { get { int o = __p.__offset(4); return o != 0 ? __p.__vector_len(o) : 0; } }
#if ENABLE_SPAN_T
    public Span<float> GetCorrelationsBytes() { return __p.__vector_as_span<float>(4); }
#else
    public ArraySegment<byte>? GetCorrelationsBytes() { return __p.__vector_as_arraysegment(4); }
#endif
    public float[] GetCorrelationsArray() { return __p.__vector_as_array<float>(4); }
    public float Areas(int j) { int o = __p.__offset(6); return o != 0 ? __p.bb.GetFloat(__p.__vector(o) + j * 4) : (float)0; }
    public int AreasLength { get { int o = __p.__offset(6); return o != 0 ? __p.__vector_len(o) : 0; } }
#if ENABLE_SPAN_T
    public Span<float> GetAreasBytes() { return __p.__vector_as_span<float>(6); }
#else
    public ArraySegment<byte>? GetAreasBytes() { return __p.__vector_as_arraysegment(6); }
#endif
    public float[] GetAreasArray() { return __p.__vector_as_array<float>(6); }
    public float TransitionsMz(int j) { int o = __p.__offset(8); return o != 0 ? __p.bb.GetFloat(__p.__vector(o) + j * 4) : (float)0; }
    public int TransitionsMzLength { get { int o = __p.__offset(8); return o != 0 ? __p.__vector_len(o) : 0; } }
#if ENABLE_SPAN_T
    public Span<float> GetTransitionsMzBytes() { return __p.__vector_as_span<float>(8); }
#else
    public ArraySegment<byte>? GetTransitionsMzBytes() { return __p.__vector_as_arraysegment(8); }
#endif
    public float[] GetTransitionsMzArray() { return __p.__vector_as_array<float>(8); }
    public int NumTransitions { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
    public int NumNeighbors { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
    public float IsolationWidth { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0; } }
    public string Name { get { int o = __p.__offset(16); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
#if ENABLE_SPAN_T
    public Span<byte> GetNameBytes() { return __p.__vector_as_span<byte>(16); }
#else
    public ArraySegment<byte>? GetNameBytes() { return __p.__vector_as_arraysegment(16); }
#endif
    public byte[] GetNameArray() { return __p.__vector_as_array<byte>(16); }

    public static Offset<FBTDIAPrecursor> CreateFBTDIAPrecursor(FlatBufferBuilder builder,
        VectorOffset correlationsOffset = default(VectorOffset),
        VectorOffset areasOffset = default(VectorOffset),
        VectorOffset transitions_mzOffset = default(VectorOffset),
        int num_transitions = 0,
        int num_neighbors = 0,
        float isolation_width = 0.0f,
        StringOffset nameOffset = default(StringOffset)) {
      builder.StartTable(7);
      FBTDIAPrecursor.AddName(builder, nameOffset);
      FBTDIAPrecursor.AddIsolationWidth(builder, isolation_width);
      FBTDIAPrecursor.AddNumNeighbors(builder, num_neighbors);
      FBTDIAPrecursor.AddNumTransitions(builder, num_transitions);
      FBTDIAPrecursor.AddTransitionsMz(builder, transitions_mzOffset);
      FBTDIAPrecursor.AddAreas(builder, areasOffset);
      FBTDIAPrecursor.AddCorrelations(builder, correlationsOffset);
      return FBTDIAPrecursor.EndFBTDIAPrecursor(builder);
    }

    public static void StartFBTDIAPrecursor(FlatBufferBuilder builder) { builder.StartTable(7); }
    public static void AddCorrelations(FlatBufferBuilder builder, VectorOffset correlationsOffset) { builder.AddOffset(0, correlationsOffset.Value, 0); }
    public static VectorOffset CreateCorrelationsVector(FlatBufferBuilder builder, float[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddFloat(data[i]); return builder.EndVector(); }
    public static VectorOffset CreateCorrelationsVectorBlock(FlatBufferBuilder builder, float[] data) { builder.StartVector(4, data.Length, 4); builder.Add(data); return builder.EndVector(); }
    public static void StartCorrelationsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
    public static void AddAreas(FlatBufferBuilder builder, VectorOffset areasOffset) { builder.AddOffset(1, areasOffset.Value, 0); }
    public static VectorOffset CreateAreasVector(FlatBufferBuilder builder, float[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddFloat(data[i]); return builder.EndVector(); }
    public static VectorOffset CreateAreasVectorBlock(FlatBufferBuilder builder, float[] data) { builder.StartVector(4, data.Length, 4); builder.Add(data); return builder.EndVector(); }
    public static void StartAreasVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
    public static void AddTransitionsMz(FlatBufferBuilder builder, VectorOffset transitionsMzOffset) { builder.AddOffset(2, transitionsMzOffset.Value, 0); }
    public static VectorOffset CreateTransitionsMzVector(FlatBufferBuilder builder, float[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddFloat(data[i]); return builder.EndVector(); }
    public static VectorOffset CreateTransitionsMzVectorBlock(FlatBufferBuilder builder, float[] data) { builder.StartVector(4, data.Length, 4); builder.Add(data); return builder.EndVector(); }
    public static void StartTransitionsMzVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
    public static void AddNumTransitions(FlatBufferBuilder builder, int numTransitions) { builder.AddInt(3, numTransitions, 0); }
    public static void AddNumNeighbors(FlatBufferBuilder builder, int numNeighbors) { builder.AddInt(4, numNeighbors, 0); }
    public static void AddIsolationWidth(FlatBufferBuilder builder, float isolationWidth) { builder.AddFloat(5, isolationWidth, 0.0); }
    public static void AddName(FlatBufferBuilder builder, StringOffset nameOffset) { builder.AddOffset(6, nameOffset.Value, 0); }
    public static Offset<FBTDIAPrecursor> EndFBTDIAPrecursor(FlatBufferBuilder builder) {
      int o = builder.EndTable();
      return new Offset<FBTDIAPrecursor>(o);
    }
  };
}
