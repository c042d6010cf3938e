// Stand-in for Telerik Reporting (Telerik.Reporting), which no package registry here serves and
// which is a report renderer, not rebuilt here. It holds just the members that the reports of this
// program use, so that a report constructs, takes its parameter values and runs its NeedDataSource
// code: ReportProcessor.RenderReport raises NeedDataSource and lays nothing out; its document is
// empty.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting.Drawing
{
    public enum UnitType
    {
        Pixel,
        Point,
        Inch
    }

    public struct Unit
    {
        public Unit(double value, UnitType type)
        {
            Value = value;
            Type = type;
        }

        public double Value { get; private set; }
        public UnitType Type { get; private set; }

        public static Unit Inch(double value) { return new Unit(value, UnitType.Inch); }
        public static Unit Pixel(double value) { return new Unit(value, UnitType.Pixel); }
        public static Unit Point(double value) { return new Unit(value, UnitType.Point); }
    }

    public struct SizeU
    {
        public SizeU(Unit width, Unit height)
        {
            Width = width;
            Height = height;
        }

        public Unit Width { get; private set; }
        public Unit Height { get; private set; }
    }

    public struct PointU
    {
        public PointU(Unit x, Unit y)
        {
            X = x;
            Y = y;
        }

        public Unit X { get; private set; }
        public Unit Y { get; private set; }
    }

    public enum BorderType { None, Solid }
    public enum HorizontalAlign { Left, Center, Right }
    public enum VerticalAlign { Top, Middle, Bottom }
    public enum ImageSizeMode { AutoSize, Stretch, ScaleProportional }

    public class MarginsU
    {
        public Unit Left { get; set; }
        public Unit Right { get; set; }
        public Unit Top { get; set; }
        public Unit Bottom { get; set; }
    }

    /// <summary>A value of each side of a box, of which the reports set the default.</summary>
    public class Sides<T>
    {
        public T Default { get; set; }
    }

    public class Font
    {
        public bool Bold { get; set; }
        public Unit Size { get; set; }
    }

    public class Padding
    {
        public Unit Left { get; set; }
    }

    public class Style
    {
        public Style()
        {
            BorderColor = new Sides<Color>();
            BorderStyle = new Sides<BorderType>();
            BorderWidth = new Sides<Unit>();
            Font = new Font();
            Padding = new Padding();
        }

        public Color BackgroundColor { get; set; }
        public Sides<Color> BorderColor { get; private set; }
        public Sides<BorderType> BorderStyle { get; private set; }
        public Sides<Unit> BorderWidth { get; private set; }
        public Color Color { get; set; }
        public Font Font { get; private set; }
        public Padding Padding { get; private set; }
        public HorizontalAlign TextAlign { get; set; }
        public VerticalAlign VerticalAlign { get; set; }
    }
}

namespace Telerik.Reporting.Data
{
    public class Grouping
    {
        public Grouping(string expression)
        {
            Expression = expression;
        }

        public string Expression { get; private set; }
    }
}

namespace Telerik.Reporting
{
    public class ItemCollection<T> : List<T>
    {
    }

    public class ReportItemBase
    {
        public ReportItemBase()
        {
            Name = string.Empty;
            Style = new Style();
            Items = new ItemCollection<ReportItemBase>();
        }

        public string Name { get; set; }
        public string StyleName { get; set; }
        public PointU Location { get; set; }
        public SizeU Size { get; set; }
        public Style Style { get; private set; }
        public ItemCollection<ReportItemBase> Items { get; private set; }
    }

    public class ReportItem : ReportItemBase
    {
    }

    public class TextBox : ReportItem
    {
        public string Value { get; set; }
        public string Format { get; set; }
    }

    public class PictureBox : ReportItem
    {
        public object Value { get; set; }
        public string MimeType { get; set; }
        public ImageSizeMode Sizing { get; set; }
    }

    public class TableBodyColumn
    {
        public TableBodyColumn(Unit width)
        {
            Width = width;
        }

        public Unit Width { get; private set; }
    }

    public class TableBodyRow
    {
        public TableBodyRow(Unit height)
        {
            Height = height;
        }

