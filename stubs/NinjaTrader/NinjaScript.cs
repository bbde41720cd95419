// A plain stand-in for NinjaTrader 8's NinjaScript data types: states, series read and
// written by bars ago, the bars that the host loads and the instrument they belong to.
using System;
using System.Collections.Generic;
using NinjaTrader.NinjaScript.Indicators;

namespace NinjaTrader.NinjaScript
{
    public enum State
    {
        SetDefaults,
        Configure,
        DataLoaded,
        Terminated
    }

    public enum Calculate
    {
        OnBarClose
    }

    public interface ISeries<T>
    {
        T this[int barsAgo] { get; }
    }

    // One value a bar, counted back from the bar its owner is on; a bar never set reads as the default.
    public class Series<T> : ISeries<T>
    {
        private readonly Indicator owner;
        private readonly List<T> values;
        private readonly T defaultValue;

        public Series(Indicator owner, T defaultValue = default(T), List<T> values = null)
        {
            this.owner = owner;
            this.defaultValue = defaultValue;
            this.values = values ?? new List<T>();
        }

        public T this[int barsAgo]
        {
            get
            {
                int bar = owner.CurrentBar - barsAgo;
                return bar < values.Count ? values[bar] : defaultValue;
            }
            set
            {
                int bar = owner.CurrentBar - barsAgo;
                while (values.Count <= bar)
                    values.Add(defaultValue);
                values[bar] = value;
            }
        }
    }

    public class Bars
    {
        public readonly List<DateTime> Times = new List<DateTime>();
        public readonly List<double> Highs = new List<double>();
        public readonly List<double> Lows = new List<double>();
        public readonly List<double> Closes = new List<double>();

        public int Count
        {
            get { return Times.Count; }
        }

        // The first bar at or after the time, -1 where there is none.
        public int GetBar(DateTime time)
        {
            return Times.FindIndex(t => t >= time);
        }
    }

    public class Instrument
    {
        public MasterInstrument MasterInstrument { get; set; }
    }

    public class MasterInstrument
    {
        public double TickSize { get; set; }

        public double RoundToTickSize(double value)
        {
            return Math.Round(value / TickSize) * TickSize;
        }
    }
}
