/*
 * Wraps two Windows Forms user controls: one hosts a web browser, and one hosts a WPF pie chart
 * inside an ElementHost. The pie chart keeps its slices as rows of a DataTable with Label, Data
 * and Color columns. InsertData, InsertAll, RemoveData and RemoveAll change those rows, and the
 * properties only store settings in fields. Draw checks the settings, points a sorted view at the
 * table and calls AddData, which copies the view's rows into the WPF chart and draws it. Public
 * pie chart methods report results as ints, with -1 for a caught exception and other negative
 * codes for rejected input.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows;
using Studio.WPFChartControls;
using Studio.ChartControls.General;
namespace Studio.ChartControls
{
    /// <summary>
    /// Fills itself with a single docked browser control and exposes its address, reload and script
    /// calls.
    /// </summary>
    public class WebBrowser : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.WebBrowser wBrowser;
        /// <summary>
        /// Disposes the designer container, if any, before the base control cleans up its child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.wBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // wBrowser
            // 
            this.wBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wBrowser.Location = new System.Drawing.Point(0, 0);
            this.wBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.wBrowser.Name = "wBrowser";
            this.wBrowser.Size = new System.Drawing.Size(400, 400);
            this.wBrowser.TabIndex = 0;
            // 
            // WebBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wBrowser);
            this.Name = "WebBrowser";
            this.Size = new System.Drawing.Size(400, 400);
            this.ResumeLayout(false);

        }
        public WebBrowser()
        {
            InitializeComponent();
        }
        //Public Variables and Properties (for reading and editing the public attributes

        public string Url
        {
            get
            {
                // "" before any page has been opened, when the browser has no address.
                return wBrowser.Url == null ? "" : wBrowser.Url.AbsoluteUri;
            }
            // new Uri throws on null or on text that is not an absolute address, and this setter
            // does not catch it.
            set
            {   
                Uri newlocation = new Uri(value);
                wBrowser.Url = newlocation;              
            }
        }
        public void RefreshPage()
        {
            wBrowser.Refresh();
        }
        /// <summary>
        /// Returns "" when no page is loaded; otherwise returns the script's result converted to
        /// text.
        /// </summary>
        public string InvokeScript(string FunctionName, string FunctionParams)
        {
            if (wBrowser.Document != null)
            {
                // Arguments are separated by ';', so a single argument cannot itself contain ';'.
                // Each argument is passed to the script as a string. A script that returns nothing
                // gives "".
                string[] strCSV = FunctionParams.Split(';');
                return Convert.ToString(wBrowser.Document.InvokeScript(FunctionName, strCSV));
            }
            return "";
        }


    }
    /// <summary>
    /// Shows a pie chart whose slices come from rows stored here; nothing appears until Draw has
    /// run.
    /// </summary>
    public class PieChart : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private WPFChartControls.PieChart pieChart1;

        /// <summary>
        /// Rows are kept in insertion order; any sorting is applied only through the view that Draw
        /// builds.
        /// </summary>
        private System.Data.DataTable _dt = new System.Data.DataTable();
        /// <summary>
        /// Starts as an unbound view and is replaced by the table's DefaultView in Draw, so resize
        /// redraws wait for Draw.
        /// </summary>
        private System.Data.DataView _dv = new System.Data.DataView();
        private string _chartbackcolor = "White";
        private SortModes _sortmode = SortModes.None;
        private string _titlefont = "Black,White,Arial,14,None";
        private string _title = "";
        private bool _isLegendVisible = true;
        /// <summary>
        /// Read according to the restrict mode: a count of leading rows kept for
        /// RestrictPerSamples, or the smallest value kept for RestrictPerValue.
        /// </summary>
        private double _restrictdatavalue = 0;
        private RestrictDataModes _restrictdatamode = RestrictDataModes.None;
        private string _restrictdatalabel = "Others";
        /// <summary>
        /// Cast straight to the WPF chart's ChartStyleMode in AddData; Draw checks it first.
        /// </summary>
        private int _chartstyle = 1;
        private Studio.ChartControls.General.Validation _val = new Studio.ChartControls.General.Validation();
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.pieChart1 = new Studio.WPFChartControls.PieChart();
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
            this.elementHost1.Child = this.pieChart1;
            this.elementHost1.SizeChanged += new System.EventHandler(this.elementHost1_SizeChanged);
            // 
            // PieChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.elementHost1);
            this.Name = "PieChart";
            this.Size = new System.Drawing.Size(400, 400);
            this.Load += new System.EventHandler(this.PieChart_Load);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// The column order must stay Label, Data, Color, because Rows.Add fills the columns by
        /// position.
        /// </summary>
        public PieChart()
        {
            InitializeComponent();
            _dt.Columns.Add("Label", typeof(string));
            _dt.Columns.Add("Data", typeof(double));
            _dt.Columns.Add("Color", typeof(string));
        }

        public string TitleFont
        {
            get
            {
                return _titlefont;
            }
            // An empty string is ignored, so the previous font text stays in place.
            set
            {
                if (value != "")
                {
                    _titlefont = value;
                }
            }
        }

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

        public string ChartBackColor
        {
            get
            {
                return _chartbackcolor;
            }

            // An empty string is ignored, so the default "White" or the last colour set stays in
            // place.
            set
            {
                if (value != "")
                {
                    _chartbackcolor = value;
                }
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
        public bool IsLegendVisible
        {
            get
            {
                return _isLegendVisible;
            }
            set
            {
                _isLegendVisible = value;
            }
        }

        public int RestrictDataMode
        {
            get
            {
                return (int)_restrictdatamode;
            }
            // Any int is accepted and cast; Draw returns -10 if its check rejects the value.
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
        public int SortMode
        {
            get
            {
                return (int)_sortmode;
            }
            // Any int is accepted and cast; Draw returns -7 if its check rejects the value.
            set
            {
                _sortmode = (SortModes)value;
            }
        }

        /// <summary>
        /// Hooks the WPF chart's Unloaded event only once the control has loaded.
        /// </summary>
        private void PieChart_Load(object sender, System.EventArgs e)
        {
            pieChart1.Unloaded += new System.Windows.RoutedEventHandler(pieChart1_Unload);
        }
        /// <summary>
        /// Empties and disposes the host, so the chart cannot be shown again in this control
        /// afterwards.
        /// </summary>
        private void pieChart1_Unload(object sender, System.Windows.RoutedEventArgs e)
        {
            this.elementHost1.Controls.Clear();
            this.elementHost1.Child = null;
            this.elementHost1.Dispose();
        }

        /// <summary>
        /// Redraws at the new size only when the view has rows. It calls AddData directly, so
        /// Draw's checks are skipped and the sort set by the last Draw is kept. The return value is
        /// discarded.
        /// </summary>
        private void elementHost1_SizeChanged(object sender, System.EventArgs e)
        {
            if (_dv.Count > 0)
            {
                pieChart1.Height = elementHost1.Height;
                pieChart1.Width = elementHost1.Width;
                AddData();
            }
        }
        /// <summary>
        /// Rebuilds the chart's style and legend from the current view, then returns DrawChart's
        /// result, or -1 if any step throws, such as a cast on an empty cell.
        /// </summary>
        private int AddData()
        {
            int intReturn = 0;
            try
            {
                double dblData = 0;
                int intOthersRow = -1;
                // New style and legend objects on every call mean the lists below are filled from
                // scratch on each redraw.
                pieChart1.PieStyle = new WPFChartControls.PieStyle();
                pieChart1.PieLegend = new WPFChartControls.PieLegend();

                for (int i = 0; i < _dv.Count; i++)
                {
                    if (_restrictdatamode == RestrictDataModes.None)
                    {

                        pieChart1.PieStyle.DataList.Add((double)_dv[i]["Data"]);
                        pieChart1.PieStyle.LabelList.Add((string)_dv[i]["Label"]);
                        pieChart1.PieStyle.ColorList.Add((string)_dv[i]["Color"]);
                        pieChart1.PieStyle.ExplodeList.Add(0);
                    }
                    else if (_restrictdatamode == RestrictDataModes.RestrictPerSamples)
                    {
                        // The int index is compared with the double setting. With 2, rows 0 and 1
                        // are kept; with 2.5, rows 0 to 2 are kept. A setting at or above the row
                        // count keeps every row and adds no grouped slice.
                        if (i < _restrictdatavalue)
                        {
                            pieChart1.PieStyle.DataList.Add((double)_dv[i]["Data"]);
                            pieChart1.PieStyle.LabelList.Add((string)_dv[i]["Label"]);
                            pieChart1.PieStyle.ColorList.Add((string)_dv[i]["Color"]);
                            pieChart1.PieStyle.ExplodeList.Add(0);
                        }
                        else
                        {
                            // Example with rows A=5, B=3, C=2, D=1 and a setting of 2: C and D add
                            // up to 3, shown under the restrict label in D's colour. A setting of
                            // 0 or less puts every row into that one slice.
                            dblData += (double)_dv[i]["Data"];
                            if (i == _dv.Count - 1)
                            {
                                pieChart1.PieStyle.DataList.Add(dblData);
                                pieChart1.PieStyle.LabelList.Add(_restrictdatalabel);
                                pieChart1.PieStyle.ColorList.Add((string)_dv[i]["Color"]);
                                pieChart1.PieStyle.ExplodeList.Add(0);
                            }

                        }

                    }
                    else if (_restrictdatamode == RestrictDataModes.RestrictPerValue)
                    {
                        // Example with a threshold of 3 and rows A=5, B=3, C=2, D=1: A and B are
                        // kept, and C and D become one slice of 3.
                        if ((double)_dv[i]["Data"] >= _restrictdatavalue)
                        {
                            pieChart1.PieStyle.DataList.Add((double)_dv[i]["Data"]);
                            pieChart1.PieStyle.LabelList.Add((string)_dv[i]["Label"]);
                            pieChart1.PieStyle.ColorList.Add((string)_dv[i]["Color"]);
                            pieChart1.PieStyle.ExplodeList.Add(0);
                        }
                        else
                        {
                            dblData += (double)_dv[i]["Data"];
                            intOthersRow = i;
                        }
                        // The grouped slice follows the last row, kept or summed, once any row was
                        // summed, and takes the colour of the last summed row.
                        if (i == _dv.Count - 1 && intOthersRow >= 0)
                        {
                            pieChart1.PieStyle.DataList.Add(dblData);
                            pieChart1.PieStyle.LabelList.Add(_restrictdatalabel);
                            pieChart1.PieStyle.ColorList.Add((string)_dv[intOthersRow]["Color"]);
                            pieChart1.PieStyle.ExplodeList.Add(0);
                        }
                    }

                }
                // Set after the lists are filled; a restrict mode other than the three named ones
                // leaves every list empty.
                pieChart1.PieStyle.ColormapBrushes.ColormapBrushType = ColormapBrush.ColormapBrushEnum.Custom;

                //Style the Legend
                pieChart1.PieLegend.IsLegendVisible = _isLegendVisible;

                pieChart1.PieStyle.Title = _title;
                pieChart1.PieStyle.TitleFont = _titlefont;
                pieChart1.PieStyle.ChartStyle = (WPFChartControls.PieChart.ChartStyleMode)_chartstyle;
                pieChart1.PieLegend.ChartStyle = (WPFChartControls.PieChart.ChartStyleMode)_chartstyle;

                if (_chartbackcolor != "")
                {
                    pieChart1.General_BackColor = _chartbackcolor;
                }
                intReturn = pieChart1.DrawChart();
                return intReturn;
            }
            catch (System.Exception e)
            {
                return -1;
            }
        }
        /// <summary>
        /// Returns 1 after adding one row. Checks run in order: colour, only when it is not blank,
        /// gives -2; value gives -3; label gives -4. The first failure wins, so a blank label with
        /// a bad colour gives -2.
        /// </summary>
        public int InsertData(string strLabel, double dblData, string strColor)
        {
            try
            {
                if (strColor.Trim() != "")
                {
                    if (_val.ValidateARGB(strColor) == 0)
                    {
                        return -2;
                    }
                }
                if (_val.ValidateFloat(dblData.ToString()) == 0)
                {
                    return -3;
                }
                if (strLabel.Trim() == "")
                {
                    return -4;
                }
                // Label and colour are stored untrimmed, which matters for RemoveData's exact
                // label match.
                _dt.Rows.Add(strLabel, dblData, strColor);
                return 1;
            }
            catch (System.Exception e)
            {
                return -1;
            }
        }
        /// <summary>
        /// Replaces all data with the comma-separated lists. Labels and data must have the same
        /// count, or -5 is returned. Colours may be fewer or empty; missing colours are stored as
        /// "". Values take "." as the decimal point on any culture, as their check does. On
        /// success the return value is the number of rows added.
        /// </summary>
        public int InsertAll(string csvLabel, string csvData, string csvColor)
        {
            try
            {
                bool hasError = false;
                int returnValue = 0;
                // Existing rows are cleared before any check runs, so a call that returns an error
                // leaves the table empty.
                RemoveAll();
                string[] csvArrayData, csvArrayLabel, csvArrayColor;
                // The values use ',' as their separator, so no label, value or colour in these
                // lists can itself contain a comma.
                csvArrayData = csvData.Split(',');
                csvArrayLabel = csvLabel.Split(',');
                csvArrayColor = csvColor.Split(',');

                string strLabel = "";
                double dblData = 0;
                string strColor = "#FFFFFFFF";
                // Example: labels "A,B" with data "1" split into 2 and 1 items, giving -5.
                if (csvArrayData.Length != csvArrayLabel.Length)
                {
                    hasError = true;
                    returnValue = -5;
                }
                else
                {

                    // The first pass only checks values, and no row is added unless every item
                    // passes.
                    for (int i = 0; i < csvArrayData.Length; i++)
                    {
                        // "".Split gives one empty item, so an empty csvColor is tested for here
                        // to give every row "". With csvColor "#FF000000" and three values, only
                        // the first row gets that colour.
                        if (i < csvArrayColor.Length && csvColor != "")
                        {
                            strColor = csvArrayColor[i].Trim();
                        }
                        else
                        {
                            strColor = "";
                        }
                        if (strColor.Trim() != "")
                        {
                            if (_val.ValidateARGB(strColor) == 0)
                            {
                                hasError = true;
                                returnValue = -2;
                                break;
                            }
                        }
                        if (_val.ValidateFloat(csvArrayData[i].Trim()) == 0)
                        {
                            hasError = true;
                            returnValue = -3;
                            break;
                        }
                        if (csvArrayLabel[i].Trim() == "")
                        {
                            hasError = true;
                            returnValue = -4;
                            break;
                        }


                    }

                }
                if (hasError == false)
                {
                    // The second pass adds the rows; label and data counts are already known to
                    // match.
                    for (int j = 0; j < csvArrayData.Length; j++)
                    {
                        if (j < csvArrayData.Length)
                        {
                            dblData = Convert.ToDouble(csvArrayData[j].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            dblData = 0;
                        }

                        if (j < csvArrayLabel.Length)
                        {
                            strLabel = csvArrayLabel[j].Trim();
                        }
                        else
                        {
                            strLabel = "";
                        }
                        if (j < csvArrayColor.Length && csvColor != "")
                        {
                            strColor = csvArrayColor[j].Trim();
                        }
                        else
                        {
                            strColor = "";
                        }

                        _dt.Rows.Add(strLabel, dblData, strColor);
                    }
                    return csvArrayData.Length;
                }
                return returnValue;
            }
            catch (System.Exception e)
            {
                return -1;
            }
        }
        /// <summary>
        /// Returns how many rows had exactly this label, which is case-sensitive and untrimmed, so
        /// 0 means none matched.
        /// </summary>
        public int RemoveData(string strLabel)
        {
            try
            {
                if (strLabel.Trim() == "")
                {
                    return -2;
                }
                int removerecords = 0;
                // Rows added here are never accepted, so Delete drops them from Rows at once.
                // Walking backwards keeps the indexes still to visit valid.
                for (int i = _dt.Rows.Count - 1; i >= 0; i--)
                {
                    if ((string)_dt.Rows[i]["Label"] == strLabel)
                    {
                        _dt.Rows[i].Delete();
                        removerecords++;

                    }

                }
                return removerecords;
            }
            catch (System.Exception e)
            {
                return -1;
            }
        }
        /// <summary>
        /// Returns the row count before clearing, so an empty table gives 0.
        /// </summary>
        public int RemoveAll()
        {
            try
            {
                int removerecords = _dt.Rows.Count;
                _dt.Clear();
                return removerecords;

            }
            catch (System.Exception e)
            {
                return -1;

            }
        }
        /// <summary>
        /// Passes the path to the WPF chart's export and returns its result once the checks below
        /// pass.
        /// </summary>
        public int ExportImage(string strFileName)
        {
            int returnvalue = 0;
            try
            {
                // Lower-cased so ".PNG" passes the format check below.
                string strExtension = System.IO.Path.GetExtension(strFileName).ToLower();
                if (strFileName.Trim() == "" || strExtension.Replace(".", "").Trim() == "")
                {
                    return -2;
                }
                // A bare file name gives an empty directory name, and DirectoryInfo throws on
                // that, so such a path returns -1 rather than -2.
                if (!(new System.IO.DirectoryInfo(System.IO.Path.GetDirectoryName(strFileName)).Exists))
                {
                    return -2;
                }
                // A path such as a folder followed by ".png" has an extension but no name, giving
                // -3.
                if (System.IO.Path.GetFileNameWithoutExtension(strFileName).Trim() == "")
                {
                    return -3;
                }
                if (strExtension != ".gif" && strExtension != ".png" && strExtension != ".jpg" && strExtension != ".bmp")
                {
                    return -4;
                }

                returnvalue = pieChart1.ExportImage(strFileName);

                return returnvalue;

            }
            catch (System.Exception e)
            {
                return -1;
            }
        }
        /// <summary>
        /// Checks every setting in a fixed order, returning -4 to -10 for the first failure. It
        /// then sorts the view and returns AddData's result.
        /// </summary>
        public int Draw()
        {
            try
            {
                int returnvalue = 0;
                if (_val.ValidateARGB(_chartbackcolor) == 0)
                {
                    return -4;
                }
                if (_val.ValidatePieChartStylesModes(_chartstyle.ToString()) == 0)
                {
                    return -5;
                }
                if (_val.ValidateCSVFont(_titlefont) == 0)
                {
                    return -6;
                }
                if (_val.ValidateSortModes(((int)_sortmode).ToString()) == 0)
                {
                    return -7;
                }
                if (_val.ValidateBoolean(_isLegendVisible.ToString()) == 0)
                {
                    return -8;
                }
                if (_val.ValidateFloat(_restrictdatavalue.ToString()) == 0)
                {
                    return -9;
                }
                if (_val.ValidateRestrictDataModes(((int)_restrictdatamode).ToString()) == 0)
                {
                    return -10;
                }

                // DefaultView follows later changes to the table, so rows inserted after Draw
                // appear on the next resize redraw.
                _dv = _dt.DefaultView;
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
                    // An empty sort string shows the rows in the order they were inserted.
                    _dv.Sort = "";

                }

                returnvalue = AddData();
                return returnvalue;

            }
            catch (System.Exception e)
            {
                return -1;
            }
        }
        /// <summary>
        /// The numbers are the values the SortMode property takes and returns.
        /// </summary>
        public enum SortModes
        {
            None = 0,
            LabelAsc = 1,
            LabelDesc = 2,
            DataAsc = 3,
            DataDesc = 4
        }
        /// <summary>
        /// The numbers are the values the RestrictDataMode property takes and returns.
        /// </summary>
        public enum RestrictDataModes
        {
            None = 0,
            RestrictPerSamples = 1,
            RestrictPerValue = 2

        }
    }
}
