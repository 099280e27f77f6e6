using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Studio.WPFChartControls
{
    /// <summary>
    /// The WPF pie chart that Studio.ChartControls.PieChart hosts. The host sets PieStyle and
    /// PieLegend, then DrawChart draws the title, one slice per value and the legend anew.
    /// </summary>
    public class PieChart : ChartBase
    {
        public enum ChartStyleMode
        {
            Flat = 0,
            LinearGradient = 1,
            RadialGradient = 2
        }

        #region "Fields"
        private PieStyle _piestyle = new PieStyle();
        private PieLegend _pielegend = new PieLegend();
        #endregion

        #region "Public Property"
        public PieStyle PieStyle
        {
            get
            {
                return _piestyle;
            }
            set
            {
                _piestyle = value;
            }
        }
        public PieLegend PieLegend
        {
            get
            {
                return _pielegend;
            }
            set
            {
                _pielegend = value;
            }
        }
        #endregion

        #region "Public Member"
        /// <summary>
        /// Clears the canvas and draws the chart anew: slices clockwise from twelve o'clock in list
        /// order, slices of 0 left out, the title alone when the total is 0. Returns 1, or -1 if
        /// anything throws.
        /// </summary>
        public int DrawChart()
        {
            try
            {
                _canvas.Children.Clear();
                Size objSize = GetDrawingSize();
                TextBlock objTitle = CreateText(_piestyle.Title, _piestyle.TitleFont);
                AddElement(_canvas, objTitle, (objSize.Width - objTitle.DesiredSize.Width) / 2, 10);
                double dblTop = 10 + objTitle.DesiredSize.Height + 10;
                double dblTotal = 0;
                double dblMaxExplode = 0;
                for (int i = 0; i < _piestyle.DataList.Count; i++)
                {
                    dblTotal += _piestyle.DataList[i];
                    dblMaxExplode = Math.Max(dblMaxExplode, _piestyle.ExplodeList[i]);
                }
                if (dblTotal <= 0)
                {
                    return 1;
                }
                // The legend stands at the right, one row per slice; without it the pie takes the
                // room.
                double dblLegendWidth = 0;
                if (_pielegend.IsLegendVisible)
                {
                    StackPanel objLegend = new StackPanel();
                    for (int i = 0; i < _piestyle.DataList.Count; i++)
                    {
                        if (_piestyle.DataList[i] == 0)
                        {
                            continue;
                        }
                        StackPanel objRow = new StackPanel();
                        objRow.Orientation = Orientation.Horizontal;
                        objRow.Margin = new Thickness(2);
                        Rectangle objMarker = new Rectangle();
                        objMarker.Width = 12;
                        objMarker.Height = 12;
                        objMarker.Margin = new Thickness(0, 0, 4, 0);
                        objMarker.Fill = GetStyleBrush(GetSliceColor(i), (int)_pielegend.ChartStyle);
                        objMarker.Stroke = Brushes.Black;
                        TextBlock objLabel = new TextBlock();
                        objLabel.Text = _piestyle.LabelList[i];
                        objRow.Children.Add(objMarker);
                        objRow.Children.Add(objLabel);
                        objLegend.Children.Add(objRow);
                    }
                    objLegend.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    dblLegendWidth = objLegend.DesiredSize.Width + 20;
                    AddElement(_canvas, objLegend, objSize.Width - dblLegendWidth + 10, dblTop + (objSize.Height - dblTop - objLegend.DesiredSize.Height) / 2);
                }
                double dblAreaWidth = objSize.Width - dblLegendWidth;
                double dblAreaHeight = objSize.Height - dblTop;
                // The radius leaves room for the slice that is moved out the furthest.
                double dblRadius = Math.Max(Math.Min(dblAreaWidth, dblAreaHeight) / 2 - 10, 1) / (1 + dblMaxExplode);
                Point objCentre = new Point(dblAreaWidth / 2, dblTop + dblAreaHeight / 2);
                double dblAngle = 0;
                for (int i = 0; i < _piestyle.DataList.Count; i++)
                {
                    if (_piestyle.DataList[i] == 0)
                    {
                        continue;
                    }
                    double dblSweep = _piestyle.DataList[i] / dblTotal * 360;
                    Point objCentreSlice = PointOnCircle(objCentre, _piestyle.ExplodeList[i] * dblRadius, dblAngle + dblSweep / 2);
                    Geometry objGeometry;
                    if (dblSweep >= 360)
                    {
                        objGeometry = new EllipseGeometry(objCentreSlice, dblRadius, dblRadius);
                    }
                    else
                    {
                        PathFigure objFigure = new PathFigure();
                        objFigure.StartPoint = objCentreSlice;
                        objFigure.IsClosed = true;
                        objFigure.Segments.Add(new LineSegment(PointOnCircle(objCentreSlice, dblRadius, dblAngle), true));
                        objFigure.Segments.Add(new ArcSegment(PointOnCircle(objCentreSlice, dblRadius, dblAngle + dblSweep), new Size(dblRadius, dblRadius), 0, dblSweep > 180, SweepDirection.Clockwise, true));
                        PathGeometry objPath = new PathGeometry();
                        objPath.Figures.Add(objFigure);
                        objGeometry = objPath;
                    }
                    Path objSlice = new Path();
                    objSlice.Data = objGeometry;
                    objSlice.Fill = GetStyleBrush(GetSliceColor(i), (int)_piestyle.ChartStyle);
                    objSlice.Stroke = Brushes.White;
                    objSlice.StrokeThickness = 1;
                    _canvas.Children.Add(objSlice);
                    dblAngle += dblSweep;
                }
                return 1;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion

        #region "Private Member"
        /// <summary>
        /// With the Custom colour map, ColorList[i] where it is not blank; else the colour scale's
        /// colour for item i of all.
        /// </summary>
        private Brush GetSliceColor(int intIndex)
        {
            if (_piestyle.ColormapBrushes.ColormapBrushType == ColormapBrush.ColormapBrushEnum.Custom && _piestyle.ColorList[intIndex].Trim() != "")
            {
                return GetBrush(_piestyle.ColorList[intIndex]);
            }
            return new SolidColorBrush(_piestyle.ColormapBrushes.GetColor(_piestyle.DataList.Count, intIndex));
        }

        /// <summary>
        /// The point at a distance from the centre, at an angle in degrees clockwise from twelve
        /// o'clock.
        /// </summary>
        private Point PointOnCircle(Point objCentre, double dblDistance, double dblAngle)
        {
            double dblRadians = dblAngle * Math.PI / 180;
            return new Point(objCentre.X + dblDistance * Math.Sin(dblRadians), objCentre.Y - dblDistance * Math.Cos(dblRadians));
        }
        #endregion
    }

    /// <summary>
    /// The slices of the WPF pie chart, their labels, colours and explode fractions in step, and
    /// its title.
    /// </summary>
    public class PieStyle
    {
        public List<double> DataList { get; } = new List<double>();
        public List<string> LabelList { get; } = new List<string>();
        public List<string> ColorList { get; } = new List<string>();
        /// <summary>
        /// Moves slice i out from the centre by that fraction of the radius.
        /// </summary>
        public List<double> ExplodeList { get; } = new List<double>();
        public ColormapBrush ColormapBrushes { get; } = new ColormapBrush();
        public string Title { get; set; } = "";
        public string TitleFont { get; set; } = "Black,White,Arial,14,None";
        public PieChart.ChartStyleMode ChartStyle { get; set; } = PieChart.ChartStyleMode.Flat;
    }

    public class PieLegend
    {
        public bool IsLegendVisible { get; set; } = true;
        /// <summary>
        /// How the legend's markers are filled.
        /// </summary>
        public PieChart.ChartStyleMode ChartStyle { get; set; } = PieChart.ChartStyleMode.Flat;
    }

    /// <summary>
    /// The colour scale of the charts: count items evenly spaced from blue through green and
    /// yellow to red. With Custom, the pie chart takes its own colours where it has them.
    /// </summary>
    public class ColormapBrush
    {
        public enum ColormapBrushEnum
        {
            Jet,
            Custom
        }
        public ColormapBrushEnum ColormapBrushType { get; set; } = ColormapBrushEnum.Jet;

        public Color GetColor(int count, int index)
        {
            double dblPosition = count > 1 ? 4.0 * index / (count - 1) : 0;
            return Color.FromRgb(GetChannel(dblPosition - 3), GetChannel(dblPosition - 2), GetChannel(dblPosition - 1));
        }

        private byte GetChannel(double dblDistance)
        {
            return (byte)(255 * Math.Max(0, Math.Min(1, 1.5 - Math.Abs(dblDistance))));
        }
    }
}
