using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Studio.WPFChartControls
{
    /// <summary>
    /// The series, labels and bar settings that the WPF bar chart draws.
    /// </summary>
    public class DataCollectionBar
    {
        public enum BarTypeEnum
        {
            Vertical,
            Horizontal,
            Stacked
        }
        public List<DataSeriesBar> DataList { get; } = new List<DataSeriesBar>();
        /// <summary>
        /// Slot k of the category axis is labelled LabelList[k-1].
        /// </summary>
        public List<string> LabelList { get; } = new List<string>();
        public BarTypeEnum BarType { get; set; } = BarTypeEnum.Vertical;
        /// <summary>
        /// 0 fills the bars flat, 1 with a gradient of their colour.
        /// </summary>
        public int ChartStyle { get; set; }
        public bool ShowDataValue { get; set; }
    }

    /// <summary>
    /// One series: its points (X the slot, Y the value) and the line that the pareto grid draws
    /// through it.
    /// </summary>
    public class DataSeries
    {
        public enum LinePatternEnum
        {
            Solid,
            Dash,
            Dot,
            DashDot,
            None
        }
        public Brush LineColor { get; set; } = Brushes.Black;
        public LinePatternEnum LinePattern { get; set; } = LinePatternEnum.Solid;
        public double LineThickness { get; set; } = 1;
        public Polyline LineSeries { get; } = new Polyline();
        public Symbols Symbols { get; } = new Symbols();
    }

    public class DataSeriesBar : DataSeries
    {
        public Brush BorderColor { get; set; } = Brushes.Black;
        /// <summary>
        /// The fill of a bar whose ColorList entry is blank.
        /// </summary>
        public Brush FillColor { get; set; } = Brushes.Green;
        /// <summary>
        /// The share of a slot that the bars of one slot take.
        /// </summary>
        public double BarWidth { get; set; } = 0.8;
        public List<string> ColorList { get; } = new List<string>();
        /// <summary>
        /// Reference lines, each "value,label,colour,Pattern,thickness".
        /// </summary>
        public List<string> RefLineList { get; } = new List<string>();
    }

    /// <summary>
    /// The point markers of a series; nothing draws them.
    /// </summary>
    public class Symbols
    {
        public enum SymbolTypeEnum
        {
            None
        }
        public SymbolTypeEnum SymbolType { get; set; }
    }

    /// <summary>
    /// The axes, grid, titles and colours of the WPF bar chart. X runs over the slots Xmin+1 to
    /// Xmax, Y over the values Ymin to Ymax.
    /// </summary>
    public class ChartStyleGridlines
    {
        public enum GridlinePatternEnum
        {
            Solid,
            Dash,
            Dot,
            DashDot
        }
        public double Xmin { get; set; }
        public double Xmax { get; set; } = 1;
        public double Ymin { get; set; }
        public double Ymax { get; set; } = 1;
        public double XTick { get; set; } = 1;
        public double YTick { get; set; } = 1;
        /// <summary>
        /// A gridline at each value tick.
        /// </summary>
        public bool IsXGrid { get; set; }
        /// <summary>
        /// A gridline at each slot.
        /// </summary>
        public bool IsYGrid { get; set; }
        /// <summary>
        /// The running percentage line of each series against a 0 to 100 % axis on the right.
        /// </summary>
        public bool ParetoGrid { get; set; }
        public string Title { get; set; } = "";
        public string TitleFont { get; set; } = "Black,White,Arial,14,None";
        public string XLabel { get; set; } = "";
        public string YLabel { get; set; } = "";
        public string LabelFont { get; set; } = "Black,White,Arial,10,None";
        /// <summary>
        /// The decimals of the values and tick labels; blank prints the number as it is.
        /// </summary>
        public string DecimalPoints { get; set; } = "";
        public GridlinePatternEnum GridlinePattern { get; set; } = GridlinePatternEnum.Dot;
        public Brush GridlineColor { get; set; } = Brushes.LightGray;
        public Brush GridBackColor { get; set; } = Brushes.White;
        public Brush ChartBorderColor { get; set; } = Brushes.Black;
    }
}
