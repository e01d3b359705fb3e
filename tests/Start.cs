using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NinjaTrader.Chart;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Indicator;
using Security.Native;
using Xunit;

namespace WelvaVio.Tests
{
    // The start: the chart window runs the indicator, whose licence check the list server refuses.
    public class Start : IDisposable
    {
        private readonly LicenseListServer server = LicenseListServer.StartOrExpect();

        public void Dispose()
        {
            if (server != null)
                server.Dispose();
        }

        internal static Form OpenChart(string indicatorName)
        {
            Form window = Program.CreateWindow(indicatorName, System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Uri(typeof(Start).Assembly.CodeBase).LocalPath), "sample-trades.txt"));
            window.Show();
            Application.DoEvents();
            return window;
        }

        internal static IEnumerable<Delegate> Handlers(Control control)
        {
            EventHandlerList events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
            for (Type type = control.GetType(); type != null; type = type.BaseType)
                foreach (FieldInfo key in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(f => f.FieldType == typeof(object)))
                    if (events[key.GetValue(null)] != null)
                        foreach (Delegate handler in events[key.GetValue(null)].GetInvocationList())
                            yield return handler;
        }

        [Fact]
        public void WelvaVioIsRefusedAndStaysOffTheChart()
        {
            using (Form window = OpenChart("WelvaVio"))
            {
                ChartControl chart = (ChartControl)window.Controls[0];
                IndicatorBase wand = chart.Indicators.Single();

                Assert.Empty(((ToolStrip)chart.Controls["tsMain"]).Items);
                Assert.Contains(Handlers(chart.ChartPanel), handler => handler.Target == chart);
                Assert.DoesNotContain(Handlers(chart.ChartPanel), handler => handler.Target == wand);
                window.Close();
            }
        }

        [Fact]
        public void WelvaVioHDIsRefusedWritesItsLicenceMessageAndAccumulatesNothing()
        {
            using (Form window = OpenChart("WelvaVioHD"))
            {
                ChartControl chart = (ChartControl)window.Controls[0];
                IndicatorBase wand = chart.Indicators.Single();

                Assert.Contains(NativeCryptoHelper.DecodeResourceString(376), wand.FixedTexts.Values);
                Assert.Null(typeof(WelvaVioHD).GetField("samples", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wand));
                Assert.Empty(((ToolStrip)chart.Controls["tsMain"]).Items);
                window.Close();
            }
        }
    }
}