        public Unit Height { get; private set; }
    }

    public class TableBody
    {
        readonly Dictionary<KeyValuePair<int, int>, ReportItem> cells = new Dictionary<KeyValuePair<int, int>, ReportItem>();

        public TableBody()
        {
            Columns = new List<TableBodyColumn>();
            Rows = new List<TableBodyRow>();
        }

        public List<TableBodyColumn> Columns { get; private set; }
        public List<TableBodyRow> Rows { get; private set; }

        public void SetCellContent(int rowIndex, int columnIndex, ReportItem item)
        {
            cells[new KeyValuePair<int, int>(rowIndex, columnIndex)] = item;
        }
    }

    public class TableGroup
    {
        public TableGroup()
        {
            Grouping = new ItemCollection<Data.Grouping>();
        }

        public string Name { get; set; }
        public ReportItemBase ReportItem { get; set; }
        public ItemCollection<Data.Grouping> Grouping { get; private set; }
    }

    public class Table : ReportItem
    {
        public Table()
        {
            Body = new TableBody();
            ColumnGroups = new ItemCollection<TableGroup>();
            RowGroups = new ItemCollection<TableGroup>();
        }

        public TableBody Body { get; private set; }
        public ItemCollection<TableGroup> ColumnGroups { get; private set; }
        public ItemCollection<TableGroup> RowGroups { get; private set; }
    }

    public class PageHeaderSection : ReportItemBase
    {
        public Unit Height { get; set; }
        public bool PrintOnLastPage { get; set; }
    }

    public class DetailSection : ReportItemBase
    {
        public Unit Height { get; set; }
    }

    public enum ReportParameterType
    {
        String,
        Integer,
        Float,
        DateTime,
        Boolean
    }

    public class ReportParameter
    {
        public string Name { get; set; }
        public ReportParameterType Type { get; set; }
        public object Value { get; set; }
    }

    public class ReportParameterCollection : List<ReportParameter>
    {
        public void Add(string name, ReportParameterType type, object value)
        {
            Add(new ReportParameter { Name = name, Type = type, Value = value });
        }

        public ReportParameter this[string name]
        {
            get { return Find(parameter => parameter.Name == name); }
        }
    }

    public class PageSettings
    {
        public PageSettings()
        {
            Margins = new MarginsU();
        }

        public bool Landscape { get; set; }
        public MarginsU Margins { get; private set; }
        public SizeU PaperSize { get; set; }
        public PaperKind PaperKind { get; set; }
    }

    public class Report : ReportItemBase, ISupportInitialize
    {
        public Report()
        {
            PageSettings = new PageSettings();
            ReportParameters = new ReportParameterCollection();
        }

        public PageSettings PageSettings { get; private set; }
        public ReportParameterCollection ReportParameters { get; private set; }
        public Unit Width { get; set; }

        /// <summary>Raised when the report is processed, after its parameter values are set.</summary>
        public event EventHandler NeedDataSource;

        internal void OnNeedDataSource()
        {
            EventHandler handler = NeedDataSource;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class ReportSource
    {
    }

    public class InstanceReportSource : ReportSource
    {
        public Report ReportDocument { get; set; }
    }
}

namespace Telerik.Reporting.Processing
{
    public class RenderingResult
    {
        public byte[] DocumentBytes { get; internal set; }
    }

    /// <summary>
    /// Telerik Reporting's ReportProcessor renders any kind of ReportSource into the format asked
    /// for, while this stub's RenderReport casts the source to InstanceReportSource, so any other
    /// kind of source throws an InvalidCastException. It also ignores the format and deviceInfo
    /// arguments.
    /// </summary>
    public class ReportProcessor
    {
        /// <summary>
        /// Processes the report: raises its NeedDataSource. No renderer stands behind this
        /// stand-in, so the document is empty.
        /// </summary>
        public RenderingResult RenderReport(string format, ReportSource reportSource, Hashtable deviceInfo)
        {
            ((InstanceReportSource)reportSource).ReportDocument.OnNeedDataSource();
            return new RenderingResult { DocumentBytes = new byte[0] };
        }
    }
}
