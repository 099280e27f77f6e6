using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Studio.WPFChartControls
{
    /// <summary>
    /// What the WPF bar and pie charts share: the canvas they draw on, the background colour, the
    /// export to an image file and the readers of the colour and font strings that the Windows
    /// Forms controls validate before they hand them on.
    /// </summary>
    public class ChartBase : UserControl
    {
        #region "Fields"
        protected Canvas _canvas = new Canvas();
        private string _generalbackcolor = "White";
        #endregion

        public ChartBase()
        {
            this.Content = _canvas;
            this.Background = Brushes.White;
        }

        #region "Public Property"
        /// <summary>
        /// The chart's background, a colour name or #hex as Validation.ValidateARGB accepts it.
        /// </summary>
        public string General_BackColor
        {
            get
            {
                return _generalbackcolor;
            }
            set
            {
                this.Background = GetBrush(value);
                _generalbackcolor = value;
            }
        }
        #endregion

        #region "Public Member"
        /// <summary>
        /// Renders the chart as it stands and saves it with the encoder that the extension names
        /// (.gif, .png, .jpg or .bmp). Returns 1 on success, -1 on failure.
        /// </summary>
        public int ExportImage(string fileName)
        {
            try
            {
                Size objSize = GetDrawingSize();
                // A chart that was never shown has no layout yet, so it is laid out at the size
                // it was drawn for.
                if (this.ActualWidth == 0 || this.ActualHeight == 0)
                {
                    this.Measure(objSize);
                    this.Arrange(new Rect(objSize));
                }
                // Each draw clears the canvas and adds new shapes, which WPF draws only once they
                // are laid out, and the render runs no layout of its own.
                this.UpdateLayout();
                RenderTargetBitmap objBitmap = new RenderTargetBitmap((int)Math.Ceiling(objSize.Width), (int)Math.Ceiling(objSize.Height), 96, 96, PixelFormats.Pbgra32);
                objBitmap.Render(this);
                BitmapEncoder objEncoder;
                switch (Path.GetExtension(fileName).ToLower())
                {
                    case ".gif":
                        objEncoder = new GifBitmapEncoder();
                        break;
                    case ".jpg":
                        objEncoder = new JpegBitmapEncoder();
                        break;
                    case ".bmp":
                        objEncoder = new BmpBitmapEncoder();
                        break;
                    default:
                        objEncoder = new PngBitmapEncoder();
                        break;
                }
                objEncoder.Frames.Add(BitmapFrame.Create(objBitmap));
                using (FileStream objStream = new FileStream(fileName, FileMode.Create))
                {
                    objEncoder.Save(objStream);
                }
                return 1;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion

        #region "Protected Member"
        /// <summary>
        /// The laid-out size, else 400 by 400, the design size of the Windows Forms controls. A set
        /// Width and Height come first: the host sets them on a resize and redraws at once, before
        /// the new layout.
        /// </summary>
        protected Size GetDrawingSize()
        {
            return new Size(GetLength(this.Width, this.ActualWidth), GetLength(this.Height, this.ActualHeight));
        }

        private double GetLength(double dblSet, double dblActual)
        {
            if (!double.IsNaN(dblSet))
            {
                return dblSet;
            }
            return dblActual > 0 ? dblActual : 400;
        }

        protected Brush GetBrush(string strColor)
        {
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString(strColor.Trim()));
        }

        /// <summary>
        /// Style 0 fills flat, 1 with a linear gradient and 2 with a radial one, each from white to
        /// the colour.
        /// </summary>
        protected Brush GetStyleBrush(Brush brColor, int intStyle)
        {
            SolidColorBrush brSolid = brColor as SolidColorBrush;
            if (brSolid == null || intStyle == 0)
            {
                return brColor;
            }
            if (intStyle == 1)
            {
                return new LinearGradientBrush(Colors.White, brSolid.Color, 45);
            }
            return new RadialGradientBrush(Colors.White, brSolid.Color);
        }

        /// <summary>
        /// A measured text in a font string "text colour,background colour,family,size,style", the
        /// style Bold, Italic, Both or None in any case, as Validation.ValidateCSVFont accepts it.
        /// </summary>
        protected TextBlock CreateText(string strText, string strFont)
        {
            string[] strFields = strFont.Split(',');
            string strStyle = strFields[4].Trim().ToLower();
            TextBlock objText = new TextBlock();
            objText.Text = strText;
            objText.Foreground = GetBrush(strFields[0]);
            objText.Background = GetBrush(strFields[1]);
            objText.FontFamily = new FontFamily(strFields[2].Trim());
            objText.FontSize = Convert.ToDouble(strFields[3].Trim());
            if (strStyle == "bold" || strStyle == "both")
            {
                objText.FontWeight = FontWeights.Bold;
            }
            if (strStyle == "italic" || strStyle == "both")
            {
                objText.FontStyle = FontStyles.Italic;
            }
            objText.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return objText;
        }

        protected void AddElement(Canvas objTarget, UIElement objElement, double dblLeft, double dblTop)
        {
            Canvas.SetLeft(objElement, dblLeft);
            Canvas.SetTop(objElement, dblTop);
            objTarget.Children.Add(objElement);
        }
        #endregion
    }
}
