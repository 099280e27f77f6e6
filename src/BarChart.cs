/*
 * Wraps a WPF bar chart in a Windows Forms control. Callers load rows of label, value, colour and
 * group into an in-memory table, set style properties as strings and numbers, and then call Draw.
 * Draw checks the settings with the Validation helper, binds the table's default view with the
 * chosen sort, and hands off to AddData for chart types 0 and 1 or to AddDataGroup for types 2 and
 * up. Both builders clear the WPF chart, copy rows into DataSeriesBar points, fit the Y range and
 * tick, copy the styles across and call DrawChart. A resize of the host reruns the builder when
 * the view has rows, and the int-returning public methods report failures as negative codes
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Studio.ChartControls
{
    /// <summary>
    /// The data and settings live in this control, and the hosted WPF chart only receives them when
    /// a builder runs. Property changes therefore show only after the next Draw or resize.
    /// </summary>
    public class BarChart : UserControl
    {
        #region "Designer"
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Bridges the WPF chart into the Forms control tree. It fills this control, and its
        /// SizeChanged event triggers redraws.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        /// <summary>
        /// Does the rendering. Every builder writes its series, labels and ChartStyle values here
        /// and then calls DrawChart.
        /// </summary>
        private Studio.WPFChartControls.BarChart barChart1;

        /// <summary>
        /// base.Dispose also releases child controls, which includes the host.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the host to fill the control, makes the WPF chart its child, and hooks SizeChanged
        /// and Load. The 400 by 400 sizes are only starting values, because docking resizes the
        /// host.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.barChart1 = new Studio.WPFChartControls.BarChart();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(400, 400);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.barChart1;
            this.elementHost1.SizeChanged += new System.EventHandler(this.elementHost1_SizeChanged);
            // 
            // BarChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.elementHost1);
            this.Name = "BarChart";
            this.Size = new System.Drawing.Size(400, 400);
            this.Load += new System.EventHandler(this.BarChart_Load);
            this.ResumeLayout(false);
        }
        #endregion

        #region "Enums"
        /// <summary>
        /// Controls how AddData trims the bar list. None keeps every row. RestrictPerSamples keeps
        /// the first RestrictDataValue rows and sums the rest into one bar. RestrictPerValue keeps
        /// rows at or above RestrictDataValue and sums the rest. AddDataGroup does not read this
        /// mode.
        /// </summary>
        public enum RestrictDataModes : int
        {
            None = 0,
            RestrictPerSamples = 1,
            RestrictPerValue = 2,
        }
        /// <summary>
        /// The sort Draw applies to the view, used only when ChartType is 0. None clears any
        /// earlier sort.
        /// </summary>
        public enum SortModes : int
        {
            None = 0,
            LabelAsc = 1,
            LabelDesc = 2,
            DataAsc = 3,
            DataDesc = 4,
        }
        #endregion

        #region "Fields"
        /// <summary>
        /// Holds the data rows. The constructor gives it the columns Label, Data, Color and Group
        /// in that order, and every Rows.Add call in this class passes values in the same order.
        /// Ungrouped rows carry an empty Group.
        /// </summary>
        private DataTable _dt = new DataTable();
        /// <summary>
        /// The view the builders read. It starts detached from _dt, and Draw replaces it with
        /// _dt.DefaultView.
        /// </summary>
        private DataView _dv = new DataView();
        /// <summary>
        /// Colour settings are stored as text. Draw checks them with ValidateARGB, and the builders
        /// turn all but the chart background into WPF brushes through ColorConverter, so a value
        /// must pass both. The chart background is handed over as text.
        /// </summary>
        private string _chartbackcolor = "White";
        private string _gridbackcolor = "White";
        private string _barcolor = "Green";
        private string _paretolinecolor = "Red";
        private string _chartbordercolor = "Black";
        private string _gridlinecolor = "LightGray";
        /// <summary>
        /// The number of Y intervals the builders split the axis into. Zero or less gives a single
        /// tick spanning the range and clears IsXGrid.
        /// </summary>
        private int _gridxdivision = 4;
        /// <summary>
        /// A comma-separated font description passed straight to the chart. Draw checks the title
        /// font with ValidateCSVFont.
        /// </summary>
        private string _titlefont = "Black,White,Arial,14,None";
        private string _labelfont = "Black,White,Arial,10,None";
        private string _title = "";
        private string _xlabel = "";
        private string _ylabel = "";
        /// <summary>
        /// Kept as text so that blank means unset. Draw rejects a non-blank value that fails
        /// ValidateInteger.
        /// </summary>
        private string _decimalpoints = "";
        /// <summary>
        /// The label AddData gives to the bar that sums the rows a restrict mode leaves out.
        /// </summary>
        private string _restrictdatalabel = "Others";
        /// <summary>
        /// Copied to DataCollection.ChartStyle on each build. Draw checks it with
        /// ValidateBarChartStylesModes.
        /// </summary>
        private int _chartstyle = 1;
        /// <summary>
        /// As the builders' switches set it: 0 is vertical, 1 is vertical with ParetoGrid, 2 is
        /// vertical per group, 3 is horizontal and 4 is stacked. Values of 2 and above go through
        /// AddDataGroup.
        /// </summary>
        private int _charttype = 0;
        private bool _showdatavalue = true;
        private SortModes _sortmode = SortModes.None;
        private RestrictDataModes _restrictdatamode = RestrictDataModes.None;
        /// <summary>
        /// When true, the builders fit the Y range to the data and write it back into _ymax and
        /// _ymin. When false, they use _ymax and _ymin as given.
        /// </summary>
        private bool _yauto = true;
        private double _ymax = 100;
        private double _ymin = 0;
        /// <summary>
        /// A row count for RestrictPerSamples or a threshold for RestrictPerValue. In both cases it
        /// is compared as a double.
        /// </summary>
        private double _restrictdatavalue = 0;
        /// <summary>
        /// Reference lines as strings built by InsertRefLine. They stay until RemoveRefLines is
        /// called and are added to a series on every build.
        /// </summary>
        private List<string> _reflinelist = new List<string>();
        /// <summary>
        /// Every check in this class treats a return of 0 from this helper as a failed value.
        /// </summary>
        private Studio.ChartControls.General.Validation _val = new Studio.ChartControls.General.Validation();
        #endregion

        #region "Public Property"
        /// <summary>
        /// An empty string is ignored and the previous font is kept. Other values are not checked
        /// until Draw.
        /// </summary>
        public string TitleFont
        {
            get
            {
                return _titlefont;
            }
            set
            {
                if (value != "")
                {
                    _titlefont = value;
                }
            }
        }
        /// <summary>
        /// Ignores an empty string, as TitleFont does. The value goes to ChartStyle.LabelFont on
        /// each build.
        /// </summary>
        public string LabelFont
        {
            get
            {
                return _labelfont;
            }
            set
            {
                if (value != "")
                {
                    _labelfont = value;
                }
            }
        }
        /// <summary>
        /// Stored as given. Unlike the colour and font properties, an empty value is accepted here.
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
            }
        }
        /// <summary>
        /// Stored as given, empty included, and copied to ChartStyle.XLabel on every build. YLabel
        /// works the same way.
        /// </summary>
        public string XLabel
        {
            get
            {
                return _xlabel;
            }
            set
            {
                _xlabel = value;
            }
        }
        public string YLabel
        {
            get
            {
                return _ylabel;
            }
            set
            {
                _ylabel = value;
            }
        }
        /// <summary>
        /// Empty strings are ignored, so a colour can be replaced but never cleared.
        /// </summary>
        public string ChartBackColor
        {
            get
            {
                return _chartbackcolor;
            }
            set
            {
                if (value != "")
                {
                    _chartbackcolor = value;
                }
            }
        }
        public string ChartBorderColor
        {
            get
            {
                return _chartbordercolor;
            }
            set
            {
                if (value != "")
                {
                    _chartbordercolor = value;
                }
            }
        }
        /// <summary>
        /// Sets the fill brush of every bar series. Each row's own Color goes into the series
        /// ColorList alongside it.
        /// </summary>
        public string BarColor
        {
            get
            {
                return _barcolor;
            }
            set
            {
                if (value != "")
                {
                    _barcolor = value;
                }
            }
        }
        /// <summary>
        /// Sets the line brush of every series, whatever the chart type.
        /// </summary>
        public string ParetoLineColor
        {
            get
            {
                return _paretolinecolor;
            }
            set
            {
                if (value != "")
                {
                    _paretolinecolor = value;
                }
            }
        }
        public string GridLineColor
        {
            get
            {
                return _gridlinecolor;
            }
            set
            {
                if (value != "")
                {
                    _gridlinecolor = value;
                }
            }
        }
        public string GridBackColor
        {
            get
            {
                return _gridbackcolor;
            }
            set
            {
                if (value != "")
                {
                    _gridbackcolor = value;
                }
            }
        }
        /// <summary>
        /// Any int is stored. Draw checks it with ValidateInteger, and the builders treat zero or
        /// less as having no divisions.
        /// </summary>
        public int GridXDivision
        {
            get
            {
                return _gridxdivision;
            }
            set
            {
                _gridxdivision = value;
            }
        }
        /// <summary>
        /// Setting this alone redraws nothing. It picks the builder and the bar layout at the next
        /// Draw or resize.
        /// </summary>
        public int ChartType
        {
            get
            {
                return _charttype;
            }
            set
            {
                _charttype = value;
            }
        }
        public int ChartStyle
        {
            get
            {
                return _chartstyle;
            }
            set
            {
                _chartstyle = value;
            }
        }
        /// <summary>
        /// After an auto-ranged build, YMax and YMin read back the fitted range. Turning YAuto off
        /// afterwards therefore keeps that range.
        /// </summary>
        public bool YAuto
        {
            get
            {
                return _yauto;
            }
            set
            {
                _yauto = value;
            }
        }
        /// <summary>
        /// Used only while YAuto is false, because an auto build overwrites it.
        /// </summary>
        public double YMax
        {
            get
            {
                return _ymax;
            }
            set
            {
                _ymax = value;
            }
        }
        public double YMin
        {
            get
            {
                return _ymin;
            }
            set
            {
                _ymin = value;
            }
        }
        public string DecimalPoints
        {
            get
            {
                return _decimalpoints;
            }
            set
            {
                _decimalpoints = value;
            }
        }
        public bool ShowDataValue
        {
            get
            {
                return _showdatavalue;
            }
            set
            {
                _showdatavalue = value;
            }
        }
        /// <summary>
        /// Exposed as an int and cast to the enum without a range check. Draw rejects any value
        /// that ValidateRestrictDataModes refuses.
        /// </summary>
        public int RestrictDataMode
        {
            get
            {
                return (int)_restrictdatamode;
            }
            set
            {
                _restrictdatamode = (RestrictDataModes)value;
            }
        }
        public string RestrictDataLabel
        {
            get
            {
                return _restrictdatalabel;
            }
            set
            {
                _restrictdatalabel = value;
            }
        }
        /// <summary>
        /// Its meaning depends on RestrictDataMode: it is either a row count or a minimum value.
        /// </summary>
        public double RestrictDataValue
        {
            get
            {
                return _restrictdatavalue;
            }
            set
            {
                _restrictdatavalue = value;
            }
        }
        /// <summary>
        /// Cast to the enum the same way as RestrictDataMode. It only affects ChartType 0.
        /// </summary>
        public int SortMode
        {
            get
            {
                return (int)_sortmode;
            }
            set
            {
                _sortmode = (SortModes)value;
            }
        }
        #endregion

        #region "Private Member"
        /// <summary>
        /// The columns are added after InitializeComponent and before any insert. Their order must
        /// match the Rows.Add calls in the insert methods.
        /// </summary>
        public BarChart()
        {
            InitializeComponent();
            _dt.Columns.Add("Label", typeof(string));
            _dt.Columns.Add("Data", typeof(double));
            _dt.Columns.Add("Color", typeof(string));
            _dt.Columns.Add("Group", typeof(string));
        }
        /// <summary>
        /// Subscribes to the WPF chart's Unloaded event once the Forms control has loaded.
        /// </summary>
        private void BarChart_Load(object sender, EventArgs e)
        {
            barChart1.Unloaded += new System.Windows.RoutedEventHandler(barChart1_Unload);
        }
        /// <summary>
        /// When the WPF chart unloads, this empties the host, detaches the chart and disposes the
        /// host. After that, the control has no working host for the chart.
        /// </summary>
        private void barChart1_Unload(object sender, System.Windows.RoutedEventArgs e)
        {
            elementHost1.Controls.Clear();
            elementHost1.Child = null;
            elementHost1.Dispose();
        }
        /// <summary>
        /// Redraws on every host resize once the view has rows, choosing the builder from the
        /// current ChartType. It skips Draw's checks and reuses the view and sort from the last
        /// Draw. Rows added or removed since then still show, because the default view tracks the
        /// table.
        /// </summary>
        private void elementHost1_SizeChanged(object sender, EventArgs e)
        {
            if (_dv.Count > 0)
            {
                // Sizes the WPF chart to the host first so that the rebuild runs at the new size.
                barChart1.Height = elementHost1.Height;
                barChart1.Width = elementHost1.Width;
                if (_charttype >= 2)
                {
                    AddDataGroup();
                }
                else
                {
                    AddData();
                }
            }
        }
        /// <summary>
        /// Builds one DataSeriesBar for each run of consecutive rows that share a Group, with X
        /// positions counting from 1 inside each run. It then fits the axes, applies the styles and
        /// draws. Example: rows A/g1, B/g1 and C/g2 give series g1 with bars at x 1 and 2 and
        /// series g2 with one bar at x 1. LabelList holds A, B, C and Xmax is 2. Returns
        /// DrawChart's result, or -1 if anything throws.
        /// </summary>
        private int AddDataGroup()
        {
            int intResult = 0;
            try
            {
                double dblI = 0;
                double dblXmax = 0;
                double dblValue = 0;
                string strGroup = "";
                Studio.WPFChartControls.DataSeriesBar ds = null;
                // Clears the previous build's series and labels so that repeated draws and resizes
                // do not pile them up.
                barChart1.DataCollection.DataList.Clear();
                barChart1.DataCollection.LabelList.Clear();
                // Starting at 0 to 1 means the fitted range always contains zero and reaches at
                // least 1 before the auto margin is added.
                barChart1.ChartStyle.Ymax = 1;
                barChart1.ChartStyle.Ymin = 0;
                barChart1.ChartStyle.Xmax = 1;
                barChart1.ChartStyle.Xmin = 0;
                for (int i = 0; i < _dv.Count; i++)
                {
                    // The first row always starts a series, even when its Group is empty, as for
                    // rows added through InsertData or InsertAll.
                    if (ds == null || (string)_dv[i]["Group"] != strGroup)
                    {
                        // A finished series is added only when the next group starts. The last
                        // series is added after the loop.
                        if (ds != null)
                        {
                            barChart1.DataCollection.DataList.Add(ds);
                        }
                        ds = new Studio.WPFChartControls.DataSeriesBar();
                        // Every series gets the same border, fill, width and line styling. Per-row
                        // colours go into ColorList instead.
                        ds.BorderColor = System.Windows.Media.Brushes.Black;
                        ds.FillColor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(_barcolor));
                        ds.BarWidth = 0.8;
                        ds.Symbols.SymbolType = Studio.WPFChartControls.Symbols.SymbolTypeEnum.None;
                        ds.LineColor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(_paretolinecolor));
                        ds.LinePattern = Studio.WPFChartControls.DataSeries.LinePatternEnum.Solid;
                        ds.LineThickness = 2;
                        dblI = 0;
                        strGroup = (string)_dv[i]["Group"];
                    }
                    // dblI is the bar's position inside its group, and dblXmax keeps the largest
                    // position seen.
                    dblI++;
                    dblXmax = Math.Max(dblXmax, dblI);
                    dblValue = (double)_dv[i]["Data"];
                    ds.LineSeries.Points.Add(new System.Windows.Point(dblI, dblValue));
                    // Each row keeps its own Color, which is blank when none was given at insert.
                    ds.ColorList.Add((string)_dv[i]["Color"]);
                    // Labels from all groups go into one shared list, in view order.
                    barChart1.DataCollection.LabelList.Add((string)_dv[i]["Label"]);
                    // The range is widened for every row, using the chart's own Ymax and Ymin as
                    // running extremes.
                    if (dblValue > barChart1.ChartStyle.Ymax)
                    {
                        barChart1.ChartStyle.Ymax = dblValue;
                    }
                    if (dblValue < barChart1.ChartStyle.Ymin)
                    {
                        barChart1.ChartStyle.Ymin = dblValue;
                    }
                }
                if (ds != null)
                {
                    barChart1.DataCollection.DataList.Add(ds);
                }
                // Reference lines are attached only to the last series built.
                for (int i = 0; i < _reflinelist.Count; i++)
                {
                    ds.RefLineList.Add(_reflinelist[i]);
                }
                // With YAuto off, the data-driven range is replaced by the stored YMax and YMin.
                if (_yauto == false)
                {
                    barChart1.ChartStyle.Ymax = _ymax;
                    barChart1.ChartStyle.Ymin = _ymin;
                }
                // Auto mode widens the fitted range by 10 percent at both ends and writes it back,
                // so the YMax and YMin properties then report it. Example: data from -20 to 50
                // gives Ymax 55 and Ymin about -22.
                if (_yauto == true)
                {
                    barChart1.ChartStyle.Ymax = barChart1.ChartStyle.Ymax * 1.1;
                    barChart1.ChartStyle.Ymin = barChart1.ChartStyle.Ymin * 1.1;
                    _ymax = barChart1.ChartStyle.Ymax;
                    _ymin = barChart1.ChartStyle.Ymin;
                }
                if (_gridxdivision > 0)
                {
                    // When the auto range dips below zero, the tick is Ymax divided by
                    // GridXDivision, and Ymin is pushed down to a whole multiple of that tick so
                    // that zero lands on a gridline. Example: Ymax 55, Ymin -22 and four divisions
                    // give YTick 13.75, and Ymin becomes 13.75 times floor(-1.6), which is -27.5.
                    if (_yauto == true && barChart1.ChartStyle.Ymin < 0)
                    {
                        barChart1.ChartStyle.YTick = barChart1.ChartStyle.Ymax / _gridxdivision;
                        barChart1.ChartStyle.Ymin = barChart1.ChartStyle.YTick * Math.Floor(barChart1.ChartStyle.Ymin / barChart1.ChartStyle.YTick);
                    }
                    else
                    {
                        // Otherwise the whole span is split evenly. Ymax 100, Ymin 0 and four
                        // divisions give YTick 25.
                        barChart1.ChartStyle.YTick = (barChart1.ChartStyle.Ymax + Math.Abs(barChart1.ChartStyle.Ymin)) / _gridxdivision;
                    }
                    barChart1.ChartStyle.IsXGrid = true;
                }
                else
                {
                    // With no divisions, the tick is the full span, or Ymax alone when the auto
                    // range dips below zero. In that case Ymin is snapped down in the same way.
                    if (_yauto == true && barChart1.ChartStyle.Ymin < 0)
                    {
                        barChart1.ChartStyle.YTick = barChart1.ChartStyle.Ymax;
                        barChart1.ChartStyle.Ymin = barChart1.ChartStyle.YTick * Math.Floor(barChart1.ChartStyle.Ymin / barChart1.ChartStyle.YTick);
                    }
                    else
                    {
                        barChart1.ChartStyle.YTick = barChart1.ChartStyle.Ymax + Math.Abs(barChart1.ChartStyle.Ymin);
                    }
                    barChart1.ChartStyle.IsXGrid = false;
                }
                // Xmax is the row count of the largest group, since dblI resets for each group.
                barChart1.ChartStyle.Xmax = dblXmax;
                barChart1.ChartStyle.Xmin = 0;
                barChart1.ChartStyle.XTick = 1;
                if (_chartbackcolor != "")
                {
                    barChart1.General_BackColor=_chartbackcolor;
                }
                // Maps ChartType to a bar layout, and only type 1 turns on ParetoGrid. A value
                // outside 0 to 4 matches no case and leaves the previous layout in place.
                switch (_charttype)
                {
                    case 0:
                        {
                            barChart1.DataCollection.BarType = Studio.WPFChartControls.DataCollectionBar.BarTypeEnum.Vertical;
                            barChart1.ChartStyle.ParetoGrid = false;
                            break;
                        }
                    case 1:
                        {
                            barChart1.DataCollection.BarType = Studio.WPFChartControls.DataCollectionBar.BarTypeEnum.Vertical;
                            barChart1.ChartStyle.ParetoGrid = true;
                            break;
                        }
                    case 2:
                        {
                            barChart1.DataCollection.BarType = Studio.WPFChartControls.DataCollectionBar.BarTypeEnum.Vertical;
                            barChart1.ChartStyle.ParetoGrid = false;
                            break;
                        }
                    case 3:
                        {
                            barChart1.DataCollection.BarType = Studio.WPFChartControls.DataCollectionBar.BarTypeEnum.Horizontal;
                            barChart1.ChartStyle.ParetoGrid = false;
                            break;
                        }
                    case 4:
                        {
                            barChart1.DataCollection.BarType = Studio.WPFChartControls.DataCollectionBar.BarTypeEnum.Stacked;
                            barChart1.ChartStyle.ParetoGrid = false;
                            break;
                        }
                }
                // Text, fonts, colours and flags are copied over on every build, so property
                // changes take effect at the next Draw or resize.
                barChart1.ChartStyle.Title = _title;
                barChart1.ChartStyle.TitleFont = _titlefont;
                barChart1.ChartStyle.XLabel = _xlabel;
                barChart1.ChartStyle.YLabel = _ylabel;
                barChart1.ChartStyle.LabelFont = _labelfont;
                barChart1.ChartStyle.IsYGrid = false;
                barChart1.ChartStyle.GridlinePattern = Studio.WPFChartControls.ChartStyleGridlines.GridlinePatternEnum.Dot;
                // ConvertFromString throws on a colour WPF cannot parse, and the catch turns that
                // into -1.
                barChart1.ChartStyle.GridlineColor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(_gridlinecolor));
                barChart1.ChartStyle.GridBackColor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(_gridbackcolor));
                barChart1.ChartStyle.ChartBorderColor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(_chartbordercolor));
                barChart1.DataCollection.ChartStyle = _chartstyle;
                barChart1.DataCollection.ShowDataValue = _showdatavalue;
                barChart1.ChartStyle.DecimalPoints = _decimalpoints;
                // DrawChart's return value is passed up unchanged.
                intResult=barChart1.DrawChart(barChart1.ChartStyle);
                return intResult;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }
        /// <summary>
        /// Builds a single series for chart types 0 and 1, with one bar per view row in view order.
        /// Rows may be folded into one summary bar according to RestrictDataMode. It then fits the
        /// axes, applies the styles and draws. Returns DrawChart's result, or -1 if anything
        /// throws.
        /// </summary>
        private int AddData()
        {
            int intResult=0;
            try
            {
                // dblOthers sums the folded rows. intOthersRow remembers the last folded row so
                // its colour can be reused, and it stays -1 while nothing has been folded.
                double dblOthers = 0;
                int intOthersRow = -1;
                double dblI = 0;
                double dblData = 0;
                barChart1.DataCollection.DataList.Clear();
                barChart1.DataCollection.LabelList.Clear();
                // The single series is filled first, styled after the axes are set, and then added
                // as the only entry in DataList.
                Studio.WPFChartControls.DataSeriesBar ds = new Studio.WPFChartControls.DataSeriesBar();
                barChart1.ChartStyle.Ymax = 1;
                barChart1.ChartStyle.Ymin = 0;
                barChart1.ChartStyle.Xmax = 1;
                barChart1.ChartStyle.Xmin = 0;
                for (int i = 0; i < _dv.Count; i++)
                {
                    // Each row becomes a bar at x = 1, 2, 3 and so on.
                    if (_restrictdatamode == RestrictDataModes.None)
                    {
                        dblI++;
                        dblData = (double)_dv[i]["Data"];
                        ds.LineSeries.Points.Add(new System.Windows.Point(dblI, dblData));
                        ds.ColorList.Add((string)_dv[i]["Color"]);
                        barChart1.DataCollection.LabelList.Add((string)_dv[i]["Label"]);
                    }
                    else if (_restrictdatamode == RestrictDataModes.RestrictPerSamples)
                    {
                        // Keeps the first RestrictDataValue rows in view order. A fractional value
                        // rounds up, so 2.5 keeps rows 0 to 2. With SortMode DataDesc on type 0,
                        // this keeps the largest values.
                        if (i < _restrictdatavalue)
                        {
                            dblI++;
                            dblData = (double)_dv[i]["Data"];
                            ds.LineSeries.Points.Add(new System.Windows.Point(dblI, dblData));
                            ds.ColorList.Add((string)_dv[i]["Color"]);
                            barChart1.DataCollection.LabelList.Add((string)_dv[i]["Label"]);
                        }
                        else
                        {
                            // Rows past the limit are summed. The summary bar is added when the
                            // last row is reached and uses that row's colour. Example: values 10,
                            // 8, 5, 3, 1 with a limit of 2 give bars 10 and 8 and a summary bar of
                            // 9. If the limit covers every row, no summary bar appears.
                            dblOthers = dblOthers + (double)_dv[i]["Data"];
                            if (i == _dv.Count - 1)
                            {
                                dblI++;
                                dblData = dblOthers;
                                ds.LineSeries.Points.Add(new System.Windows.Point(dblI, dblData));
                                ds.ColorList.Add((string)_dv[i]["Color"]);
                                barChart1.DataCollection.LabelList.Add(_restrictdatalabel);
                            }
                        }
                    }
                    else if (_restrictdatamode == RestrictDataModes.RestrictPerValue)
                    {
                        // Rows at or above the threshold keep their place. Example: values 10, 2,
                        // 7, 1 with a threshold of 5 give bars 10 and 7, followed by a summary bar
                        // of 3 coloured from the row holding 1.
                        if ((double)_dv[i]["Data"] >= _restrictdatavalue)
                        {
                            dblI++;
                            dblData = (double)_dv[i]["Data"];
                            ds.LineSeries.Points.Add(new System.Windows.Point(dblI, dblData));
                            ds.ColorList.Add((string)_dv[i]["Color"]);
                            barChart1.DataCollection.LabelList.Add((string)_dv[i]["Label"]);
                        }
                        else
                        {
                            dblOthers = dblOthers + (double)_dv[i]["Data"];
                            intOthersRow = i;
                        }
                        // The folded bar follows the last row, kept or folded, once any row was
                        // folded, and takes the last folded row's colour. A kept last row's value
                        // widens the range here, before dblData moves on to the folded bar.
                        if (i == (_dv.Count - 1) && intOthersRow >= 0)
                        {
                            barChart1.ChartStyle.Ymax = Math.Max(barChart1.ChartStyle.Ymax, dblData);
                            barChart1.ChartStyle.Ymin = Math.Min(barChart1.ChartStyle.Ymin, dblData);
                            dblI++;
                            dblData = dblOthers;
                            ds.LineSeries.Points.Add(new System.Windows.Point(dblI, dblData));
                            ds.ColorList.Add((string)_dv[intOthersRow]["Color"]);
                            barChart1.DataCollection.LabelList.Add(_restrictdatalabel);
                        }
                    }
                    // This runs after every row. After a folded row, dblData still holds the last
                    // drawn value, so the range grows only from values that became bars.
                    if (dblData > barChart1.ChartStyle.Ymax)
                    {
                        barChart1.ChartStyle.Ymax = dblData;
                    }
                    if (dblData < barChart1.ChartStyle.Ymin)
                    {
                        barChart1.ChartStyle.Ymin = dblData;
                    }
                }
                // Reference lines go on the single series.
                for (int i = 0; i < _reflinelist.Count; i++)
                {
                    ds.RefLineList.Add(_reflinelist[i]);
                }
                // Uses the same range, margin and tick rules as AddDataGroup, including the
                // write-back of the auto range into _ymax and _ymin.
                if (_yauto == false)
                {
                    barChart1.ChartStyle.Ymax = _ymax;
                    barChart1.ChartStyle.Ymin = _ymin;
                }
                if (_yauto == true)
                {
                    barChart1.ChartStyle.Ymax = barChart1.ChartStyle.Ymax * 1.1;
                    barChart1.ChartStyle.Ymin = barChart1.ChartStyle.Ymin * 1.1;
                    _ymax = barChart1.ChartStyle.Ymax;
                    _ymin = barChart1.ChartStyle.Ymin;
                }
                if (_gridxdivision > 0)
                {
                    if (_yauto == true && barChart1.ChartStyle.Ymin < 0)
                    {
                        barChart1.ChartStyle.YTick = barChart1.ChartStyle.Ymax / _gridxdivision;
                        barChart1.ChartStyle.Ymin = barChart1.ChartStyle.YTick * Math.Floor(barChart1.ChartStyle.Ymin / barChart1.ChartStyle.YTick);
                    }
                    else
                    {                        
                        barChart1.ChartStyle.YTick = (barChart1.ChartStyle.Ymax + Math.Abs(barChart1.ChartStyle.Ymin)) / _gridxdivision;
                    }
                    barChart1.ChartStyle.IsXGrid = true;
                }
                else
                {
                    if (_yauto == true && barChart1.ChartStyle.Ymin < 0)
                    {
                        barChart1.ChartStyle.YTick = barChart1.ChartStyle.Ymax;
                        barChart1.ChartStyle.Ymin = barChart1.ChartStyle.YTick * Math.Floor(barChart1.ChartStyle.Ymin / barChart1.ChartStyle.YTick);
                    }
                    else
                    {
                        barChart1.ChartStyle.YTick = barChart1.ChartStyle.Ymax + Math.Abs(barChart1.ChartStyle.Ymin);
                    }
                    barChart1.ChartStyle.IsXGrid = false;
                }
                // Xmax is the number of bars drawn, including the summary bar.
                barChart1.ChartStyle.Xmax = dblI;
                barChart1.ChartStyle.Xmin = 0;
                barChart1.ChartStyle.XTick = 1;
                if (_chartbackcolor != "")
                {
                    barChart1.General_BackColor=_chartbackcolor;
                }
                // Only types 0 and 1 are mapped here, and type 1 adds the ParetoGrid.
                switch (_charttype)
                {
                    case 0:
                        {
                            barChart1.DataCollection.BarType = Studio.WPFChartControls.DataCollectionBar.BarTypeEnum.Vertical;
                            barChart1.ChartStyle.ParetoGrid = false;
                            break;
                        }
                    case 1:
                        {
                            barChart1.DataCollection.BarType = Studio.WPFChartControls.DataCollectionBar.BarTypeEnum.Vertical;
                            barChart1.ChartStyle.ParetoGrid = true;
                            break;
                        }
                }
                barChart1.ChartStyle.Title = _title;
                barChart1.ChartStyle.TitleFont = _titlefont;
                barChart1.ChartStyle.XLabel = _xlabel;
                barChart1.ChartStyle.YLabel = _ylabel;
                barChart1.ChartStyle.LabelFont = _labelfont;
                barChart1.ChartStyle.IsYGrid = false;
                barChart1.ChartStyle.GridlinePattern = Studio.WPFChartControls.ChartStyleGridlines.GridlinePatternEnum.Dot;
                barChart1.ChartStyle.GridlineColor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(_gridlinecolor));
                barChart1.ChartStyle.GridBackColor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(_gridbackcolor));
                barChart1.ChartStyle.ChartBorderColor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(_chartbordercolor));
                barChart1.DataCollection.ChartStyle = _chartstyle;
                barChart1.DataCollection.ShowDataValue = _showdatavalue;
                barChart1.ChartStyle.DecimalPoints = _decimalpoints;
                // The series joins DataList last, just before drawing, once its points and styling
                // are in place.
                ds.BorderColor = System.Windows.Media.Brushes.Black;
                ds.FillColor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(_barcolor));
                ds.BarWidth = 0.8;
                ds.Symbols.SymbolType = Studio.WPFChartControls.Symbols.SymbolTypeEnum.None;
                ds.LineColor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(_paretolinecolor));
                ds.LinePattern = Studio.WPFChartControls.DataSeries.LinePatternEnum.Solid;
                ds.LineThickness = 2;
                barChart1.DataCollection.DataList.Add(ds);
                intResult=barChart1.DrawChart(barChart1.ChartStyle);
                return intResult;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }
        #endregion

        #region "Public Member"

        /// <summary>
        /// Validates the parts of a reference line and stores it as one comma-joined string for the
        /// next build. Checks run in order and the first failure decides the code: colour -2 (only
        /// when a colour is given), value -3, pattern -5 and thickness -6. Returns 1 when the line
        /// is stored.
        /// </summary>
        public int InsertRefLine(string strLabel,double dblData,string strColor,string strPattern,double dblThickness)
        {
            string strValue;
            int intResult;
            try
            {
                if (strColor!="" && _val.ValidateARGB(strColor) == 0)
                {
                    intResult = -2;
                }
                else if (_val.ValidateFloatIncludeNegative(dblData.ToString()) == 0)
                {
                    intResult = -3;
                }
                else if (_val.ValidateLinePattern(strPattern) == 0)
                {
                    intResult = -5;
                }
                else if (_val.ValidateFloat(dblThickness.ToString()) == 0)
                {
                    intResult = -6;
                }
                else
                {
                    // An empty pattern becomes a single space so that reading its first character
                    // below has something to read.
                    if (strPattern == "")
                    {
                        strPattern = " ";
                    }
                    // The pattern is normalised to an initial capital and a lower-case rest.
                    // Example: value 75, label Target, no colour, pattern DASH and thickness 2
                    // give 75,Target,,Dash,2.
                    strValue = dblData.ToString()+","+strLabel+","+strColor+","+Char.ToUpper(strPattern[0]) + 
                        strPattern.Substring(1).ToLower()+","+dblThickness.ToString();
                    _reflinelist.Add(strValue);
                    intResult = 1;
                }
            }
            catch (Exception ex)
            {
                intResult = -1;
            }
            return intResult;
        }
        /// <summary>
        /// Returns how many reference lines were removed.
        /// </summary>
        public int RemoveRefLines()
        {
            try
            {
                int intResult = _reflinelist.Count;
                _reflinelist.Clear();
                return intResult;

            }
            catch (Exception ex)
            {
                return -1;
            }

        }

        /// <summary>
        /// Appends one row with an empty Group. The checks run in order: a non-blank colour must
        /// pass ValidateARGB (-2), then the value (-3), then a non-blank label (-4). The label is
        /// stored untrimmed. Returns 1 on success.
        /// </summary>
        public int InsertData(string strLabel, double dblData, string strColor)
        {
            int intResult;
            try
            {
                if (strColor.Trim() != "" && _val.ValidateARGB(strColor) == 0)
                {
                    intResult = -2;
                }
                else if (_val.ValidateFloatIncludeNegative(dblData.ToString()) == 0)
                {
                    intResult = -3;
                }
                else if (strLabel.Trim() == "")
                {
                    intResult = -4;
                }
                else
                {
                    // RemoveGroup rejects a blank name, so rows added here can only be removed by
                    // label or by RemoveAll.
                    _dt.Rows.Add(strLabel, dblData, strColor,"");
                    intResult = 1;
                }
            }
            catch (Exception ex)
            {
                intResult = -1;
            }
            return intResult;
        }
        /// <summary>
        /// Replaces all rows with the comma-separated lists. Labels and values must have the same
        /// count, otherwise it returns -5. The colour list may be shorter or empty, and missing
        /// colours are stored blank. Values take "." as the decimal point on any culture, as their
        /// check does. Returns the number of rows added or a negative code.
        /// </summary>
        public int InsertAll(string csvLabel, string csvData, string csvColor)
        {
            bool IsError;
            int intResult=0;
            string[] strData;
            string[] strLabel;
            string[] strColor;
            string strCurrentLabel;
            double dblCurrentData;
            string strCurrentColor;
            int i;
            int j;
            int intResult2;
            try
            {
                IsError = false;
                intResult = 0;
                // The table is cleared before any check, so a call that fails validation still
                // leaves no rows.
                RemoveAll();
                // Splitting an empty string yields one empty element, so an empty list counts as
                // one entry.
                strData = csvData.Split(',');
                strLabel = csvLabel.Split(',');
                strColor = csvColor.Split(',');
                strCurrentLabel="";
                dblCurrentData =0;
                strCurrentColor = "#FFFFFFFF";
                if (strData.Length != strLabel.Length)
                {
                    IsError = true;
                    intResult = -5;
                }
                else
                {
                    //Check Valid Values
                    for (i = 0; i < strData.Length;i++ )
                    {
                        // Colours are taken by position while the colour list lasts, and an empty
                        // csvColor makes every colour blank. Each row is checked for colour, then
                        // value, then label, and the first failing row stops the loop with its
                        // code.
                        if (i < strColor.Length && csvColor !="")
                        {
                            strCurrentColor = strColor[i].Trim();
                        }
                        else
                        {
                            strCurrentColor = "";
                        }
                        if (strCurrentColor.Trim() != "" && _val.ValidateARGB(strCurrentColor) == 0)
                        {
                            IsError = true;
                            intResult = -2;
                            break;
                        }
                        else if (_val.ValidateFloatIncludeNegative(strData[i].Trim()) == 0)
                        {
                            IsError = true;
                            intResult = -3;
                            break;
                        }
                        else if (strLabel[i].Trim() == "")
                        {
                            IsError = true;
                            intResult = -4;
                            break;
                        }
                    }
                }
                if (IsError == false)
                {
                    // The second pass runs only after every row has passed. It trims labels and
                    // colours and parses values with the invariant culture.
                    for (j = 0; j < strData.Length; j++)
                    {
                        if (j < strData.Length)
                        {
                            dblCurrentData = Convert.ToDouble(strData[j].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            dblCurrentData = 0;
                        }
                        if (j < strLabel.Length)
                        {
                            strCurrentLabel = strLabel[j].Trim();
                        }
                        else
                        {
                            strCurrentLabel = "";
                        }
                        if (j < strColor.Length && csvColor!="")
                        {
                            strCurrentColor = strColor[j].Trim();
                        }
                        else
                        {
                            strCurrentColor = "";
                        }
                        _dt.Rows.Add(strCurrentLabel, dblCurrentData, strCurrentColor, "");                        
                    }
                    // On success, the result is the number of rows added.
                    intResult2 =strData.Length;
                }
                else
                {
                    intResult2 = intResult;
                }
            }
            catch (Exception ex)
            {
                intResult2 = -1;
            }
            return intResult2;
        }
        /// <summary>
        /// Uses the same checks and codes as InsertAll, but appends to the existing rows instead of
        /// replacing them and stores groupLabel, as given, in every new row's Group. A group's rows
        /// should be added together: AddDataGroup starts a new series whenever Group changes
        /// between neighbouring rows, so a split group draws as two series.
        /// </summary>
        public int InsertGroup(string groupLabel,string csvLabel, string csvData, string csvColor)
        {
            bool IsError;
            int intResult = 0;
            string[] strData;
            string[] strLabel;
            string[] strColor;
            string strCurrentLabel;
            double dblCurrentData;
            string strCurrentColor;
            int i;
            int j;
            int intResult2;
            try
            {
                IsError = false;
                intResult = 0;
                strData = csvData.Split(',');
                strLabel = csvLabel.Split(',');
                strColor = csvColor.Split(',');
                strCurrentLabel = "";
                dblCurrentData = 0;
                strCurrentColor = "#FFFFFFFF";
                if (strData.Length != strLabel.Length)
                {
                    IsError = true;
                    intResult = -5;
                }
                else
                {
                    //Check Valid Values
                    for (i = 0; i < strData.Length; i++)
                    {

                        if (i < strColor.Length && csvColor != "")
                        {
                            strCurrentColor = strColor[i].Trim();
                        }
                        else
                        {
                            strCurrentColor = "";
                        }
                        if (strCurrentColor.Trim() != "" && _val.ValidateARGB(strCurrentColor) == 0)
                        {
                            IsError = true;
                            intResult = -2;
                            break;
                        }
                        else if (_val.ValidateFloatIncludeNegative(strData[i].Trim()) == 0)
                        {                            
                            IsError = true;
                            intResult = -3;
                            break;
                        }
                        else if (strLabel[i].Trim() == "")
                        {
                            IsError = true;
                            intResult = -4;
                            break;
                        }
                    }
                }
                // As in InsertAll, nothing is added unless every row passed.
                if (IsError == false)
                {
                    for (j = 0; j < strData.Length; j++)
                    {
                        if (j < strData.Length)
                        {
                            dblCurrentData = Convert.ToDouble(strData[j].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            dblCurrentData = 0;
                        }
                        if (j < strLabel.Length)
                        {
                            strCurrentLabel = strLabel[j].Trim();
                        }
                        else
                        {
                            strCurrentLabel = "";
                        }
                        if (j < strColor.Length && csvColor != "")
                        {
                            strCurrentColor = strColor[j].Trim();
                        }
                        else
                        {
                            strCurrentColor = "";
                        }
                        _dt.Rows.Add(strCurrentLabel, dblCurrentData, strCurrentColor, groupLabel);
                    }
                    intResult2 = strData.Length;
                }
                else
                {
                    intResult2 = intResult;
                }
            }
            catch (Exception ex)
            {
                intResult2 = -1;
            }
            return intResult2;
        }
        /// <summary>
        /// Deletes every row whose Group matches exactly and returns how many were removed. A blank
        /// name returns -2.
        /// </summary>
        public int RemoveGroup(string strGroup)
        {
            int intResult;
            int intI;
            try
            {
                if (strGroup.Trim() == "")
                {
                    return -2;
                }               
                intResult = 0;
                // Counting down means that a row Delete takes out of the collection does not shift
                // any row still to be checked.
                for (intI = _dt.Rows.Count - 1; intI >= 0; intI--)
                {
                    if ((string)_dt.Rows[intI]["Group"] == strGroup)
                    {
                        _dt.Rows[intI].Delete();
                        intResult++;
                    }
                }
                return intResult;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }

        /// <summary>
        /// Deletes every row whose Label matches exactly, case and spaces included, and returns the
        /// count. Zero means nothing matched, and a blank label returns -2.
        /// </summary>
        public int RemoveData(string strLabel)
        {
            int intResult;
            int intI;
            try
            {
                if (strLabel.Trim() == "")
                {
                    return -2;
                }
                intResult = 0;
                for (intI = _dt.Rows.Count - 1; intI >= 0; intI--)
                {
                    if ((string)_dt.Rows[intI]["Label"] == strLabel)
                    {
                        _dt.Rows[intI].Delete();
                        intResult++;
                    }
                }
                return intResult;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }
        /// <summary>
        /// Empties the table but keeps its columns, and returns how many rows it held. Reference
        /// lines are left as they are.
        /// </summary>
        public int RemoveAll()
        {
            try
            {
                int intCount;
                intCount = _dt.Rows.Count;
                _dt.Clear();
                return intCount;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }
        /// <summary>
        /// Checks the target path before asking the WPF chart to write the image. A blank name or
        /// missing extension returns -2, a missing directory -2, a blank base name -3, and any
        /// extension other than gif, png, jpg or bmp -4. The extension is compared in lower case,
        /// so .PNG passes but .jpeg does not. Otherwise the WPF chart's own result is returned.
        /// </summary>
        public int ExportImage(string strFileName)
        {
            int intResult = 0;
            try
            {
                string strExtension = Path.GetExtension(strFileName).ToLower();
                if (strFileName.Trim() == "" || strExtension.Replace(".", "").Trim() == "")
                {
                    return -2;
                }
                DirectoryInfo objDirectory = new DirectoryInfo(Path.GetDirectoryName(strFileName));
                if (objDirectory.Exists == false)
                {
                    return -2;
                }
                if (Path.GetFileNameWithoutExtension(strFileName).Trim() == "")
                {
                    return -3;
                }
                if (strExtension!=".gif" && strExtension!=".png" && strExtension!=".jpg"&& strExtension!=".bmp")
                {
                    return -4;
                }
                intResult = barChart1.ExportImage(strFileName);
                return intResult;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }
        /// <summary>
        /// Checks the settings in a fixed order and returns the first failing check's code, from -3
        /// to -21. It then binds and sorts the view and runs the builder for the chart type. The
        /// builder's result is passed back, or -1 on an exception.
        /// </summary>
        public int Draw()
        {
            try
            {
                int intResult=0;
                if (_val.ValidateBarChartStylesModes(_chartstyle.ToString()) == 0)
                {
                    return -3;
                }
                else if (_val.ValidateARGB(_chartbackcolor) == 0)
                {
                    return -4;
                }
                else if (_val.ValidateBarChartTypes(_charttype.ToString()) == 0)
                {
                    return -5;
                }
                else if (_val.ValidateCSVFont(_titlefont) == 0)
                {
                    return -6;
                }
                else if (_val.ValidateSortModes(((int)_sortmode).ToString()) == 0)
                {
                    return -7;
                }
                else if (_val.ValidateFloat(_restrictdatavalue.ToString())==0)
                {
                    return -9;
                }
                else if (_val.ValidateRestrictDataModes(((int)_restrictdatamode).ToString()) == 0)
                {
                    return -10;
                }
                else if (_val.ValidateARGB(_chartbordercolor) == 0)
                {
                    return -11;
                }
                else if (_val.ValidateARGB(_gridbackcolor) == 0)
                {
                    return -12;
                }
                else if (_val.ValidateARGB(_gridlinecolor) == 0)
                {
                    return -13;
                }
                else if (_val.ValidateInteger(_gridxdivision.ToString()) == 0)
                {
                    return -14;
                }
                else  if (_val.ValidateARGB(_barcolor)==0)
                {
                    return -15;
                }
                else if (_val.ValidateARGB(_paretolinecolor) == 0)
                {
                    return -16;
                }
                else  if (_val.ValidateBoolean(_yauto.ToString()) == 0)
                {
                    return -17;
                }
                else if (_val.ValidateFloatIncludeNegative(_ymax.ToString())==0)
                {
                    return -18;
                }
                else if (_val.ValidateFloatIncludeNegative(_ymin.ToString()) == 0)
                {
                    return -19;
                }
                else if (_val.ValidateInteger(_decimalpoints)==0 && _decimalpoints.Trim()!="")
                {
                    return -20;
                }
                else  if (_val.ValidateBoolean(_showdatavalue.ToString()) == 0)
                {
                    return -21;
                }                
                // The table's default view is reused, so the sort set here stays on it until the
                // next Draw sets it again.
                _dv = _dt.DefaultView;
                // Sorting applies only to type 0. Types 1 to 4 always use insertion order, which
                // keeps each group's rows together; for type 1 the pareto order is whatever order
                // the rows were added in.
                if (_charttype == 0)
                {
                    // The sort strings name the Data and Label columns created in the constructor,
                    // so renaming a column means changing these too.
                    if (_sortmode == SortModes.DataAsc)
                    {
                        _dv.Sort = "Data Asc";
                    }
                    else if (_sortmode == SortModes.DataDesc)
                    {
                        _dv.Sort = "Data Desc";
                    }
                    else if (_sortmode == SortModes.LabelAsc)
                    {
                        _dv.Sort = "Label Asc";
                    }
                    else if (_sortmode == SortModes.LabelDesc)
                    {
                        _dv.Sort = "Label Desc";
                    }
                    else
                    {
                        _dv.Sort = "";
                    }
                }
                else if (_charttype >= 1)
                {
                    _dv.Sort = "";
                }
                // Types 2 and above go to the per-group builder, the same split the resize handler
                // uses.
                if (_charttype >= 2)
                {
                    intResult = AddDataGroup();
                }
                else
                {
                    intResult = AddData();
                }
                return intResult;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }
        /// <summary>
        /// Passes straight through to the WPF chart, with no checks on count or index.
        /// </summary>
        public string GetColorMap(int count, int index)
        {
            return barChart1.GetColorMap(count,index);
        }
        #endregion
    }
}
