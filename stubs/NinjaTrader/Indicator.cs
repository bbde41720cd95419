// A plain stand-in for NinjaTrader 8's Indicator base class, written from what JaldeLin calls.
// It does the host's part for one indicator: it walks its states, hands it the bars, moves it
// bar by bar with the built-in indicators it asks for, and stands in for the chart (drawings,
// lines and background are recorded, not rendered), the sound device (a sound asked for is
// recorded with its bar's time) and the vendor licence server (it always refuses).
using System;
using System.Collections.Generic;
using System.Windows.Media;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript.DrawingTools;

namespace NinjaTrader.NinjaScript.Indicators
{
    public abstract class Indicator : ISeries<double>
    {
        private readonly List<Tuple<string, ISeries<double>, Indicator>> children = new List<Tuple<string, ISeries<double>, Indicator>>();
        private Bars bars;
        private bool isStarted;

        protected Indicator()
        {
            CurrentBar = -1;
            Values = new List<Series<double>>();
            PlotBrushes = new List<Series<Brush>>();
            BackBrushes = new Series<Brush>(this);
            BackBrushesAll = new Series<Brush>(this);
        }

        public string Description { get; set; }
        public string Name { get; set; }
        public Calculate Calculate { get; set; }
        public bool IsOverlay { get; set; }
        public bool DisplayInDataBox { get; set; }
        public bool DrawOnPricePanel { get; set; }
        public bool DrawHorizontalGridLines { get; set; }
        public bool DrawVerticalGridLines { get; set; }
        public bool PaintPriceMarkers { get; set; }
        public ScaleJustification ScaleJustification { get; set; }
        public bool IsSuspendedWhileInactive { get; set; }
        public bool ArePlotsConfigurable { get; set; }
        public bool AreLinesConfigurable { get; set; }

        public State State { get; private set; }
        public int CurrentBar { get; private set; }
        public Instrument Instrument { get; set; }

        public Bars Bars
        {
            get { return bars; }
            set
            {
                bars = value;
                Time = new Series<DateTime>(this, default(DateTime), value.Times);
                High = new Series<double>(this, 0, value.Highs);
                Low = new Series<double>(this, 0, value.Lows);
                Close = new Series<double>(this, 0, value.Closes);
                Input = Close;
            }
        }

        public Series<DateTime> Time { get; private set; }
        public Series<double> High { get; private set; }
        public Series<double> Low { get; private set; }
        public Series<double> Close { get; private set; }
        public ISeries<double> Input { get; private set; }

        public double TickSize
        {
            get { return Instrument.MasterInstrument.TickSize; }
        }

        // One series a plot, in AddPlot order; the first is the indicator's own value.
        public List<Series<double>> Values { get; }
        public List<Series<Brush>> PlotBrushes { get; }
        public Series<Brush> BackBrushes { get; }
        public Series<Brush> BackBrushesAll { get; }
        public readonly List<Tuple<string, double, Stroke>> Lines = new List<Tuple<string, double, Stroke>>();
        public readonly Dictionary<string, DrawingTool> DrawObjects = new Dictionary<string, DrawingTool>();
        public readonly List<Tuple<DateTime, string>> Sounds = new List<Tuple<DateTime, string>>();

        public Series<double> Value
        {
            get { return Values[0]; }
        }

        public double this[int barsAgo]
        {
            get { return Value[barsAgo]; }
        }

        // The background of the current bar in this panel.
        public Brush BackBrush
        {
            get { return BackBrushes[0]; }
            set { BackBrushes[0] = value; }
        }

        // The background of the current bar in all panels.
        public Brush BackBrushAll
        {
            get { return BackBrushesAll[0]; }
            set { BackBrushesAll[0] = value; }
        }

        // The host walks the states in order from SetDefaults; nothing moves once Terminated.
        public void SetState(State state)
        {
            if (State == State.Terminated || state != (isStarted ? State + 1 : State.SetDefaults))
                throw new InvalidOperationException(GetType().Name + " cannot go from " + State + " to " + state);
            isStarted = true;
            State = state;
            OnStateChange();
        }

        // Runs OnBarUpdate on each bar up to this one, the built-in indicators first.
        public void Update(int bar)
        {
            if (State != State.DataLoaded)
                throw new InvalidOperationException(GetType().Name + " is not running: " + State);
            while (CurrentBar < bar)
            {
                CurrentBar++;
                foreach (Tuple<string, ISeries<double>, Indicator> child in children)
                    child.Item3.Update(CurrentBar);
                OnBarUpdate();
            }
        }

        protected virtual void OnStateChange()
        {
        }

        protected virtual void OnBarUpdate()
        {
        }

        protected void AddPlot(Stroke stroke, PlotStyle plotStyle, string name)
        {
            Values.Add(new Series<double>(this));
            PlotBrushes.Add(new Series<Brush>(this, stroke.Brush));
        }

        protected void AddLine(Stroke stroke, double value, string name)
        {
            Lines.Add(Tuple.Create(name, value, stroke));
        }

        protected void PlaySound(string soundFile)
        {
            Sounds.Add(Tuple.Create(Time[0], soundFile));
        }

        // The vendor licence server: no key, setting or date passes it here.
        protected void VendorLicense(string vendor, string product, string url, string email)
        {
            State = State.Terminated;
            throw new UnauthorizedAccessException(product + " by " + vendor + " is not licensed on this machine (" + url + ", " + email + ")");
        }

        public MACD MACD(int fast, int slow, int smooth)
        {
            return Child("MACD" + fast + "," + slow + "," + smooth, null, () => new MACD(fast, slow));
        }

        public EMA EMA(int period)
        {
            return Child("EMA" + period, null, () => new EMA(period));
        }

        public SMA SMA(ISeries<double> input, int period)
        {
            return Child("SMA" + period, input, () => new SMA(period));
        }

        public CCI CCI(int period)
        {
            return Child("CCI" + period, null, () => new CCI(period));
        }

        public StochRSI StochRSI(int period)
        {
            return Child("StochRSI" + period, null, () => new StochRSI(period));
        }

        public ATR ATR(int period)
        {
            return Child("ATR" + period, null, () => new ATR(period));
        }

        // The same arguments give the same built-in indicator, brought up to this one's bar.
        private T Child<T>(string key, ISeries<double> input, Func<T> create) where T : Indicator
        {
            Tuple<string, ISeries<double>, Indicator> found = children.Find(c => c.Item1 == key && c.Item2 == input);
            T child = found == null ? create() : (T)found.Item3;
            if (found == null)
            {
                child.Bars = Bars;
                child.Instrument = Instrument;
                child.Input = input ?? child.Close;
                child.State = State.DataLoaded;
                children.Add(Tuple.Create(key, input, (Indicator)child));
            }
            child.Update(CurrentBar);
            return child;
        }
    }
}
