/*
 * Runs a Windows Forms window with a bar chart, a pie chart and a web browser side by side, and
 * fills both charts with sample data in its constructor. Once the form is shown, it draws both
 * charts, saves each one as a .png file in the program's folder, and then opens the first
 * command-line argument, if one was given.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ChartDemo
{
    /// <summary>
    /// Shows the library's BarChart, PieChart and WebBrowser on one form, saves both charts as
    /// .png files beside the program and opens the address given as the first argument, if any.
    /// The charts host WPF, so they draw on Windows only.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms, and the WPF content the charts host, need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // An empty string means no address, and DemoForm_Shown checks for it.
            Application.Run(new DemoForm(args.Length > 0 ? args[0] : ""));
        }
    }

    class DemoForm : Form
    {
        private Studio.ChartControls.BarChart _barchart = new Studio.ChartControls.BarChart();
        private Studio.ChartControls.PieChart _piechart = new Studio.ChartControls.PieChart();
        private Studio.ChartControls.WebBrowser _webbrowser = new Studio.ChartControls.WebBrowser();
        private string _url;

        public DemoForm(string strUrl)
        {
            _url = strUrl;
            this.Text = "ChartDemo";
            this.ClientSize = new System.Drawing.Size(1200, 400);
            _barchart.Location = new System.Drawing.Point(0, 0);
            // Each control starts 400 pixels right of the one before, so the three share the
            // 1200-wide client area.
            _piechart.Location = new System.Drawing.Point(400, 0);
            _webbrowser.Location = new System.Drawing.Point(800, 0);
            this.Controls.Add(_barchart);
            this.Controls.Add(_piechart);
            this.Controls.Add(_webbrowser);

            _barchart.Title = "Sales by region";
            _barchart.InsertAll("North,South,East,West", "120,80,95,60", "");
            _barchart.InsertRefLine("Target", 90, "Red", "Dash", 2);
            _piechart.Title = "Fruit sold";
            _piechart.InsertData("Apples", 40, "");
            _piechart.InsertData("Pears", 25, "");
            _piechart.InsertData("Plums", 15, "");
            // Drawing and export are left until the form is first displayed.
            this.Shown += new EventHandler(DemoForm_Shown);
        }

        private void DemoForm_Shown(object sender, EventArgs e)
        {
            _barchart.Draw();
            _piechart.Draw();
            // Each export follows its Draw call, so the saved file holds the data that was just
            // drawn.
            _barchart.ExportImage(Path.Combine(Application.StartupPath, "BarChart.png"));
            _piechart.ExportImage(Path.Combine(Application.StartupPath, "PieChart.png"));
            if (_url != "")
            {
                _webbrowser.Url = _url;
            }
        }
    }
}
