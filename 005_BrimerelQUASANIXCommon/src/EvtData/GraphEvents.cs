/*
 * Defines the serializable messages that describe a graph: a shared base carries the graph index,
 * and each subclass carries one aspect of that graph. The aspects are start, axis ranges and
 * types, layout, plotted points, title, axis and legend text, annotations, tooltip regions, trace
 * styling, saving and end. Points, legend text, annotations and trace setup carry an integer trace
 * index, so several traces can share one graph. Each type is a WCF data contract, and only members
 * marked DataMember travel. Constructor defaults apply only to objects built in code, because
 * DataContractSerializer does not run constructors when it deserializes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{

    /// <summary>
    /// The KnownType list lets DataContractSerializer rebuild any listed subclass from data
    /// declared as GraphDataBase. A new subclass sent through a base-typed member must be added
    /// here, or deserialization of that subclass fails.
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(GraphStartData))]
    [KnownType(typeof(GraphInitData))]
    [KnownType(typeof(GraphLayoutData))]
    [KnownType(typeof(GraphPlotData))]
    [KnownType(typeof(GraphTitleData))]
    [KnownType(typeof(GraphAxesTextData))]
    [KnownType(typeof(GraphLegendTextData))]
    [KnownType(typeof(GraphAnnotationData))]
    [KnownType(typeof(GraphEndData))]
    [KnownType(typeof(GraphSaveData))]
    [KnownType(typeof(GraphTraceInitData))]
    [KnownType(typeof(GraphTooltipData))]
    [KnownType(typeof(GraphActiveGraphData))]
    public class GraphDataBase : QUASANIXEventData
    {
        /// <summary>
        /// Index of the graph that the message applies to. Every subclass inherits it, and most
        /// constructors set it to 0 unless they are given an id.
        /// </summary>
        [DataMember]
        public int GraphIdx { get; set; }

        public GraphDataBase()
            : base()
        {
        }
    }


    [Serializable]
    [DataContract]
    public class GraphStartData : GraphDataBase
    {
        /// <summary>
        /// When no graph id is given, the message targets graph 0.
        /// </summary>
        public GraphStartData()
            : base()
        {
            GraphIdx = 0;
        }

        /// <summary>
        /// The graphID argument becomes GraphIdx, so the start message names the graph it opens.
        /// </summary>
        public GraphStartData(int graphID)
            : base()
        {
            GraphIdx = graphID;
        }

        [DataMember]
        public bool RecordToDB { get; set; }

        [DataMember]
        public String Type { get; set; }

        [DataMember]
        public String Name { get; set; }

    }

    [Serializable]
    [DataContract]
    public class GraphInitData : GraphDataBase
    {
        [DataMember]
        public float XMin { get; set; }

        [DataMember]
        public float XMax { get; set; }

        [DataMember]
        public float YMin { get; set; }

        [DataMember]
        public float YMax { get; set; }

        [DataMember]
        public LegendLocations LegendLocation { get; set; }

        [DataMember]
        public AxisType XAxisType { get; set; }

        [DataMember]
        public AxisType YAxisType { get; set; }

        [DataMember]
        public AxisDataType XAxisDataType { get; set; }

        /// <summary>
        /// Starts with an all-zero axis range, linear X and Y axes, numeric X data and an
        /// unrestricted legend location. Callers set real limits after construction.
        /// </summary>
        public GraphInitData()
            : base()
        {
            XMin = 0;
            YMin = 0;
            XMax = 0;
            YMax = 0;
            LegendLocation = LegendLocations.Any;
            GraphIdx = 0;
            XAxisType = AxisType.Linear;
            YAxisType = AxisType.Linear;
            XAxisDataType = AxisDataType.Numeric;
        }
    }

    /// <summary>
    /// Describes a rectangular region, XStart to XEnd by YStart to YEnd, on a graph together with
    /// the tooltip text for that region. Both strings start empty rather than null.
    /// </summary>
    [DataContract]
    public class GraphTooltipData : GraphDataBase
    {
        [DataMember]
        public double XStart { get; set; }

        [DataMember]
        public double XEnd { get; set; }

        [DataMember]
        public double YStart { get; set; }

        [DataMember]
        public double YEnd { get; set; }

        [DataMember]
        public String Tooltip { get; set; }

        [DataMember]
        public String RowIndexFinder { get; set; }

        public GraphTooltipData()
            : base()
        {
            GraphIdx = 0;
            XStart = 0;
            XEnd = 0;
            YStart = 0;
            YEnd = 0;
            Tooltip = String.Empty;
            RowIndexFinder = String.Empty;
        }
    }


    [Serializable]
    [DataContract]
    public class GraphPlotData : GraphDataBase
    {

        /// <summary>
        /// Each point carries its own traceIdx, so one message can hold points for several traces
        /// of the same graph.
        /// </summary>
        [DataMember]
        public List<Point> GraphPoints { get; set; }

        /// <summary>
        /// The list is created here only for objects built in code. A deserialized instance holds
        /// whatever list the data carried.
        /// </summary>
        public GraphPlotData()
            : base()
        {
            GraphIdx = 0;
            GraphPoints = new List<Point>();
        }

        public GraphPlotData(int graphID)
            : base()
        {
            GraphIdx = graphID;
            GraphPoints = new List<Point>();
        }
    }

    /// <summary>
    /// One plotted value, stored as public fields. The x and y coordinates are doubles, and
    /// traceIdx selects the trace.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Point
    {
        [DataMember]
        public double x;

        [DataMember]
        public double y;

        [DataMember]
        public int traceIdx;

        /// <summary>
        /// The upper and lower error values are nullable, so a point without error bars leaves them
        /// null.
        /// </summary>
        [DataMember]
        public double? yErrorHigh;

        [DataMember]
        public double? yErrorLow;

        /// <summary>
        /// Optional date and time form of the X value. It is null when the point has only a numeric
        /// x.
        /// </summary>
        [DataMember]
        public DateTime? xDateTime;
    }

    [Serializable]
    [DataContract]
    public class GraphTitleData : GraphDataBase
    {
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// The title defaults to the text "Undefined" instead of null or empty.
        /// </summary>
        public GraphTitleData()
            : base()
        {
            GraphIdx = 0;
            Title = "Undefined";
        }
    }

    [Serializable]
    [DataContract]
    public class GraphAxesTextData : GraphDataBase
    {
        [DataMember]
        public string AxisXText { get; set; }

        [DataMember]
        public string AxisYText { get; set; }

        public GraphAxesTextData()
            : base()
        {
            GraphIdx = 0;
            AxisXText = "Undefined";
            AxisYText = "Undefined";
        }

    }

    [Serializable]
    [DataContract]
    public class GraphLegendTextData : GraphDataBase
    {
        [DataMember]
        public string LegendText { get; set; }

        [DataMember]
        public int TraceIdx { get; set; }

        public GraphLegendTextData()
            : base()
        {
            GraphIdx = 0;
            TraceIdx = 0;
            LegendText = "Undefined";
        }
    }

    [Serializable]
    [DataContract]
    public class GraphAnnotationData : GraphDataBase
    {
        [DataMember]
        public double X { get; set; }

        [DataMember]
        public double Y { get; set; }

        [DataMember]
        public string AnnotationText { get; set; }

        [DataMember]
        public int TraceIdx { get; set; }

        public GraphAnnotationData()
            : base()
        {
            GraphIdx = 0;
            TraceIdx = 0;
            X = 0;
            Y = 0;
            AnnotationText = "Undefined";
        }
    }

    [Serializable]
    [DataContract]
    public class GraphEndData : GraphDataBase
    {
        public GraphEndData()
            : base()
        {
            GraphIdx = 0;
        }

        public GraphEndData(int graphID)
            : base()
        {
            GraphIdx = graphID;
        }

    }

    [Serializable]
    [DataContract]
    public class GraphLayoutData : GraphDataBase
    {
        [DataMember]
        public int NoOfGraphs { get; set; }

        [DataMember]
        public bool DualGraphs { get; set; }

        [DataMember]
        public int GraphDestination { get; set; }

        /// <summary>
        /// Layout defaults to zero graphs, no dual graphs and destination 0.
        /// </summary>
        public GraphLayoutData()
            : base()
        {
            NoOfGraphs = 0;
            DualGraphs = false;
            GraphDestination = 0;
        }
    }

    /// <summary>
    /// Carries nothing beyond the inherited GraphIdx, which names the graph that is made active.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GraphActiveGraphData : GraphDataBase
    {
        public GraphActiveGraphData()
            : base()
        {
        }
    }

    [Serializable]
    [DataContract]
    public class GraphSaveData : GraphDataBase
    {
        /// <summary>
        /// These private fields are data members, so they serialize even though the public
        /// properties below are read-only.
        /// </summary>
        [DataMember]
        private string fileName;
        [DataMember]
        private int fileId;
        [DataMember]
        private bool append;

        /// <summary>
        /// The activeGraph argument becomes GraphIdx. With no parameterless constructor, code must
        /// supply all four values when it builds this message.
        /// </summary>
        public GraphSaveData(string sName, int fileId, bool bAppend, int activeGraph)
            : base()
        {
            this.fileName = sName;
            this.fileId = fileId;
            this.append = bAppend;
            this.GraphIdx = activeGraph;
        }

        public string FileName { get { return fileName; } }
        public int FileId { get { return fileId; } }
        public bool Append { get { return append; } }
    }


    /// <summary>
    /// Without a constructor, Color, LineData and MarkerData start as null and the numeric fields
    /// start at 0 until a caller sets them.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GraphTraceInitData : GraphDataBase
    {
        [DataMember]
        public int TraceIdx { get; set; }

        [DataMember]
        public TraceType TraceType { get; set; }

        [DataMember]
        public GraphColor Color { get; set; }

        [DataMember]
        public GraphLineData LineData { get; set; }

        [DataMember]
        public GraphMarkerData MarkerData { get; set; }

        [DataMember]
        public int Thickness { get; set; }

        [DataMember]
        public bool XDataPointsNotInOrder { get; set; }


    }

    [Serializable]
    [DataContract]
    public class GraphLineData
    {
        [DataMember]
        public LineType Type { get; set; }
    }

    [Serializable]
    [DataContract]
    public class GraphMarkerData
    {
        [DataMember]
        public MarkerType Type { get; set; }

        [DataMember]
        public int Width { get; set; }

        [DataMember]
        public int Height { get; set; }

        [DataMember]
        public bool Fill { get; set; }

        [DataMember]
        public int Thickness { get; set; }
    }

    /// <summary>
    /// Each colour channel is a byte, which limits it to 0–255.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GraphColor
    {
        [DataMember]
        public byte R { get; set; }

        [DataMember]
        public byte G { get; set; }

        [DataMember]
        public byte B { get; set; }
    }
}
