// Stand-in for NinjaTrader 7's chart window: loads trades from a data file, builds the chart's bars, adds
// WelvaVio or WelvaVioHD with its default settings, replays the history and then the rest of the data as
// live ticks, passes the panel's mouse and keys on, and removes the indicator when the window closes.
// Not NinjaTrader's code.
//   mono Chart.exe WelvaVio|WelvaVioHD [data file]     the chart (starts the licence-list server stand-in,
//                                                      or uses the one already listening)
//   mono Chart.exe --license-server                    the licence-list server stand-in alone
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Indicator;

namespace NinjaTrader.Chart
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 1 && args[0] == "--license-server")
            {
                using (new LicenseListServer())
                {
                    Console.WriteLine("Licence-list server stand-in listening; Ctrl+C ends it.");
                    Thread.Sleep(Timeout.Infinite);
                }
            }
            if (args.Length < 1 || (args[0] != "WelvaVio" && args[0] != "WelvaVioHD"))
            {
                Console.Error.WriteLine("usage: mono Chart.exe WelvaVio|WelvaVioHD [data file]");
                return 2;
            }
            string path = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-trades.txt");

            using (LicenseListServer.StartOrExpect())
            {
                Form window = CreateWindow(args[0], path);
                Application.Run(window);
            }
            return 0;
        }

        /// <summary>The chart window for the indicator over the data file: 5-minute bars, 80 % of them history.</summary>
        public static Form CreateWindow(string indicatorName, string path)
        {
            ChartControl chart = new ChartControl(LoadInstrument(path), new Period(PeriodType.Minute, 5));
            chart.Dock = DockStyle.Fill;
            Replay replay = new Replay(chart, Trade.Load(path), 0.8);
            IndicatorBase indicator = indicatorName == "WelvaVioHD" ? (IndicatorBase)new WelvaVioHD() : new WelvaVio();

            Form window = new Form();
            window.Text = chart.Instrument.FullName + " - " + indicatorName;
            window.StartPosition = FormStartPosition.Manual;
            window.Location = Point.Empty;
            window.Size = new Size(1000, 600);
            window.Controls.Add(chart);

            System.Windows.Forms.Timer ticks = new System.Windows.Forms.Timer();
            ticks.Interval = 20;
            ticks.Tick += (sender, e) =>
            {
                for (int i = 0; i < 5; i++)
                {
                    if (!replay.NextTick())
                    {
                        ticks.Stop();
                        Console.WriteLine("Replay finished.");
                        return;
                    }
                }
            };
            window.Shown += (sender, e) =>
            {
                replay.Add(indicator);
                Console.WriteLine("{0} added; replaying {1} live ticks.", indicatorName, replay.Remaining);
                ticks.Start();
            };
            window.FormClosed += (sender, e) =>
            {
                ticks.Stop();
                replay.Remove(indicator);
            };
            return window;
        }

        /// <summary>The instrument a "#instrument;name;tick size" line of the data file names, else ES with a 0.25 tick.</summary>
        private static Instrument LoadInstrument(string path)
        {
            string line = File.ReadLines(path).FirstOrDefault(l => l.StartsWith("#instrument;"));
            if (line == null)
                return new Instrument("ES 03-27", new MasterInstrument("ES", 0.25));
            string[] fields = line.Split(';');
            return new Instrument(fields[1], new MasterInstrument(fields[1].Split(' ')[0], double.Parse(fields[2], CultureInfo.InvariantCulture)));
        }
    }
}
