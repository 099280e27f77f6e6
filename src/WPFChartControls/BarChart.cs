using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Studio.WPFChartControls
{
    /// <summary>
    /// The WPF bar chart that Studio.ChartControls.BarChart hosts. The host fills DataCollection
    /// and ChartStyle, then DrawChart draws everything anew: the titles, the axes, the plot area
    /// with its grid, the bars, the pareto line and the reference lines.
    /// </summary>
    public class BarChart : ChartBase
    {
        #region "Fields"
        private DataCollectionBar _datacollection = new DataCollectionBar();
        private ChartStyleGridlines _chartstyle = new ChartStyleGridlines();
        // The style and the plot area of the current drawing, read by the mapping helpers.
        private ChartStyleGridlines _style;
        private bool _ishorizontal;
        private double _plotleft;
        private double _plottop;
        private double _plotwidth;
        private double _plotheight;
        #endregion

        #region "Public Property"
        public DataCollectionBar DataCollection
        {
            get
            {
                return _datacollection;
            }
            set
            {
                _datacollection = value;
            }
        }
        public ChartStyleGridlines ChartStyle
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
        #endregion

        #region "Public Member"
        /// <summary>
        /// Clears the canvas and draws the chart anew. Returns 1, or -1 if anything throws.
        /// </summary>
        public int DrawChart(ChartStyleGridlines cs)
        {
            try
            {
                _canvas.Children.Clear();
                _style = cs;
                _ishorizontal = _datacollection.BarType == DataCollectionBar.BarTypeEnum.Horizontal;
                Size objSize = GetDrawingSize();
                TextBlock objTitle = CreateText(cs.Title, cs.TitleFont);
                TextBlock objXLabel = CreateText(cs.XLabel, cs.LabelFont);
                TextBlock objYLabel = CreateText(cs.YLabel, cs.LabelFont);
                objYLabel.LayoutTransform = new RotateTransform(-90);
                objYLabel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

                // The tick labels are made first, since their sizes set the margins of the plot.
                List<double> lstValues = new List<double>();
                List<TextBlock> lstValueLabels = new List<TextBlock>();
                for (int i = 0; cs.YTick > 0 && cs.Ymin + i * cs.YTick <= cs.Ymax + cs.YTick / 1000; i++)
                {
                    double dblValue = cs.Ymin + i * cs.YTick;
                    lstValues.Add(dblValue);
                    lstValueLabels.Add(CreateText(FormatValue(dblValue, cs.DecimalPoints), cs.LabelFont));
                }
                List<double> lstSlots = new List<double>();
                List<TextBlock> lstSlotLabels = new List<TextBlock>();
                for (double dblSlot = cs.Xmin + cs.XTick; cs.XTick > 0 && dblSlot <= cs.Xmax; dblSlot += cs.XTick)
                {
                    int intIndex = (int)dblSlot - 1;
                    lstSlots.Add(dblSlot);
                    lstSlotLabels.Add(CreateText(intIndex < _datacollection.LabelList.Count ? _datacollection.LabelList[intIndex] : "", cs.LabelFont));
                }
                // The value axis is on the left and the slots below, or the other way round for
                // horizontal bars.
                double dblLeftWidth = 0;
                double dblBottomHeight = 0;
                foreach (TextBlock objLabel in _ishorizontal ? lstSlotLabels : lstValueLabels)
                {
                    dblLeftWidth = Math.Max(dblLeftWidth, objLabel.DesiredSize.Width);
                }
                foreach (TextBlock objLabel in _ishorizontal ? lstValueLabels : lstSlotLabels)
                {
                    dblBottomHeight = Math.Max(dblBottomHeight, objLabel.DesiredSize.Height);
                }
                double dblRight = 10;
                if (cs.ParetoGrid)
                {
                    dblRight += CreateText("100 %", cs.LabelFont).DesiredSize.Width + 4;
                }
                _plotleft = 10 + objYLabel.DesiredSize.Width + 4 + dblLeftWidth + 4;
                _plottop = 10 + objTitle.DesiredSize.Height + 10;
                _plotwidth = Math.Max(objSize.Width - _plotleft - dblRight, 1);
                _plotheight = Math.Max(objSize.Height - _plottop - dblBottomHeight - 6 - objXLabel.DesiredSize.Height - 10, 1);

                AddElement(_canvas, objTitle, (objSize.Width - objTitle.DesiredSize.Width) / 2, 10);
                AddElement(_canvas, objXLabel, _plotleft + (_plotwidth - objXLabel.DesiredSize.Width) / 2, _plottop + _plotheight + dblBottomHeight + 6);
                AddElement(_canvas, objYLabel, 10, _plottop + (_plotheight - objYLabel.DesiredSize.Height) / 2);

                // What passes the plot area is clipped by it.
                Canvas objPlot = new Canvas();
                objPlot.Width = _plotwidth;
                objPlot.Height = _plotheight;
                objPlot.Background = cs.GridBackColor;
                objPlot.ClipToBounds = true;
                AddElement(_canvas, objPlot, _plotleft, _plottop);

                for (int i = 0; i < lstValues.Count; i++)
                {
                    Point objPoint = ToPoint(0, ValuePixel(lstValues[i]));
                    AddAxisLabel(lstValueLabels[i], objPoint, _ishorizontal);
                    if (cs.IsXGrid)
                    {
                        AddLine(objPlot, objPoint, ToPoint(SlotLength(), ValuePixel(lstValues[i])), cs.GridlineColor, 1, cs.GridlinePattern.ToString());
                    }
                }
                for (int i = 0; i < lstSlots.Count; i++)
                {
                    Point objPoint = ToPoint(SlotPixel(lstSlots[i]), 0);
                    AddAxisLabel(lstSlotLabels[i], objPoint, !_ishorizontal);
                    if (cs.IsYGrid)
                    {
                        AddLine(objPlot, objPoint, ToPoint(SlotPixel(lstSlots[i]), ValueLength()), cs.GridlineColor, 1, cs.GridlinePattern.ToString());
                    }
                }

                DrawBars(objPlot);
                if (cs.ParetoGrid)
                {
                    DrawPareto(objPlot);
                }
                DrawRefLines(objPlot);

                Rectangle objBorder = new Rectangle();
                objBorder.Width = _plotwidth;
                objBorder.Height = _plotheight;
                objBorder.Stroke = cs.ChartBorderColor;
                objBorder.StrokeThickness = 1;
                AddElement(_canvas, objBorder, _plotleft, _plottop);
                return 1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// The colour of item index of count on the colour scale, as "#AARRGGBB"; "" when index is
        /// outside 0 to count-1.
        /// </summary>
        public string GetColorMap(int count, int index)
        {
            if (index < 0 || index >= count)
            {
                return "";
            }
            return new ColormapBrush().GetColor(count, index).ToString();
        }
        #endregion

        #region "Private Member"
        /// <summary>
        /// Side by side in each slot, or stacked on one another (negative values downward), each
        /// bar filled with its ColorList entry or the series' FillColor.
        /// </summary>
        private void DrawBars(Canvas objPlot)
        {
            bool blnStacked = _datacollection.BarType == DataCollectionBar.BarTypeEnum.Stacked;
            int intSeries = _datacollection.DataList.Count;
            double dblSlotWidth = SlotLength() / Math.Max(_style.Xmax - _style.Xmin, 1);
            Dictionary<double, double> dicUp = new Dictionary<double, double>();
            Dictionary<double, double> dicDown = new Dictionary<double, double>();
            for (int j = 0; j < intSeries; j++)
            {
                DataSeriesBar ds = _datacollection.DataList[j];
                double dblGroupWidth = ds.BarWidth * dblSlotWidth;
                for (int i = 0; i < ds.LineSeries.Points.Count; i++)
                {
                    Point objData = ds.LineSeries.Points[i];
                    double dblFrom = 0;
                    double dblThick = dblGroupWidth / intSeries;
                    double dblStart = SlotPixel(objData.X) - dblGroupWidth / 2 + j * dblThick;
                    if (blnStacked)
                    {
                        Dictionary<double, double> dicBase = objData.Y >= 0 ? dicUp : dicDown;
                        dicBase.TryGetValue(objData.X, out dblFrom);
                        dicBase[objData.X] = dblFrom + objData.Y;
                        dblThick = dblGroupWidth;
                        dblStart = SlotPixel(objData.X) - dblGroupWidth / 2;
                    }
                    double dblTo = dblFrom + objData.Y;
                    Rect objRect = new Rect(ToPoint(dblStart, ValuePixel(dblFrom)), ToPoint(dblStart + dblThick, ValuePixel(dblTo)));
                    Brush brFill = ds.FillColor;
                    if (i < ds.ColorList.Count && ds.ColorList[i].Trim() != "")
                    {
                        brFill = GetBrush(ds.ColorList[i]);
                    }
                    Rectangle objBar = new Rectangle();
                    objBar.Width = objRect.Width;
                    objBar.Height = objRect.Height;
                    objBar.Fill = GetStyleBrush(brFill, _datacollection.ChartStyle);
                    objBar.Stroke = ds.BorderColor;
                    objBar.StrokeThickness = 1;
                    AddElement(objPlot, objBar, objRect.X, objRect.Y);
                    if (_datacollection.ShowDataValue)
                    {
                        // The value stands beyond the bar's end, on the side it grows to.
                        TextBlock objValue = CreateText(FormatValue(objData.Y, _style.DecimalPoints), _style.LabelFont);
                        Point objEnd = ToPoint(dblStart + dblThick / 2, ValuePixel(dblTo));
                        double dblWidth = objValue.DesiredSize.Width;
                        double dblHeight = objValue.DesiredSize.Height;
                        if (_ishorizontal)
                        {
                            AddElement(objPlot, objValue, objData.Y >= 0 ? objEnd.X + 2 : objEnd.X - dblWidth - 2, objEnd.Y - dblHeight / 2);
                        }
                        else
                        {
                            AddElement(objPlot, objValue, objEnd.X - dblWidth / 2, objData.Y >= 0 ? objEnd.Y - dblHeight : objEnd.Y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The running percentage of each series' total at each bar, against 0 to 100 % on the
        /// right.
        /// </summary>
        private void DrawPareto(Canvas objPlot)
        {
            for (int intPercent = 0; intPercent <= 100; intPercent += 20)
            {
                TextBlock objLabel = CreateText(intPercent.ToString() + " %", _style.LabelFont);
                AddElement(_canvas, objLabel, _plotleft + _plotwidth + 4, _plottop + _plotheight * (1 - intPercent / 100.0) - objLabel.DesiredSize.Height / 2);
            }
            foreach (DataSeriesBar ds in _datacollection.DataList)
            {
                double dblTotal = 0;
                double dblRunning = 0;
                foreach (Point objData in ds.LineSeries.Points)
                {
                    dblTotal += objData.Y;
                }
                if (ds.LinePattern == DataSeries.LinePatternEnum.None || dblTotal == 0)
                {
                    continue;
                }
                Polyline objLine = new Polyline();
                objLine.Stroke = ds.LineColor;
                objLine.StrokeThickness = ds.LineThickness;
                objLine.StrokeDashArray = GetDashArray(ds.LinePattern.ToString());
                foreach (Point objData in ds.LineSeries.Points)
                {
                    dblRunning += objData.Y;
                    objLine.Points.Add(ToPoint(SlotPixel(objData.X), dblRunning / dblTotal * ValueLength()));
                }
                objPlot.Children.Add(objLine);
            }
        }

        /// <summary>
        /// Each entry is "value,label,colour,Pattern,thickness" as InsertRefLine builds it; a
        /// comma in the label adds fields in the middle, so the label is all between the first
        /// field and the last three.
        /// </summary>
        private void DrawRefLines(Canvas objPlot)
        {
            foreach (DataSeriesBar ds in _datacollection.DataList)
            {
                foreach (string strRefLine in ds.RefLineList)
                {
                    string[] strFields = strRefLine.Split(',');
                    int intCount = strFields.Length;
                    double dblValue = Convert.ToDouble(strFields[0]);
                    string strColor = strFields[intCount - 3].Trim();
                    string strPattern = strFields[intCount - 2].Trim();
                    Brush brColor = strColor == "" ? Brushes.Black : GetBrush(strColor);
                    Point objEnd = ToPoint(SlotLength(), ValuePixel(dblValue));
                    if (strPattern.ToLower() != "none")
                    {
                        AddLine(objPlot, ToPoint(0, ValuePixel(dblValue)), objEnd, brColor, Convert.ToDouble(strFields[intCount - 1]), strPattern);
                    }
                    TextBlock objLabel = CreateText(String.Join(",", strFields, 1, intCount - 4), _style.LabelFont);
                    AddElement(objPlot, objLabel, _ishorizontal ? objEnd.X + 2 : objEnd.X - objLabel.DesiredSize.Width - 2, objEnd.Y - objLabel.DesiredSize.Height);
                }
            }
        }

        /// <summary>
        /// Places a tick label outside the plot, under it or left of it, beside its point on the
        /// axis.
        /// </summary>
        private void AddAxisLabel(TextBlock objLabel, Point objPoint, bool blnBottom)
        {
            if (blnBottom)
            {
                AddElement(_canvas, objLabel, _plotleft + objPoint.X - objLabel.DesiredSize.Width / 2, _plottop + _plotheight + 2);
            }
            else
            {
                AddElement(_canvas, objLabel, _plotleft - objLabel.DesiredSize.Width - 4, _plottop + objPoint.Y - objLabel.DesiredSize.Height / 2);
            }
        }

        private void AddLine(Canvas objTarget, Point objFrom, Point objTo, Brush brColor, double dblThickness, string strPattern)
        {
            Line objLine = new Line();
            objLine.X1 = objFrom.X;
            objLine.Y1 = objFrom.Y;
            objLine.X2 = objTo.X;
            objLine.Y2 = objTo.Y;
            objLine.Stroke = brColor;
            objLine.StrokeThickness = dblThickness;
            objLine.StrokeDashArray = GetDashArray(strPattern);
            objTarget.Children.Add(objLine);
        }

        /// <summary>
        /// Dash, Dot and DashDot in any case; anything else is solid.
        /// </summary>
        private DoubleCollection GetDashArray(string strPattern)
        {
            switch (strPattern.Trim().ToLower())
            {
                case "dash":
                    return new DoubleCollection(new double[] { 4, 2 });
                case "dot":
                    return new DoubleCollection(new double[] { 1, 2 });
                case "dashdot":
                    return new DoubleCollection(new double[] { 4, 2, 1, 2 });
                default:
                    return new DoubleCollection();
            }
        }

        private string FormatValue(double dblValue, string strDecimalPoints)
        {
            if (strDecimalPoints.Trim() == "")
            {
                return dblValue.ToString();
            }
            return dblValue.ToString("F" + strDecimalPoints.Trim());
        }

        private double ValueLength()
        {
            return _ishorizontal ? _plotwidth : _plotheight;
        }

        private double SlotLength()
        {
            return _ishorizontal ? _plotheight : _plotwidth;
        }

        /// <summary>
        /// The distance of a value from Ymin along the value axis, in pixels.
        /// </summary>
        private double ValuePixel(double dblValue)
        {
            return (dblValue - _style.Ymin) / (_style.Ymax - _style.Ymin) * ValueLength();
        }

        /// <summary>
        /// The distance of a slot's centre from the start of the category axis, in pixels.
        /// </summary>
        private double SlotPixel(double dblSlot)
        {
            return (dblSlot - 0.5 - _style.Xmin) / Math.Max(_style.Xmax - _style.Xmin, 1) * SlotLength();
        }

        /// <summary>
        /// The point in the plot area of a slot pixel and a value pixel: slots left to right and
        /// values upward, or for horizontal bars slots top to bottom and values left to right.
        /// </summary>
        private Point ToPoint(double dblSlotPixel, double dblValuePixel)
        {
            if (_ishorizontal)
            {
                return new Point(dblValuePixel, dblSlotPixel);
            }
            return new Point(dblSlotPixel, _plotheight - dblValuePixel);
        }
        #endregion
    }
}
