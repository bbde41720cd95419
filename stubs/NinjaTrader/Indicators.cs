// A plain stand-in for the NinjaTrader 8 built-in indicators that JaldeLin creates, each
// computed bar by bar from its input or its bars by the usual public formula.
using System;
using System.Windows.Media;
using NinjaTrader.Gui;

namespace NinjaTrader.NinjaScript.Indicators
{
    // The MACD line only: JaldeLin never reads the signal line that the smooth period gives.
    public class MACD : Indicator
    {
        private readonly int fast;
        private readonly int slow;

        public MACD(int fast, int slow)
        {
            this.fast = fast;
            this.slow = slow;
            AddPlot(new Stroke(Brushes.DarkCyan, 1), PlotStyle.Line, "Macd");
        }

        protected override void OnBarUpdate()
        {
            Value[0] = EMA(fast)[0] - EMA(slow)[0];
        }
    }

    public class EMA : Indicator
    {
        private readonly double weight;

        public EMA(int period)
        {
            weight = 2.0 / (period + 1);
            AddPlot(new Stroke(Brushes.Goldenrod, 1), PlotStyle.Line, "EMA");
        }

        protected override void OnBarUpdate()
        {
            Value[0] = CurrentBar == 0 ? Input[0] : weight * Input[0] + (1 - weight) * Value[1];
        }
    }

    public class SMA : Indicator
    {
        private readonly int period;
        private double sum;

        public SMA(int period)
        {
            this.period = period;
            AddPlot(new Stroke(Brushes.Goldenrod, 1), PlotStyle.Line, "SMA");
        }

        protected override void OnBarUpdate()
        {
            sum += Input[0] - (CurrentBar >= period ? Input[period] : 0);
            Value[0] = sum / Math.Min(CurrentBar + 1, period);
        }
    }

    // Commodity Channel Index of the typical price.
    public class CCI : Indicator
    {
        private readonly int period;
        private readonly Series<double> typical;

        public CCI(int period)
        {
            this.period = period;
            typical = new Series<double>(this);
            AddPlot(new Stroke(Brushes.Goldenrod, 1), PlotStyle.Line, "CCI");
        }

        protected override void OnBarUpdate()
        {
            typical[0] = (High[0] + Low[0] + Close[0]) / 3;
            int count = Math.Min(CurrentBar + 1, period);
            double mean = 0;
            double deviation = 0;
            for (int i = 0; i < count; i++)
                mean += typical[i] / count;
            for (int i = 0; i < count; i++)
                deviation += Math.Abs(typical[i] - mean) / count;
            Value[0] = deviation == 0 ? 0 : (typical[0] - mean) / (0.015 * deviation);
        }
    }

    // Where the RSI stands between its lowest and highest of the period, from 0 to 1.
    public class StochRSI : Indicator
    {
        private readonly int period;
        private readonly Series<double> rsi;
        private double averageGain;
        private double averageLoss;

        public StochRSI(int period)
        {
            this.period = period;
            rsi = new Series<double>(this);
            AddPlot(new Stroke(Brushes.DarkCyan, 1), PlotStyle.Line, "StochRSI");
        }

        protected override void OnBarUpdate()
        {
            double change = CurrentBar == 0 ? 0 : Input[0] - Input[1];
            int count = Math.Min(CurrentBar + 1, period);
            averageGain = (averageGain * (count - 1) + Math.Max(change, 0)) / count;
            averageLoss = (averageLoss * (count - 1) + Math.Max(-change, 0)) / count;
            rsi[0] = averageLoss == 0 ? (averageGain == 0 ? 50 : 100) : 100 - 100 / (1 + averageGain / averageLoss);
            double lowest = rsi[0];
            double highest = rsi[0];
            for (int i = 1; i < count; i++)
            {
                lowest = Math.Min(lowest, rsi[i]);
                highest = Math.Max(highest, rsi[i]);
            }
            Value[0] = highest == lowest ? 0 : (rsi[0] - lowest) / (highest - lowest);
        }
    }

    // Average true range, smoothed the Wilder way.
    public class ATR : Indicator
    {
        private readonly int period;

        public ATR(int period)
        {
            this.period = period;
            AddPlot(new Stroke(Brushes.DarkCyan, 1), PlotStyle.Line, "ATR");
        }

        protected override void OnBarUpdate()
        {
            double trueRange = High[0] - Low[0];
            if (CurrentBar > 0)
                trueRange = Math.Max(trueRange, Math.Max(Math.Abs(High[0] - Close[1]), Math.Abs(Low[0] - Close[1])));
            int count = Math.Min(CurrentBar + 1, period);
            Value[0] = CurrentBar == 0 ? trueRange : (Value[1] * (count - 1) + trueRange) / count;
        }
    }
}
