// Does NinjaTrader's part for JaldeLin on the stand-in host: loads the bars, walks the indicator
// through its states as the host does, moves it over each closed bar, and prints what the chart
// would show.
// Usage: Example.exe BARS.csv [TICKSIZE] [Name=Value ...]
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.DrawingTools;
using NinjaTrader.NinjaScript.Indicators.OBVIVAN;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The invariant culture makes double.Parse and DateTime.Parse read a dot as the
            // decimal point on any machine, and keeps the time separator in the printed times a
            // colon.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Bars bars = new Bars();
            // Each CSV line becomes one bar. No header row is skipped, and the open in fields[1]
            // is never stored.
            foreach (string line in File.ReadAllLines(args[0]))
            {
                // time,open,high,low,close
                string[] fields = line.Split(',');
                bars.Times.Add(DateTime.Parse(fields[0]));
                bars.Highs.Add(double.Parse(fields[2]));
                bars.Lows.Add(double.Parse(fields[3]));
                bars.Closes.Add(double.Parse(fields[4]));
            }
            // The second argument counts as the tick size only when it has no '='. For example,
            // "bars.csv 0.5 Fast=12" gives firstSetting 2 and tick 0.5, while "bars.csv Fast=12"
            // gives 1 and the default 0.25.
            int firstSetting = args.Length > 1 && !args[1].Contains("=") ? 2 : 1;
            double tickSize = firstSetting == 2 ? double.Parse(args[1]) : 0.25;

            JaldeLin indicator = new JaldeLin();
            try
            {
                // If SetDefaults refuses with UnauthorizedAccessException, the message goes to
                // stderr and the exit code is 1, before any setting, bar or output is touched.
                indicator.SetState(State.SetDefaults);
            }
            catch (UnauthorizedAccessException refusal)
            {
                Console.Error.WriteLine(refusal.Message);
                return 1;
            }

            // As the Indicators dialog does, each setting goes through its property's own type converter.
            for (int i = firstSetting; i < args.Length; i++)
            {
                string[] setting = args[i].Split(new[] { '=' }, 2);
                // The property name must match exactly, including case. An unknown name throws
                // rather than being skipped.
                PropertyInfo property = typeof(JaldeLin).GetProperty(setting[0]) ?? throw new ArgumentException("JaldeLin has no property " + setting[0]);
                // Settings are applied after SetDefaults, so they override its defaults, and
                // before Configure, so Configure already sees them.
                property.SetValue(indicator, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(setting[1]));
            }
            indicator.SetState(State.Configure);
            // The bars and instrument are set before DataLoaded, because the Bars setter builds
            // the Time, High, Low and Close series that a data-loaded indicator reads.
            indicator.Bars = bars;
            indicator.Instrument = new Instrument { MasterInstrument = new MasterInstrument { TickSize = tickSize } };
            indicator.SetState(State.DataLoaded);
            // With Calculate.OnBarClose only closed bars are run: the last bar is still forming.
            for (int bar = 0; bar <= bars.Count - 2; bar++)
                indicator.Update(bar);

            // Rows run oldest first: barsAgo counts down from CurrentBar to 0. With 100 bars,
            // CurrentBar is 98 and 99 rows print. With fewer than 2 bars, CurrentBar stays -1 and
            // no row prints.
            Console.WriteLine("time MACD MACD-brush histogram-brush check-line check-line-brush major-trend scan background background-all");
            for (int barsAgo = indicator.CurrentBar; barsAgo >= 0; barsAgo--)
                Console.WriteLine(string.Join(" ", indicator.Time[barsAgo].ToString("yyyy-MM-dd HH:mm"), indicator.STOCK[barsAgo].ToString("F2"), indicator.PlotBrushes[1][barsAgo], indicator.PlotBrushes[2][barsAgo],
                    indicator.CheckLine[barsAgo].ToString("F2"), indicator.PlotBrushes[4][barsAgo], indicator.MajorTrend[barsAgo].ToString("F2"), indicator.STOCK1[barsAgo].ToString("F2"),
                    indicator.BackBrushes[barsAgo], indicator.BackBrushesAll[barsAgo]));
            foreach (Tuple<string, double, NinjaTrader.Gui.Stroke> line in indicator.Lines)
                Console.WriteLine("line {0} at {1}: {2} {3} {4}", line.Item1, line.Item2, line.Item3.Brush, line.Item3.DashStyleHelper, line.Item3.Width);
            // Drawings are keyed by tag, so only the last drawing with each tag is printed.
            foreach (DrawingTool drawing in indicator.DrawObjects.Values)
                Console.WriteLine("{0} {1} {2} {3} on the {4} panel", drawing.Tag, drawing.Kind, string.Join(" ", drawing.Values), drawing.Brush, drawing.IsOnPricePanel ? "price" : "indicator");
            // Each sound is printed with the time of the bar on which it was asked for.
            foreach (Tuple<DateTime, string> sound in indicator.Sounds)
                Console.WriteLine("sound at {0:yyyy-MM-dd HH:mm}: {1}", sound.Item1, sound.Item2);
            return 0;
        }
    }
}
