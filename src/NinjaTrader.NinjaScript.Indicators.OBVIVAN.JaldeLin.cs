/*
 * Computes a MACD line from the fast, slow and smooth periods and draws it as a line and a
 * histogram, coloured by CCI strength and by the slope of an EMA(10) minus EMA(50) trend value. It
 * also marks zero crossings and the running extreme of each swing, plays zone and crossover
 * sounds, and draws diamonds where the histogram crosses an SMA of the MACD. OnStateChange has to
 * pass through SetDefaults, Configure and DataLoaded before OnBarUpdate runs. The plots added in
 * Configure fix the Values indices that the series properties read, and the CCI, SMA and StochRSI
 * instances come from DataLoaded. OnBarUpdate keeps its swing, zone and alert state in private
 * fields that carry from bar to bar. On the second-to-last bar it replays two collected lists once
 * to draw the shifted scan values and the peak-time markers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Media;
using NinjaTrader.Core;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Tools;
using NinjaTrader.NinjaScript.DrawingTools;

namespace NinjaTrader.NinjaScript.Indicators.OBVIVAN
{
    /// <summary>
    /// Orders the property-grid groups by number: Parameters comes first, Time Line second,
    /// Histogram third, and so on, whatever order the attributes are written in.
    /// </summary>
    [CategoryOrder("Parameters", 1)]
    [CategoryOrder("Scan", 4)]
    [CategoryOrder("Zero", 11)]
    [CategoryOrder("Cross Over", 6)]
    [CategoryOrder("Upper Band", 7)]
    [CategoryOrder("Time", 5)]
    [CategoryOrder("Lower Band", 8)]
    [CategoryOrder("Time Line", 2)]
    [CategoryOrder("Histogram", 3)]
    public class JaldeLin : Indicator
    {
        /// <summary>
        /// Called by the platform at each state change. SetDefaults fills in property defaults.
        /// Configure adds plots and lines, and their order fixes the Values and PlotBrushes indices
        /// used in OnBarUpdate. DataLoaded builds the helper indicators that OnBarUpdate reads.
        /// </summary>
        protected override void OnStateChange()
        {
            if (State == State.SetDefaults)
            {
                Description = @"Enter the description for your new custom Indicator here.";
                Name = "JaldeLin";
                // With OnBarClose, OnBarUpdate runs once per closed bar. Every [0] read is the
                // last completed bar, and each once-per-swing flag can change at most once per
                // bar.
                Calculate = Calculate.OnBarClose;
                IsOverlay = false;
                DisplayInDataBox = true;
                // This default only sets the starting state. OnBarUpdate switches DrawOnPricePanel
                // off and on around its Draw calls to choose which panel each object lands in.
                DrawOnPricePanel = true;
                DrawHorizontalGridLines = true;
                DrawVerticalGridLines = true;
                PaintPriceMarkers = true;
                ScaleJustification = NinjaTrader.Gui.Chart.ScaleJustification.Right;
                //Disable this property if your indicator requires custom values that cumulate with each new market data event. 
                //See Help Guide for additional information.
                IsSuspendedWhileInactive = true;
                // Plot and line styling is locked in the UI. Their colours and widths come from
                // the custom brush and width properties, which are read when Configure builds the
                // strokes.
                ArePlotsConfigurable = false;
                AreLinesConfigurable = false;

		string Line225 = "ABC123SingleIndicator";
		string Line225a = "ABC123Trader";
		string Line225b = "register@vendor.example";
		string Line225c = "https://vendor.example";
		// Passes the four local strings to the platform's VendorLicense call during SetDefaults,
		// in the argument order that call takes.
		VendorLicense(Line225a, Line225, Line225c, Line225b);

		// The default sound paths are built under the platform install directory's sounds folder.
		// The user can replace each one through its FilePathPicker property, and PlaySound later
		// uses whatever path is stored.
		BuySoundFile = NinjaTrader.Core.Globals.InstallDir + @"\sounds\" + "ABC123Tradersounds" + @"\" + "BuySignal.wav";
                SellSoundFile = NinjaTrader.Core.Globals.InstallDir + @"\sounds\" + "ABC123Tradersounds" + @"\" + "SellSignal.wav";
		Zone1AlertSound = NinjaTrader.Core.Globals.InstallDir + @"\sounds\" + "ABC123Tradersounds" + @"\" + "Alert2.wav";
		Zone2AlertSound = NinjaTrader.Core.Globals.InstallDir + @"\sounds\" + "ABC123Tradersounds" + @"\" + "Alert3.wav";
		HistoricalCrossoverSound = NinjaTrader.Core.Globals.InstallDir + @"\sounds\" + "ABC123Tradersounds" + @"\" + "Alert4.wav";

            }
	//##################################################################################################################################################

            else if (State == State.Configure)
            {
		// The order of the AddPlot calls fixes the indices: 0 is STOCK1 (scan), 1 is STOCK (MACD
		// line), 2 is STOCK2 (histogram), 3 is MajorTrend and 4 is CheckLine. AddLine calls take
		// no Values slot, so moving any AddPlot would change which series the properties and
		// PlotBrushes[n] refer to.
		AddPlot(new Stroke(eScanColor, 2), PlotStyle.Line, "STOCK1");
                AddPlot(new Stroke(Brushes.Green, 2), PlotStyle.Line, "STOCK");
		// The histogram width comes from HistogramWidth. Its base colour only shows on bars where
		// the angle logic in OnBarUpdate leaves PlotBrushes[2] unset, for example when the angle
		// is exactly zero.
		AddPlot(new Stroke(eHistogramColor, nHistogramWidth), PlotStyle.Bar, "STOCK2");
		AddLine(new Stroke(eZeroLineColor, DashStyleHelper.Solid, 1), 0, "MiddleLine");
		
		// The band levels default to 40 and -40, and their default brushes are Transparent. These
		// properties are hidden, so the bands stay invisible unless the values are changed in code
		// or in saved settings.
		AddLine(new Stroke(eUpperBandColor, eUpperBandStyle, nUpperBandWidth), nUpperBandValue, "UpperLine");
		AddLine(new Stroke(eLowerBandColor, eLowerBandStyle, nLowerBandWidth), nLowerBandValue, "LowerLine");
		// OnBarUpdate never sets a per-bar brush for index 3, so this plot stays transparent. Its
		// values are still written each bar and read back as MajorTrend[1] for the slope angle.
		AddPlot(new Stroke(Brushes.Transparent, nHistogramWidth), PlotStyle.Bar, "MajorTrend");

		// Two fixed white reference lines at +2 and -2. Unlike the band lines, they have no
		// configurable properties.
		AddLine(new Stroke(Brushes.White, DashStyleHelper.Solid, 1), 2, "UpperLineM");
		AddLine(new Stroke(Brushes.White, DashStyleHelper.Solid, 1), -2, "LowerLineM");
 
		// CheckLine holds the SMA of the MACD. Its colour is set per bar from whether the SMA rose
		// or fell.
		AddPlot(new Stroke(Brushes.LightSkyBlue, DashStyleHelper.Solid, 2), PlotStyle.Bar, "CheckLine");
		
		// Clearing this flag lets the first OnBarUpdate call draw the zone regions exactly once.
		bDrawnRegion = false;

                Name = "";

            }
	//##################################################################################################################################################
            else if (State == State.DataLoaded)
            {
		// Builds the helper indicators once: CCI(14) for the energy colours, an SMA of the MACD
		// over nSMAPeriod bars (default 20) for CheckLine, and StochRSI(14) for the push dots.
		// OnBarUpdate reads them through these fields.
		SCCI = CCI(14);
		sma = SMA(MACD(nFastPeriod, nSlowPeriod, nSmooth), nSMAPeriod);
                STOCHRSI = StochRSI(14);

            }

	}

        /// <summary>
        /// Runs once per closed bar in the order written, and the order matters. The colour logic
        /// compares the current MACD with STOCK[1] before STOCK[0] is assigned. Each later section
        /// reads STOCK[0] and STOCK2[0] after they are set, and the final block draws everything
        /// collected once the second-to-last bar is reached.
        /// </summary>
        protected override void OnBarUpdate()
        {
	    // On the first bar, seeds the peak tracker with the first MACD value and bar time. This
	    // first time is not shifted by nTimeLineDaysBack, unlike every later peak time.
	    if (CurrentBar == 0)
	    {
		dStockPrice = MACD(nFastPeriod, nSlowPeriod, nSmooth)[0];
		tPeakTime = Time[0];

		// A MACD of exactly zero counts as below zero here, which matches the crossing seed
		// further down.
		if (MACD(nFastPeriod, nSlowPeriod, nSmooth)[0]	> 0)
		{
			bAboveZero = true;
			bBelowZero = false;
		}
		else
		{ 
			bAboveZero = false;
			bBelowZero = true;
		}




		// Because this sits inside the CurrentBar == 0 block, the regions are drawn on the first
		// bar only. The flag makes the draw happen once even if bar 0 is processed again without a
		// Configure reset.
		if (bDrawnRegion == false)
		{
			if (bDisplayMacdRange == true)
			{
				DrawOnPricePanel = false;

				// Each zone is a Y-axis band from its start to start plus length, mirrored below
				// zero. With the defaults, zone 2 covers 20 to 30 and -20 to -30, and zone 1
				// covers 10 to 20 and -10 to -20. Passing false for auto-scale keeps the bands
				// from stretching the panel's price scale.
				Draw.RegionHighlightY(this, "upperrange", false, nZone2Start, (nZone2Start + nZone2Length), eZone2RangeColor, eZone2RangeColor, nZoneOpacity);
				Draw.RegionHighlightY(this, "LowerRagne", false, (-1 * nZone2Start), (-1 * (nZone2Start + nZone2Length)), eZone2RangeColor, eZone2RangeColor, nZoneOpacity);


				Draw.RegionHighlightY(this, "upperrange1", false, nZone1Start, (nZone1Start + nZone1Length), eZone1RangeColor, eZone1RangeColor, nZoneOpacity);
				Draw.RegionHighlightY(this, "LowerRagne1", false, (-1 * nZone1Start), (-1 * (nZone1Start + nZone1Length)), eZone1RangeColor, eZone1RangeColor, nZoneOpacity);

				DrawOnPricePanel = true;
				bDrawnRegion = true;
			}
			
		}

	     }

	     // Starts at bar index 2, so every [1] lookback on STOCK, STOCK2 and CheckLine reads a bar
	     // that was set on an earlier pass.
	     if (CurrentBar > 1)
	     {
		// A flat or falling SMA counts as down: equal values take pCrossedLineDownColor, so only a
		// strict rise gets the up colour.
		CheckLine[0] = sma[0];

		if (CheckLine[1] < CheckLine[0])
        	{
       			PlotBrushes[4][0] = pCrossedLineUpColor;		   
        	}
        	else
        	{
            		PlotBrushes[4][0] = pCrossedLineDownColor;
        	}




		// STOCK[0] has not been written yet this bar, so this compares the new MACD with the last
		// bar's stored value. A strict rise takes the strength or high-energy colours. Equal or
		// lower takes the weak or high-energy-down colours.
		if (MACD(nFastPeriod, nSlowPeriod, nSmooth)[0] > STOCK[1])
		{
			// CCI above 100 marks high energy on a rising bar. bHighEnergyHit carries that result
			// into the background choice just below.
			if (SCCI[0] > 100)
                	{
                	        PlotBrushes[1][0] = eHighEnergyColor;
				bHighEnergyHit = true;
			}
		  	else
                   	{
                       		PlotBrushes[1][0] = eStrengthColor;
				bHighEnergyHit = false;
                   	}


			// Two background modes are possible. BackBrush shades only this indicator's panel and
			// needs the upper-panel flag off. BackBrushAll shades every panel and is used whenever
			// the upper-panel flag is on, whatever DisplayMacdBackground says.
			if ((bDisplayMacdBackground == true) && (bDisplayMacdBackgroundUpperPanel == false))
			{
				// On this rising branch the MACD comparison is already true, so high-energy
				// shading needs a CCI reading above 100 and a positive previous MACD. A rise that
				// is still below zero gets the plain strength colour.
				if ((bHighEnergyHit == true)  && (MACD(nFastPeriod, nSlowPeriod, nSmooth)[0] > STOCK[1]) && (STOCK[1] > 0))
				{
					BackBrush = eHighEnergyColor;
				}
				else
				{
					BackBrush = eStrengthColor;
				}

                    		// The setting brushes may be frozen shared brushes such as
                    		// Brushes.Gold, and WPF throws when Opacity is set on a frozen brush.
                    		// Cloning first avoids that. Opacity is a percent: the default 15
                    		// becomes 0.15. Freezing the result makes it immutable, so the chart's
                    		// render thread can use it.
                    		Brush fadedBrush = BackBrush.Clone();
                    		fadedBrush.Opacity = (nMacdBackgroundOpacity / 100d);
                    		fadedBrush.Freeze();

	                    	// Assign your new brush back to the BackBrush property.
        	            	BackBrush = fadedBrush;
			}
			else if (bDisplayMacdBackgroundUpperPanel == true)

			{
				if ((bHighEnergyHit == true)  && (MACD(nFastPeriod, nSlowPeriod, nSmooth)[0] > STOCK[1]) && (STOCK[1] > 0))
				{
					BackBrushAll = eHighEnergyColor;
				}
				else
				{
					BackBrushAll = eStrengthColor;
				}

                    		Brush fadedBrush = BackBrushAll.Clone();
                    		fadedBrush.Opacity = (nMacdBackgroundOpacity / 100d);
                    		fadedBrush.Freeze();

	                    	// Assign your new brush back to the BackBrushAll property.
        	            	BackBrushAll = fadedBrush;
			}

			
		}
		else
		{
			// The mirror of the rising case: CCI below -100 marks high energy on a falling or flat
			// bar.
			if (SCCI[0] < -100)
                    	{
                    	    PlotBrushes[1][0] = eHighEnergyDownColor;
				bHighEnergyHit = true;
                        }
		  	else
		    	{
		        	PlotBrushes[1][0] = eWeakColor;
				bHighEnergyHit = false;
		    	}


			if ((bDisplayMacdBackground  == true) && (bDisplayMacdBackgroundUpperPanel == false))
			{
				// Down-side high-energy shading also needs the previous MACD to be negative. A
				// fall from above zero gets the plain weak colour.
				if ((bHighEnergyHit == true)  && (MACD(nFastPeriod, nSlowPeriod, nSmooth)[0] < STOCK[1]) && (STOCK[1] < 0))
				{
					BackBrush = eHighEnergyDownColor;
				}
				else
				{
					BackBrush = eWeakColor;
				}

                    		Brush fadedBrush = BackBrush.Clone();
                    		fadedBrush.Opacity = (nMacdBackgroundOpacity / 100d);
                    		fadedBrush.Freeze();

	                    	// Assign your new brush back to the BackBrush property.
        	            	BackBrush = fadedBrush;
			}
			// This is a separate if rather than an else-if. The two modes still exclude each
			// other, because the block above only runs when the upper-panel flag is off.
			if ((bDisplayMacdBackgroundUpperPanel == true)  )
			{
				if ((bHighEnergyHit == true)  && (MACD(nFastPeriod, nSlowPeriod, nSmooth)[0] < STOCK[1]) && (STOCK[1] < 0))
				{
					BackBrushAll = eHighEnergyDownColor;
				}
				else
				{
					BackBrushAll = eWeakColor;
				}

                    		Brush fadedBrush = BackBrushAll.Clone();
                    		fadedBrush.Opacity = (nMacdBackgroundOpacity/ 100d);
                    		fadedBrush.Freeze();

	                    	// Assign your new brush back to the BackBrushAll property.
        	            	BackBrushAll = fadedBrush;
			}

			
		}
             }

	    // From here on, STOCK[0] is the current MACD. STOCK2 copies it so the same value draws as
	    // both a line and a histogram bar.
	    STOCK[0]  = MACD(nFastPeriod, nSlowPeriod, nSmooth)[0];
	
            STOCK2[0] = STOCK[0];

	    // Objects drawn after this point go to the indicator panel unless a block switches
	    // DrawOnPricePanel back on around its own calls.
	    DrawOnPricePanel = false;
	    if (CurrentBar > 1)
	     {
		// A change-over is the histogram crossing CheckLine between the previous bar and this one.
		// A downward cross sets bStochDown, and the push-dot check reads that direction on later
		// bars until the opposite cross happens.
		if (bDisplayChangeOverOnChart && (STOCK2[1] > CheckLine[1]) && (STOCK2[0] < CheckLine[0]))
		{
		    // The tag includes CurrentBar, so each bar keeps at most one diamond. A later draw on
		    // the same bar replaces the earlier one.
		    Draw.Diamond(this, "Dia" + CurrentBar, false, Time[0], STOCK2[0], eChangeOverColor);
		    DrawOnPricePanel = true;
		    DrawOnPricePanel = false;
		    bStochDown = true;
		    bStochUp = false;
		}
		if (bDisplayChangeOverOnChart && (STOCK2[1] < CheckLine[1]) && (STOCK2[0] > CheckLine[0]))
		{
		    Draw.Diamond(this, "Dia" + CurrentBar, false, Time[0], STOCK2[0], eChangeOverColor);
		    DrawOnPricePanel = true;
		    DrawOnPricePanel = false;
		    bStochUp = true;
		    bStochDown = false;
		}
	     	// Push dots go on the price panel at the bar's high or low. They need the last
	     	// change-over direction plus a StochRSI reading above 0.8 (up) or below 0.2 (down).
	     	// StochRSI runs from 0 to 1, so these cut-offs sit at its top and bottom fifths.
	     	// DisplayPush defaults to false and is hidden.
	     	if (bDisplayPush)
		{
			DrawOnPricePanel = true;

			if ((bStochUp) && (STOCHRSI[0] > .8))
			{
				Draw.Dot(this, "dTime" + CurrentBar, false, 0, High[0], eUpPushColor);
			}
			if ((bStochDown) && (STOCHRSI[0] < .2))
			{
				Draw.Dot(this, "dTime" + CurrentBar, false, 0, Low[0], eDownPushColor);
			}

			DrawOnPricePanel = false;
	
		}
		
	     }

	    // The fixed tag means this text is replaced every bar rather than stacking. It shows the
	    // latest ATR, rounded to the instrument's tick size.
	    Draw.TextFixed(this, "ATRsize", Instrument.MasterInstrument.RoundToTickSize(ATR(nATRPeriod)[0]).ToString(), TextPosition.TopRight);

	     // The trend value is the gap between a 10-period and a 50-period EMA, multiplied by a
	     // fixed factor. It is stored in MajorTrend so the next bar can read it as MajorTrend[1].
	     nMajorTrend = (EMA(10)[0] - EMA(50)[0]) * 6.901217861975643;
	     MajorTrend[0] = nMajorTrend;


	     // Waits past bar index 11 before judging the slope, so MajorTrend[1] and both EMAs have
	     // some history behind them.
	     if (CurrentBar > 11)
             {

		// The slope is measured in ticks over a fixed run of 10. With a tick size of 0.25 and a
		// rise of 1.0, the change is 4 ticks, atan2(4, 10) is about 21.8 degrees, and the
		// histogram takes eStrengthColor.
		double dAngle = GetAngle(nMajorTrend, MajorTrend[1], TickSize);

		// The ifs run in sequence and each one overwrites the last, so the highest matching
		// threshold wins. Above 20 degrees gives strength, above 10 up to 20 gives regular energy,
		// and above 0 up to 10 gives weak. These recolour PlotBrushes[2], which is the histogram,
		// not the MajorTrend plot.
		if (dAngle > 0)
		{
			PlotBrushes[2][0] = eWeakColor;
		}
		if (dAngle > 10)
		{
			PlotBrushes[2][0] = eRegularEnergyColor;
		}

		if (dAngle > 20)
		{
			PlotBrushes[2][0] = eStrengthColor;

			// bStrongUp records whether the last angle beyond plus or minus 20 degrees was up or
			// down. Nothing is drawn between the two DrawOnPricePanel assignments.
			if (bStrongUp == false)
			{

				DrawOnPricePanel = true;
				bStrongUp = true;
				DrawOnPricePanel = false;
			}
		}
		// The falling side reverses the colours: a shallow fall (0 to -10) shows strength, -10 to
		// -20 shows regular energy, and steeper than -20 shows weak. An angle of exactly 0 matches
		// no branch and keeps the plot's base colour.
		if (dAngle < 0)
		{
			PlotBrushes[2][0] = eStrengthColor;
		}
		if (dAngle < -10)
		{
			PlotBrushes[2][0] = eRegularEnergyColor;
		}
		if (dAngle < -20)
		{
			PlotBrushes[2][0] = eWeakColor;

			if (bStrongUp == true)
			{

				DrawOnPricePanel = true;
				bStrongUp = false;
				DrawOnPricePanel = false;
			}
		}
             }

	
	//##################################################################################################################################################

	    if (CurrentBar == 0) // If we are on the first bar for this calculation
	    {
		  // Seeds the swing state from the first MACD value. A positive value starts an up swing
		  // whose running maximum is that value. Zero or negative starts a down swing whose
		  // running minimum is that value.
		  if (STOCK[0] > 0)
		  {
		      bCrossedUp = true;
		      bCrossedDown = false;
		      dUpperMACDLine = STOCK[0];
		      dLowerMACDLine = 0;
		  }
		  else
		  {
		      bCrossedUp = false;
		      bCrossedDown = true;
		      dUpperMACDLine = 0;
		      dLowerMACDLine = STOCK[0];
		  }
	    }

	    if (CurrentBar > 1) // Make sure we have at least one lookback bar
	    {
		  // On an up zero-cross a new positive swing starts, and its running maximum is seeded
		  // with the first positive MACD. The previous negative swing's last drawn minimum is
		  // shown as OldLowerMax and copied into the alert level. Then the once-per-swing alert
		  // and zone flags are re-armed. dOldLowerMACDLine is reset to 0 so the next down swing
		  // starts fresh.
		  if ((STOCK[1] < 0) && (STOCK[0] > 0)) // up crossing so exectute your code
		  {
		      bCrossedUp = true;
		      bCrossedDown = false;
		      dUpperMACDLine = STOCK[0];

		      DrawOnPricePanel = false;
			if (bDisplayHistoricalLine == true)
			{
		      		// The fixed tag UpperMax means only one current maximum line exists. Each
		      		// redraw moves it rather than adding another.
		      		Draw.HorizontalLine(this, "UpperMax", false, dUpperMACDLine, eHistogramColor, DashStyleHelper.Solid, nHistogramHorizontalLineWidth);
			}

		      // The last-drawn tracker starts equal to the new maximum, so the redraw check below
		      // only fires once the MACD sets a higher value.
		      dOldUpperMACDLine = dUpperMACDLine;

			if (bDisplayOldHistoricalLine == true)
			{
		      		Draw.HorizontalLine(this, "OldLowerMax", false, dOldLowerMACDLine, eOldHorizontalLineColor, DashStyleHelper.Solid, nOldHorizontalLineWidth);
			}
		      dOldLowerMACDLineAlert = dOldLowerMACDLine;
		      bHistoricalMACDLineAlert = false;


		      DrawOnPricePanel = true;
		      dOldLowerMACDLine = 0;
		      bCrossedZone1 = false;
		      bCrossedZone2 = false;
		  }
		  // The mirror of the up case: the positive swing's drawn maximum becomes OldUpperMax and
		  // the alert level, and LowerMax starts at the first negative MACD.
		  if ((STOCK[1] > 0) && (STOCK[0] < 0)) // down crossing so exectute your code
		  {
		      bCrossedUp = false;
		      bCrossedDown = true;
		      dLowerMACDLine = STOCK[0];

		      DrawOnPricePanel = false;

			if (bDisplayHistoricalLine == true)
			{
		      		Draw.HorizontalLine(this, "LowerMax", false, dLowerMACDLine, eHistogramColor, DashStyleHelper.Solid, nHistogramHorizontalLineWidth);
			}

		      dOldLowerMACDLine = dLowerMACDLine;

			if (bDisplayOldHistoricalLine == true)
			{
		      		Draw.HorizontalLine(this, "OldUpperMax", false, dOldUpperMACDLine, eOldHorizontalLineColor, DashStyleHelper.Solid, nOldHorizontalLineWidth);
			}

		      dOldUpperMACDLineAlert = dOldUpperMACDLine;
		      bHistoricalMACDLineAlert = false;

		      DrawOnPricePanel = true;
		      dOldUpperMACDLine = 0;
		      bCrossedZone1 = false;
		      bCrossedZone2 = false;
		  }

		  // Extends the current swing's extreme: higher highs while in an up swing, lower lows
		  // while in a down swing.
		  if ((bCrossedUp == true) && (STOCK[0] > dUpperMACDLine))  // Is the trend up and are we making new highs
		  {
		      dUpperMACDLine = STOCK[0];
		  }
		  if ((bCrossedDown == true) && (STOCK[0] < dLowerMACDLine)) // Is the trend down and are we making new lows
		  {
		      dLowerMACDLine = STOCK[0];
		  }

		// Plays once per swing when the MACD goes past the extreme of the previous swing on the
		// same side. For example, if the last up swing peaked at 15, the sound plays on the first
		// bar of the next up swing that closes above 15. Until a down cross has stored an alert
		// level, that level is 0, so the first up swing alerts on any positive value.
		if((bCrossedUp == true) && (bHistoricalMACDLineAlert == false) && (dOldUpperMACDLineAlert < STOCK[0]))
		{
			bHistoricalMACDLineAlert = true;
			if (bPlayHistorcialMACDCrossoverSound == true)
			{
				PlaySound(HistoricalCrossoverSound);
			}
		}

		else if ((bCrossedDown == true) && (bHistoricalMACDLineAlert == false) && (dOldLowerMACDLineAlert > STOCK[0])) 

		{
			bHistoricalMACDLineAlert = true;
			if (bPlayHistorcialMACDCrossoverSound == true)
			{
				PlaySound(HistoricalCrossoverSound);
			}
		}

		
		  // Redraws the maximum line only when the running maximum has passed the value last
		  // drawn, then records the new value. A move that does not reach a new high draws
		  // nothing.
		  if ((bCrossedUp == true) && (dOldUpperMACDLine < dUpperMACDLine))
		  {
			DrawOnPricePanel = false;
			if (bDisplayHistoricalLine == true)
			{

		      		Draw.HorizontalLine(this, "UpperMax", false, dUpperMACDLine, eHistogramColor, DashStyleHelper.Solid, nHistogramHorizontalLineWidth);
			}
		      DrawOnPricePanel = true;
		      dOldUpperMACDLine = dUpperMACDLine;
		  }
		  if ((bCrossedDown == true) && (dOldLowerMACDLine > dLowerMACDLine))
		  {
		      DrawOnPricePanel = false;
			
			if (bDisplayHistoricalLine == true)
			{
		      		Draw.HorizontalLine(this, "LowerMax", false, dLowerMACDLine, eHistogramColor, DashStyleHelper.Solid, nHistogramHorizontalLineWidth);
			}
		      DrawOnPricePanel = true;
		      dOldLowerMACDLine = dLowerMACDLine;
		  }

		  // Each zone sounds once per swing, on the first bar whose MACD passes its start level on
		  // either side. Only the start is checked, not the length. With the defaults, 10.5 plays
		  // zone 1 and a later 20.5 plays zone 2. Both flags are re-armed at every zero cross.
		  if ((STOCK[0] > nZone1Start) && (bCrossedZone1 == false))
		  {
			if (bPlayZoneEntry == true)
			{
		      		PlaySound(Zone1AlertSound);
			}
		      bCrossedZone1 = true;
		  }
	
		  // Zone 1 uses one flag for both signs, so a swing that has already sounded above +10
		  // will not sound again below -10 until a zero cross resets the flag.
		  if ((STOCK[0] < (-1 * nZone1Start)) && (bCrossedZone1 == false))
		  {
			if (bPlayZoneEntry == true)
			{
		      		PlaySound(Zone1AlertSound);
			}
		      bCrossedZone1 = true;
		  }

		  if ((STOCK[0] > nZone2Start) && (bCrossedZone2 == false))
		  {
			if (bPlayZoneEntry == true)
			{
		      		PlaySound(Zone2AlertSound);
			}
		      bCrossedZone2 = true;
		  }
	
		  if ((STOCK[0] < (-1 * nZone2Start)) && (bCrossedZone2 == false))
		  {
			if (bPlayZoneEntry == true)
			{
		      		PlaySound(Zone2AlertSound);
			}
		      bCrossedZone2 = true;
		  }
	    }

		//##################################################################################################################################################

	     
	     if (bDisplayCrossoverTime == true)
	     {
		     if (CurrentBar > 1)
		     {
			     // The vertical line is placed at Time[1], the last bar before the histogram
			     // changed sign, not the bar that crossed. It uses the TimeLineWidth property for
			     // its width.
			     if ((STOCK2[1] < 0) && (STOCK2[0] > 0))
			     {
				    // The tag includes CurrentBar, so each crossing bar gets its own line and
				    // earlier lines stay on the chart.
				    Draw.VerticalLine(this, "crs" + CurrentBar, Time[1], eUpCrossoverLineColor, eCrossoverLineStyle, TimeLineWidth);
					
				    if (bPlayCrossoverSound == true)
				    {
						PlaySound(BuySoundFile);
				    }
			     }
		     }

		     if (CurrentBar > 1)
		     {
			     if ((STOCK2[1] > 0) && (STOCK2[0] < 0))
			     {
				    Draw.VerticalLine(this, "crs" + CurrentBar, Time[1], eDownCrossoverLineColor, eCrossoverLineStyle, TimeLineWidth);
					

				    if (bPlayCrossoverSound == true)
				    {
						PlaySound(SellSoundFile);
				    }
			     }
		     }
	     }

	     // Adds one entry on every bar: the MACD paired with the bar time moved forward by
	     // nTimeLineDaysBack days (default 7, minimum 1). The final block uses these times to
	     // replot the values shifted forward.
	     list.Add(new StockValue(STOCK[0], Time[0].AddDays(nTimeLineDaysBack)));

	     if (CurrentBar > 1)
	     {
		     // Tracks the extreme of each zero-to-zero swing. At each cross, the previous swing's
		     // peak value and time go into PeakTimelist, and tracking restarts at the current bar
		     // with a shifted time. The vertical line colours here are fixed, and
		     // bDisplayCrossover defaults to false and is hidden.
		     if ((STOCK[0]	> 0) && (STOCK[1] < 0))
		     {
			if (bDisplayCrossover == true)
			{
	     			Draw.VerticalLine(this, "VUP" + CurrentBar, Time[0], Brushes.LimeGreen, eCrossoverStyle, nCrossOverLineWidth);
			}
		 	PeakTimelist.Add(new StockValue((dStockPrice), tPeakTime));
		 	tPeakTime = Time[0].AddDays(nTimeLineDaysBack);
		 	dStockPrice = STOCK[0];

			bAboveZero = true;
			bBelowZero = false;
		     }
		     else if ((STOCK[0]	< 0) && (STOCK[1] > 0))
		     {
			if (bDisplayCrossover == true)
			{

		     		Draw.VerticalLine(this, "VDSownP" + CurrentBar, Time[0], Brushes.Tomato, eCrossoverStyle, nCrossOverLineWidth);
			}
		 	PeakTimelist.Add(new StockValue((dStockPrice), tPeakTime));
		 	tPeakTime = Time[0].AddDays(nTimeLineDaysBack);
		 	dStockPrice = STOCK[0];
			bAboveZero = false;
			bBelowZero = true;


		     }
		     else if (bAboveZero == true)
		     {
		 	// Uses greater-or-equal, so when two bars tie at the peak, the later bar's time is
		 	// kept. The below-zero branch does the same with less-or-equal.
		 	if (STOCK[0] >= dStockPrice)
		 	{
		 	 tPeakTime = Time[0].AddDays(nTimeLineDaysBack);
		 	 dStockPrice = STOCK[0];
		 	}
		     }
	

		     else if (bBelowZero == true)
		     {
		 	if (STOCK[0] <= dStockPrice)
		 	{
		 	 tPeakTime = Time[0].AddDays(nTimeLineDaysBack);
		 	 dStockPrice = STOCK[0];
		 	}
		     }
	
	    	}

	    // Runs once when CurrentBar reaches Bars.Count - 2. bListPrinted stops it from running
	    // again, so entries added on later bars are collected but never drawn.
	    if (CurrentBar == (Bars.Count -2) && bListPrinted == false ) // last bar
	    {
		bListPrinted = true;

		int i;

		for(i=0; i< list.Count; i++)    // loop through the list
	    	{
			   if(bDisplayScan == true)
			   {	
	 
		   		// Shifted times that fall inside the loaded bars are written back into STOCK1.
		   		// Bars.GetBar finds the bar at that time, and the difference from CurrentBar gives
		   		// the bars-ago index. With the default of 7 days, a MACD of 12 on one bar appears
		   		// on the bar about a week later.
		   		if (list[i].Time <= Time[0])
				{
					int nBarsAgo = CurrentBar - Bars.GetBar(list[i].Time);
                 	 		STOCK1[nBarsAgo] = list[i].StockStrength;	// set back value
				}
				else
                 		{
					DrawOnPricePanel = false;
					// Shifted times after the current bar have no slot in the series, so each one
					// is drawn as a segment from zero up to its value at that future time.
					LN = Draw.Line(this, "Stock" + i, false, (list[i].Time), 0, (list[i].Time), list[i].StockStrength, eScanColor, DashStyleHelper.Solid, 2);
					// -32768 is the smallest Int16, so these future segments sit behind other
					// chart objects.
					LN.ZOrder = -32768;
					DrawOnPricePanel = true;
                 		}
	    		}
		}

		

		// For each recorded swing peak, draws a segment from the peak value to zero and an H:mm
		// time label. The label sits 5 units above positive peaks and 5 below others, so it clears
		// the segment's end. These times carry the forward day shift, except the first entry,
		// which was seeded on bar 0.
		if (bDisplayPeakTime == true)
		{
			for(int i2=0; i2< PeakTimelist.Count; i2++)    // loop through the list
	    		{

				DrawOnPricePanel = false;
		 		Draw.Line(this, "Stock1" + i2, false, PeakTimelist[i2].Time, PeakTimelist[i2].StockStrength, PeakTimelist[i2].Time, 0, eTimeLineColor, DashStyleHelper.Solid, 2);

				if (PeakTimelist[i2].StockStrength > 0)
				{
						Draw.Text(this, "Tme" + i2, false, string.Format("{0:H:mm}", PeakTimelist[i2].Time), PeakTimelist[i2].Time, PeakTimelist[i2].StockStrength + 5, 0, eTimeLineColor,  fPatternFont, TextAlignment.Center, Brushes.Transparent, Brushes.Transparent, 0);
				}
				else
				{
						Draw.Text(this, "Tme" + i2, false, string.Format("{0:H:mm}", PeakTimelist[i2].Time), PeakTimelist[i2].Time, PeakTimelist[i2].StockStrength - 5, 0, eTimeLineColor,  fPatternFont, TextAlignment.Center, Brushes.Transparent, Brushes.Transparent, 0);
				}


				// DrawOnPricePanel is switched back on before the optional full-height time line,
				// so that line goes on the price panel while the segment and label stay in the
				// indicator panel.
				DrawOnPricePanel = true;
				if (bDisplayTimeLine == true)
				{
		 			Draw.VerticalLine(this, "tmeline" + i2, PeakTimelist[i2].Time, eTimeLineColor, eTimeLineStyle, nTimeLineWidth);
				}
			}
		}
	    }

        }


        /// <summary>
        /// list gets one entry per bar and PeakTimelist one entry per zero cross. Neither is ever
        /// trimmed.
        /// </summary>
        private List<StockValue> list = new List<StockValue>();
        private List<StockValue> PeakTimelist = new List<StockValue>();
        /// <summary>
        /// A bold 10-point Arial font used for the peak-time labels.
        /// </summary>
        private SimpleFont fPatternFont = new SimpleFont("Arial", 10) { Size = 10, Bold = true };
        private SMA sma;
        private bool bListPrinted;
        /// <summary>
        /// Keeps the most recent scan segment so its ZOrder can be set right after it is drawn.
        /// </summary>
        private Line LN;
        private bool bAboveZero;
        private bool bBelowZero;
        /// <summary>
        /// The time and MACD value of the most extreme point of the current zero-to-zero swing,
        /// moved forward as new highs or lows arrive.
        /// </summary>
        private DateTime tPeakTime;
        private double dStockPrice;
        private bool bDrawnRegion;
        /// <summary>
        /// The current swing direction, set at bar 0 and at each zero cross. Exactly one of the two
        /// is true.
        /// </summary>
        private bool bCrossedUp;
        private bool bCrossedDown;
        /// <summary>
        /// The running extremes of the current positive and negative swings. The Old fields hold
        /// the value last drawn for each line and are reset to 0 after a cross.
        /// </summary>
        private double dUpperMACDLine;
        private double dLowerMACDLine;
        private double dOldLowerMACDLine;
        private double dOldUpperMACDLine;
        /// <summary>
        /// Once-per-swing flags for the zone sounds, cleared at every zero cross.
        /// </summary>
        private bool bCrossedZone1;
        private bool bCrossedZone2;
        /// <summary>
        /// The previous swing's extreme on each side, which the current swing must pass before the
        /// historical crossover sound plays. bHistoricalMACDLineAlert stops it from playing more
        /// than once per swing.
        /// </summary>
        private double dOldUpperMACDLineAlert;
        private double dOldLowerMACDLineAlert;
        private bool bHistoricalMACDLineAlert;
        private double nMajorTrend;
        private bool bStrongUp;
        private CCI SCCI;
        private bool bHighEnergyHit;
        private StochRSI STOCHRSI;
        private bool bStochUp;
        private bool bStochDown;

	#region Properties

	/// <summary>
	/// The MACD line, stored at Values[1] and compared with the new MACD on the next bar.
	/// </summary>
	[Browsable(false)]
        [XmlIgnore]
        public Series<double> STOCK
        {
            get { return Values[1]; }
        }

        /// <summary>
        /// The scan plot at Values[0]. It is filled only in the final block, with MACD values moved
        /// forward by the day shift.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public Series<double> STOCK1
        {
            get { return Values[0]; }
        }

        /// <summary>
        /// The histogram copy of the MACD at Values[2]. Its per-bar colour comes from the
        /// major-trend angle, not from the MACD itself.
        /// </summary>
        [XmlIgnore()]
        [Browsable(false)]
        public Series<double> STOCK2
        {
            get { return Values[2]; }
        }

	/// <summary>
	/// The scaled EMA(10) minus EMA(50) value at Values[3].
	/// </summary>
	[XmlIgnore()]
        [Browsable(false)]
        public Series<double> MajorTrend
        {
            get { return Values[3]; }
        }

	/// <summary>
	/// The SMA of the MACD at Values[4]. The change-over diamonds fire when the histogram crosses
	/// it.
	/// </summary>
	[XmlIgnore()]
        [Browsable(false)]
        public Series<double> CheckLine
        {
            get { return Values[4]; }
        }

        /// <summary>
        /// The three MACD periods (12, 26 and 9 by default) feed every inline MACD call and the
        /// CheckLine SMA. Each setter raises values below 1 to 1.
        /// </summary>
        [Display(ResourceType = typeof(Custom.Resource), Name = "Fast Period", GroupName = "Parameters", Order = 1)]
        public int FastPeriod
        {
            get { return nFastPeriod; }
            set { nFastPeriod = Math.Max(1, value); }
        }

        [Display(ResourceType = typeof(Custom.Resource), Name = "Slow Period", GroupName = "Parameters", Order = 1)]
        public int SlowPeriod
        {
            get { return nSlowPeriod; }
            set { nSlowPeriod = Math.Max(1, value); }
        }

        [Display(ResourceType = typeof(Custom.Resource), Name = "Smooth Period", GroupName = "Parameters", Order = 1)]
        public int Smooth
        {
            get { return nSmooth; }
            set { nSmooth = Math.Max(1, value); }
        }

	private int nFastPeriod = 12;
        private int nSlowPeriod = 26;
        private int nSmooth = 9;
	//##################################################################################################################################################
        [Display(Name = "Display Peak Time", Description = "", Order = -1, GroupName = "Time")]
        public bool DisplayPeakTime
        {
            get { return bDisplayPeakTime; }
            set { bDisplayPeakTime = value; }
        }
	private bool bDisplayPeakTime = true;

        [Display(Name = "Display Time Line", Description = "", Order = 0, GroupName = "Time")]
        public bool DisplayTimeLine
        {
            get { return bDisplayTimeLine; }
            set { bDisplayTimeLine = value; }
        }
	private bool bDisplayTimeLine;

        [XmlIgnore]
        [Display(Name = "Time Line Color", Description = "", Order = 1, GroupName = "Time")]
        public System.Windows.Media.Brush TimeLineColor
        {
            get { return eTimeLineColor; }
            set { eTimeLineColor = value; }
        }


        /// <summary>
        /// Brush properties are marked XmlIgnore and saved through this string twin, which
        /// Serialize converts to and from a brush when settings are stored or loaded.
        /// </summary>
        [Browsable(false)]
        public string TimeLineColorSerialize
        {
            get { return Serialize.BrushToString(eTimeLineColor); }
            set { eTimeLineColor = Serialize.StringToBrush(value); }
        }

	private System.Windows.Media.Brush eTimeLineColor = Brushes.White;

        /// <summary>
        /// The number of days every collected time is moved forward. The clamp keeps it at one day
        /// or more, so shifted values always land after their source bar.
        /// </summary>
        [Display(Name = "Time Line Days Back", Description = "", Order = 3, GroupName = "Time Line")]
        public int TimeLineDaysBack
        {
            get { return nTimeLineDaysBack; }
            set { nTimeLineDaysBack = Math.Max(1, value); }
        }

	private int nTimeLineDaysBack = 7;


	//##################################################################################################################################################
	// Histogram

        [Display(Name = "Strength Color", Description = "", Order = 0, GroupName = "Histogram")]
        [XmlIgnore]
        public System.Windows.Media.Brush StrengthColor
        {
            get { return eStrengthColor; }
            set { eStrengthColor = value; }
        }


        [Browsable(false)]
        public string StrengthColorSerialize
        {
            get { return Serialize.BrushToString(eStrengthColor); }
            set { eStrengthColor = Serialize.StringToBrush(value); }
        }

	private System.Windows.Media.Brush eStrengthColor = Brushes.Green;

        [Display(Name = "Weakening Color", Description = "", Order = 1, GroupName = "Histogram")]
        [XmlIgnore]
        public System.Windows.Media.Brush WeakColor
        {
            get { return eWeakColor; }
            set { eWeakColor = value; }
        }


        [Browsable(false)]
        public string WeakColorSerialize
        {
            get { return Serialize.BrushToString(eWeakColor); }
            set { eWeakColor = Serialize.StringToBrush(value); }
        }

	private System.Windows.Media.Brush eWeakColor = Brushes.Red;

        [Display(Name = "Regular Energy Color", Description = "", Order = 0, GroupName = "Histogram")]
        [XmlIgnore]
        public System.Windows.Media.Brush RegularEnergyColor
        {
            get { return eRegularEnergyColor; }
            set { eRegularEnergyColor = value; }
        }


        [Browsable(false)]
        public string RegularEnergyColorSerialize
        {
            get { return Serialize.BrushToString(eRegularEnergyColor); }
            set { eRegularEnergyColor = Serialize.StringToBrush(value); }
        }

	private System.Windows.Media.Brush eRegularEnergyColor = Brushes.Pink;

        [Display(Name = "Histogram Color", Description = "", Order = 3, GroupName = "Histogram")]
        [XmlIgnore()]
        public Brush HistogramColor
        {
            get { return eHistogramColor; }
            set { eHistogramColor = value; }
        }


        [Browsable(false)]
        public string HistogramColorSerialize
        {
            get { return Serialize.BrushToString(eHistogramColor); }
            set { eHistogramColor = Serialize.StringToBrush(value); }
        }

	private System.Windows.Media.Brush eHistogramColor = Brushes.White;

        /// <summary>
        /// Raises any value below 1 to 1. The width is only read in Configure, where the histogram
        /// plot is created.
        /// </summary>
        [Display(Name = "Histogram Width", Description = "", Order = 4, GroupName = "Histogram")]
        public int HistogramWidth
        {
            get { return nHistogramWidth; }
            set { nHistogramWidth = Math.Max(1, value); }
        }

	private int nHistogramWidth = 3;

        /// <summary>
        /// Controls the UpperMax and LowerMax lines that follow the current swing's running
        /// extreme.
        /// </summary>
        [Display(Name = "Display Max Level Line", Description = "", Order = 7, GroupName = "Histogram")]
        public bool DisplayHistoricalLine
        {
            get { return bDisplayHistoricalLine; }
            set { bDisplayHistoricalLine = value; }
        }

	private bool bDisplayHistoricalLine = true;

        [Display(Name = "Histogram Horizontal Line Width", Description = "", Order = 8, GroupName = "Histogram")]
        public int HistogramHorizontalLineWidth
        {
            get { return nHistogramHorizontalLineWidth; }
            set { nHistogramHorizontalLineWidth = Math.Max(1, value); }
        }
	private int nHistogramHorizontalLineWidth = 2;

        /// <summary>
        /// Controls the OldUpperMax and OldLowerMax lines, which show the previous swing's extreme,
        /// drawn at each zero cross.
        /// </summary>
        [Display(Name = "Display  Historical Line", Description = "", Order = 10, GroupName = "Histogram")]
        public bool DisplayOldHistoricalLine
        {
            get { return bDisplayOldHistoricalLine; }
            set { bDisplayOldHistoricalLine = value; }
        }

	private bool bDisplayOldHistoricalLine = true;

        [Display(Name = "Historical Horizontal Line Color", Description = "", Order = 11, GroupName = "Histogram")]
        [XmlIgnore]
        public System.Windows.Media.Brush OldHorizontalLineColor
        {
            get { return eOldHorizontalLineColor; }
            set { eOldHorizontalLineColor = value; }
        }


        [Browsable(false)]
        public string OldHorizontalLineColorSerialize
        {
            get { return Serialize.BrushToString(eOldHorizontalLineColor); }
            set { eOldHorizontalLineColor = Serialize.StringToBrush(value); }
        }
	private System.Windows.Media.Brush eOldHorizontalLineColor = Brushes.Olive;

        [Display(Name = "High Energy Color", Description = "", Order = 0, GroupName = "Energy")]
        [XmlIgnore()]
        public Brush HighEnergyColor
        {
            get { return eHighEnergyColor; }
            set { eHighEnergyColor = value; }
        }


        [Browsable(false)]
        public string HighEnergyColorSerialize
        {
            get { return Serialize.BrushToString(eHighEnergyColor); }
            set { eHighEnergyColor = Serialize.StringToBrush(value); }
        }
	private System.Windows.Media.Brush eHighEnergyColor = Brushes.Gold;

        [Display(Name = "High Energy Down Color", Description = "", Order = 1, GroupName = "Energy")]
        [XmlIgnore()]
        public Brush HighEnergyDownColor
        {
            get { return eHighEnergyDownColor; }
            set { eHighEnergyDownColor = value; }
        }


        [Browsable(false)]
        public string HighEnergyDownColorSerialize
        {
            get { return Serialize.BrushToString(eHighEnergyDownColor); }
            set { eHighEnergyDownColor = Serialize.StringToBrush(value); }
        }


	private System.Windows.Media.Brush eHighEnergyDownColor = Brushes.LightBlue;

        [Display(Name = "Historical line Width", Description = "", Order = 12, GroupName = "Histogram")]
        public int OldHorizontalLineWidth
        {
            get { return nOldHorizontalLineWidth; }
            set { nOldHorizontalLineWidth = Math.Max(1, value); }
        }

	private int nOldHorizontalLineWidth = 3;

        /// <summary>
        /// Turns on the once-per-swing sound for passing the previous same-side extreme.
        /// </summary>
        [Display(Name = "Play Historcal MACD Crossover", Description = "", Order = 13, GroupName = "Histogram")]
        public bool PlayHistorcialMACDCrossoverSound
        {
            get { return bPlayHistorcialMACDCrossoverSound; }
            set { bPlayHistorcialMACDCrossoverSound = value; }
        }

	private bool bPlayHistorcialMACDCrossoverSound = true;

        [Display(Name = "Historcial Crossover Alert sound", Order = 14, GroupName = "Histogram")]
	[PropertyEditor("NinjaTrader.Gui.Tools.FilePathPicker", Filter = "Wav Files (*.wav)|*.wav")]
        public string HistoricalCrossoverSound
		{get; set; }

	//##################################################################################################################################################


        [Display(Name = "Display Scan", Description = "", Order = 0, GroupName = "Scan")]
        public bool DisplayScan
        {
            get { return bDisplayScan; }
            set { bDisplayScan = value; }
        }

	private bool bDisplayScan = true;

        [XmlIgnore]
        [Display(Name = "Scan Color", Description = "", Order = 1, GroupName = "Scan")]
        public System.Windows.Media.Brush ScanColor
        {
            get { return eScanColor; }
            set { eScanColor = value; }
        }


        [Browsable(false)]
        public string ScanColorSerialize
        {
            get { return Serialize.BrushToString(eScanColor); }
            set { eScanColor = Serialize.StringToBrush(value); }
        }

	private System.Windows.Media.Brush eScanColor = Brushes.Gray;
	//##################################################################################################################################################
	// upper band

        [Browsable(false)]
        [Display(Name = "Upper Value", Description = "", Order = 0, GroupName = "Upper Band")]
        public int UpperBandValue
        {
            get { return nUpperBandValue; }
            set { nUpperBandValue = Math.Max(1, value); }
        }

        /// <summary>
        /// The band colour defaults to Transparent and the property is hidden, so the band line
        /// added in Configure is not visible by default.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        [Display(Name = "Upper Line Color", Description = "", Order = 1, GroupName = "Upper Band")]
        public System.Windows.Media.Brush UpperBandColor
        {
            get { return eUpperBandColor; }
            set { eUpperBandColor = value; }
        }


        [Browsable(false)]
        public string UpperBandColorSerialize
        {
            get { return Serialize.BrushToString(eUpperBandColor); }
            set { eUpperBandColor = Serialize.StringToBrush(value); }
        }

        [Browsable(false)]
        [Display(Name = "Dash Style", Description = "", Order = 2, GroupName = "Upper Band")]
        public DashStyleHelper UpperBandStyle
        {
            get { return eUpperBandStyle; }
            set { eUpperBandStyle = value; }
        }

        [Browsable(false)]
        [Display(Name = "Width", Description = "", Order = 3, GroupName = "Upper Band")]
        public int UpperBandWidth
        {
            get { return nUpperBandWidth; }
            set { nUpperBandWidth = Math.Max(1, value); }
        }

	private int nUpperBandValue = 40;
        private System.Windows.Media.Brush eUpperBandColor = Brushes.Transparent;
        private DashStyleHelper eUpperBandStyle = DashStyleHelper.Dash;
        private int nUpperBandWidth = 2;
	//##################################################################################################################################################
	// lower band

        [Display(Name = "Width", Description = "", Order = 0, GroupName = "Lower Band")]
        [Browsable(false)]
        public int LowerBandValue
        {
            get { return nLowerBandValue; }
            // Math.Min keeps the lower band at -1 or below: entering 5 gives -1, and entering -40
            // stays -40.
            set { nLowerBandValue = Math.Min(-1, value); }
        }

        [Display(Name = "Lower Value Color", Description = "", Order = 1, GroupName = "Lower Band")]
        [XmlIgnore]
        [Browsable(false)]
        public System.Windows.Media.Brush LowerBandColor
        {
            get { return eLowerBandColor; }
            set { eLowerBandColor = value; }
        }


        [Browsable(false)]
        public string LowerBandColorSerialize
        {
            get { return Serialize.BrushToString(eLowerBandColor); }
            set { eLowerBandColor = Serialize.StringToBrush(value); }
        }

        [Display(Name = "Dash Style", Description = "", Order = 2, GroupName = "Lower Band")]
        [Browsable(false)]
        public DashStyleHelper LowerBandStyle
        {
            get { return eLowerBandStyle; }
            set { eLowerBandStyle = value; }
        }

        [Display(Name = "Width", Description = "", Order = 3, GroupName = "Lower Band")]
        [Browsable(false)]
        public int LowerBandWidth
        {
            get { return nLowerBandWidth; }
            set { nLowerBandWidth = Math.Max(1, value); }
        }

	private int nLowerBandValue = -40;
        private System.Windows.Media.Brush eLowerBandColor = Brushes.Transparent;
        private DashStyleHelper eLowerBandStyle = DashStyleHelper.Dash;
        private int nLowerBandWidth = 2;

	//##################################################################################################################################################

	[Display(Name = "Display Cross Over", Description = "", Order = -1, GroupName = "Scan")]
	[Browsable(false)]
        public bool DisplayCrossover
        {
            get { return bDisplayCrossover; }
            set { bDisplayCrossover = value; }
        }

	/// <summary>
	/// Defaults to false, so the zero-cross vertical lines in the peak-tracking block are not drawn
	/// unless this is set.
	/// </summary>
	private bool bDisplayCrossover;
	//##################################################################################################################################################
        [Browsable(false)]
        [Display(Name = "Cross Up Color", Description = "", Order = 0, GroupName = "Cross Over")]
        [XmlIgnore]
        public System.Windows.Media.Brush UpTrendColor
        {
            get { return eUpTrendColor; }
            set { eUpTrendColor = value; }
        }


        [Browsable(false)]
        public string UpTrendColorSerialize
        {
            get { return Serialize.BrushToString(eUpTrendColor); }
            set { eUpTrendColor = Serialize.StringToBrush(value); }
        }

        [Browsable(false)]
        [Display(Name = "Cross Down Color", Description = "", Order = 1, GroupName = "Cross Over")]
        [XmlIgnore]
        public System.Windows.Media.Brush DownTrendColor
        {
            get { return eDownTrendColor; }
            set { eDownTrendColor = value; }
        }


        [Browsable(false)]
        public string DownTrendColorSerialize
        {
            get { return Serialize.BrushToString(eDownTrendColor); }
            set { eDownTrendColor = Serialize.StringToBrush(value); }
        }

        [Browsable(false)]
        [Display(Name = "Dash Style", Description = "", Order = 2, GroupName = "Cross Over")]
        public DashStyleHelper CrossoverStyle
        {
            get { return eCrossoverStyle; }
            set { eCrossoverStyle = value; }
        }

	[Display(Name = "Width", Description = "", Order = 3, GroupName = "Cross Over")]
	[Browsable(false)]
        public int CrossOverLineWidth
        {
            get { return nCrossOverLineWidth; }
            set { nCrossOverLineWidth = Math.Max(1, value); }
        }

	private DashStyleHelper eCrossoverStyle;
	private int nCrossOverLineWidth = 1;

	private System.Windows.Media.Brush eUpTrendColor = Brushes.LimeGreen;
	private System.Windows.Media.Brush eDownTrendColor = Brushes.Tomato;

	#region Time Line Style
		//##################################################################################################################################################
		// Time Line

        [XmlIgnore]
        [Display(Name = "Zero Line Color", Description = "", Order = 0, GroupName = "Zero")]
        public System.Windows.Media.Brush ZeroLineColor
        {
            get { return eZeroLineColor; }
            set { eZeroLineColor = value; }
        }


        [Browsable(false)]
        public string ZeroLineColorSerialize
        {
            get { return Serialize.BrushToString(eZeroLineColor); }
            set { eZeroLineColor = Serialize.StringToBrush(value); }
        }
	private System.Windows.Media.Brush eZeroLineColor = Brushes.White;

	[Browsable(false)]
        [Display(Name = "Dash Style", Description = "", Order = 2, GroupName = "Time")]
        public DashStyleHelper TimeLineStyle
        {
            get { return eTimeLineStyle; }
            set { eTimeLineStyle = value; }
        }
	private DashStyleHelper eTimeLineStyle = DashStyleHelper.Solid;

	/// <summary>
	/// Although grouped under Time, this width is also used for the crossover vertical lines drawn
	/// at Time[1].
	/// </summary>
	[Browsable(false)]
        [Display(Name = "Width", Description = "", Order = 3, GroupName = "Time")]
        public int TimeLineWidth
        {
            get { return nTimeLineWidth; }
            set { nTimeLineWidth = Math.Max(1, value); }
        }

	private int nTimeLineWidth = 1;
	#endregion

		//##################################################################################################################################################

	[Display(Name = "Display Crossover Line", Description = "", Order = -1, GroupName = "Cross Over")]
        public bool DisplayCrossoverTime
        {
            get { return bDisplayCrossoverTime; }
            set { bDisplayCrossoverTime = value; }
        }

	private bool bDisplayCrossoverTime = true;

        [Display(Name = "Play Alert Sound", Description = "", Order = 0, GroupName = "Cross Over")]
        public bool PlayCrossoverSound
        {
            get { return bPlayCrossoverSound; }
            set { bPlayCrossoverSound = value; }
        }

	private bool bPlayCrossoverSound = true;

	[PropertyEditor("NinjaTrader.Gui.Tools.FilePathPicker", Filter = "Wav Files (*.wav)|*.wav")]
        [Display(Name = "Buy Alert sound", Order = 5, GroupName = "Cross Over")]
        public string BuySoundFile
		{get; set; }

	[Display(Name = "Sell Alert sound", Order = 6, GroupName = "Cross Over")]
        [PropertyEditor("NinjaTrader.Gui.Tools.FilePathPicker", Filter = "Wav Files (*.wav)|*.wav")]
        public string SellSoundFile
		{get; set; }

        [Display(Name = "Up Crossover Line Color", Description = "", Order = 1, GroupName = "Cross Over")]
        [XmlIgnore]
        public System.Windows.Media.Brush UpCrossoverLineColor
        {
            get { return eUpCrossoverLineColor; }
            set { eUpCrossoverLineColor = value; }
        }


        [Browsable(false)]
        public string UpCrossoverLineColorSerialize
        {
            get { return Serialize.BrushToString(eUpCrossoverLineColor); }
            set { eUpCrossoverLineColor = Serialize.StringToBrush(value); }
        }

        [Display(Name = "Down Crossover Line Color", Description = "", Order = 2, GroupName = "Cross Over")]
        [XmlIgnore]
        public System.Windows.Media.Brush DownCrossoverLineColor
        {
            get { return eDownCrossoverLineColor; }
            set { eDownCrossoverLineColor = value; }
        }


        [Browsable(false)]
        public string DownCrossoverLineColorSerialize
        {
            get { return Serialize.BrushToString(eDownCrossoverLineColor); }
            set { eDownCrossoverLineColor = Serialize.StringToBrush(value); }
        }

        [Display(Name = "Dash Style", Description = "", Order = 3, GroupName = "Cross Over")]
        [Browsable(false)]
        public DashStyleHelper CrossoverLineStyle
        {
            get { return eCrossoverLineStyle; }
            set { eCrossoverLineStyle = value; }
        }

	[Display(Name = "Width", Description = "", Order = 4, GroupName = "Cross Over")]
	[Browsable(false)]
        public int CrossoverLineWidth
        {
            get { return nCrossoverLineWidth; }
            set { nCrossoverLineWidth = Math.Max(1, value); }
        }
	private System.Windows.Media.Brush eUpCrossoverLineColor = Brushes.Green;
	private System.Windows.Media.Brush eDownCrossoverLineColor = Brushes.Red;

	private DashStyleHelper eCrossoverLineStyle = DashStyleHelper.Solid;
	private int nCrossoverLineWidth = 1;
	//##################################################################################################################################################


        [Display(Name = "Show Change Over on Chart", Description = "", Order = 0, GroupName = "Change Over")]
        public bool DisplayChangeOverOnChart
        {
            get { return bDisplayChangeOverOnChart; }
            set { bDisplayChangeOverOnChart = value; }
        }
	private bool bDisplayChangeOverOnChart = true;

        [Display(Name = "Change Over Color", Description = "", Order = 2, GroupName = "Change Over")]
        [XmlIgnore]
        public System.Windows.Media.Brush ChangeOverColor
        {
            get { return eChangeOverColor; }
            set { eChangeOverColor = value; }
        }


        [Browsable(false)]
        public string ChangeOverColorSerialize
        {
            get { return Serialize.BrushToString(eChangeOverColor); }
            set { eChangeOverColor = Serialize.StringToBrush(value); }
        }

	private System.Windows.Media.Brush eChangeOverColor = Brushes.Purple;
	//##################################################################################################################################################
        [Browsable(false)]
        [Display(Name = "Show Push on Chart", Description = "", Order = 0, GroupName = "Push")]
        public bool DisplayPush
        {
            get { return bDisplayPush; }
            set { bDisplayPush = value; }
        }
	private bool bDisplayPush;

        [Browsable(false)]
        [Display(Name = "Up Push Color", Description = "", Order = 2, GroupName = "Push")]
        [XmlIgnore()]
        public Brush UpPushColor
        {
            get { return eUpPushColor; }
            set { eUpPushColor = value; }
        }


        [Browsable(false)]
        public string UpPushColorSerialize
        {
            get { return Serialize.BrushToString(eUpPushColor); }
            set { eUpPushColor = Serialize.StringToBrush(value); }
        }

        [Browsable(false)]
        [Display(Name = "Down Push Color", Description = "", Order = 3, GroupName = "Push")]
        [XmlIgnore()]
        public Brush DownPushColor
        {
            get { return eDownPushColor; }
            set { eDownPushColor = value; }
        }


        [Browsable(false)]
        public string DownPushColorSerialize
        {
            get { return Serialize.BrushToString(eDownPushColor); }
            set { eDownPushColor = Serialize.StringToBrush(value); }
        }

	private System.Windows.Media.Brush eUpPushColor = Brushes.Green;
	private System.Windows.Media.Brush eDownPushColor = Brushes.Red;
	//##################################################################################################################################################

        [Display(Name = "Play Zone Entry Sound", Description = "", Order = 0, GroupName = "MACD Range Sound")]
        public bool PlayZoneEntry
        {
            get { return bPlayZoneEntry; }
            set { bPlayZoneEntry = value; }
        }

	private bool bPlayZoneEntry = true;

	[PropertyEditor("NinjaTrader.Gui.Tools.FilePathPicker", Filter = "Wav Files (*.wav)|*.wav")]
        [Display(Name = "Zone 1 Alert sound", Order = 5, GroupName = "MACD Range Sound")]
        public string Zone1AlertSound
		{get; set; }

	[PropertyEditor("NinjaTrader.Gui.Tools.FilePathPicker", Filter = "Wav Files (*.wav)|*.wav")]
        [Display(Name = "Zone 2 Alert sound", Order = 6, GroupName = "MACD Range Sound")]
        public string Zone2AlertSound
		{get; set; }
	//##################################################################################################################################################

        [Display(Name = "Display Background", Description = "", Order = -2, GroupName = "Macd Background")]
        public bool DisplayMacdBackground
        {
            get { return bDisplayMacdBackground; }
            set { bDisplayMacdBackground = value; }
        }

	private bool bDisplayMacdBackground = true;

        /// <summary>
        /// When on, shading goes to every panel through BackBrushAll, whatever
        /// DisplayMacdBackground says.
        /// </summary>
        [Display(Name = "Display Background Upper Panel", Description = "", Order = -1, GroupName = "Macd Background")]
        public bool DisplayMacdBackgroundUpperPanel
        {
            get { return bDisplayMacdBackgroundUpperPanel; }
            set { bDisplayMacdBackgroundUpperPanel = value; }
        }

	private bool bDisplayMacdBackgroundUpperPanel;

        [Display(Name = "Background Opacity (0 - 100)", Description = "", Order = 0, GroupName = "Macd Background")]
        public int MacdBackgroundOpacity
        {
            get { return nMacdBackgroundOpacity; }
            // Only a lower bound of 1 is enforced. OnBarUpdate divides the value by 100 to get a
            // WPF opacity between 0 and 1.
            set { nMacdBackgroundOpacity = Math.Max(1, value); }
        }

	private int nMacdBackgroundOpacity = 15;

	//##################################################################################################################################################

        [Display(Name = "Display Macd Range", Description = "", Order = -1, GroupName = "Macd Range")]
        public bool DisplayMacdRange
        {
            get { return bDisplayMacdRange; }
            set { bDisplayMacdRange = value; }
        }

	private bool bDisplayMacdRange = true;

        [XmlIgnore]
        [Display(Name = "Zone 1 Range Color", Description = "", Order = 1, GroupName = "Macd Range")]
        public System.Windows.Media.Brush Zone1RangeColor
        {
            get { return eZone1RangeColor; }
            set { eZone1RangeColor = value; }
        }


        [Browsable(false)]
        public string Zone1RangeColorSerialize
        {
            get { return Serialize.BrushToString(eZone1RangeColor); }
            set { eZone1RangeColor = Serialize.StringToBrush(value); }
        }

        [Display(Name = "Zone 2 Range Color", Description = "", Order = 4, GroupName = "Macd Range")]
        [XmlIgnore]
        public System.Windows.Media.Brush Zone2RangeColor
        {
            get { return eZone2RangeColor; }
            set { eZone2RangeColor = value; }
        }


        [Browsable(false)]
        public string Zone2RangeColorSerialize
        {
            get { return Serialize.BrushToString(eZone2RangeColor); }
            set { eZone2RangeColor = Serialize.StringToBrush(value); }
        }

	private System.Windows.Media.Brush eZone1RangeColor = Brushes.Orange;
	private System.Windows.Media.Brush eZone2RangeColor = Brushes.Purple;

        [Display(Name = "Zone Opacity (0 - 100)", Description = "", Order = 7, GroupName = "Macd Range")]
        public int ZoneOpacity
        {
            get { return nZoneOpacity; }
            // Passed straight to RegionHighlightY as its 0 to 100 opacity. The regions are drawn
            // only on bar 0.
            set { nZoneOpacity = Math.Max(1, value); }
        }

	int nZoneOpacity = 30;

        [Display(Name = "Zone 1 Start", Description = "", Order = 2, GroupName = "Macd Range")]
        public int Zone1Start
        {
            get { return nZone1Start; }
            // Zone starts may be 0 and lengths must be at least 1. The start is the only level the
            // zone sounds check; the length only sets how tall the highlighted band is.
            set { nZone1Start = Math.Max(0, value); }
        }

	int nZone1Start = 10;

        [Display(Name = "Zone 1 Length", Description = "", Order = 3, GroupName = "Macd Range")]
        public int Zone1Length
        {
            get { return nZone1Length; }
            set { nZone1Length = Math.Max(1, value); }
        }

	int nZone1Length = 10;


        [Display(Name = "Zone 2 Start", Description = "", Order = 5, GroupName = "Macd Range")]
        public int Zone2Start
        {
            get { return nZone2Start; }
            set { nZone2Start = Math.Max(0, value); }
        }

	int nZone2Start = 20;

        [Display(Name = "Zone 2 Length", Description = "", Order = 6, GroupName = "Macd Range")]
        public int Zone2Length
        {
            get { return nZone2Length; }
            set { nZone2Length = Math.Max(1, value); }
        }

	int nZone2Length = 10;

	#region ATR

        [Display(Name = "Period", Description = "", Order = 6, GroupName = "ATR")]
        public int ATRPeriod
        {
            // The ATR period for the top-right text, default 4 and at least 1.
            get { return nATRPeriod; }
            set { nATRPeriod = Math.Max(1, value); }
        }

	 private int nATRPeriod = 4;
	 
	 [Browsable(false)]
	 [Display(Name = "Period", Description = "", Order = 6, GroupName = "Period")]
	 public int SMAPeriod
	 
	 {
			// The SMA period behind CheckLine. It is hidden and read only in DataLoaded.
			get { return nSMAPeriod; }
			set { nSMAPeriod = Math.Max(1, value); }
	 }
	 private int nSMAPeriod = 20;
	#endregion

        [XmlIgnore()]
	[Browsable(false)]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Uptrend Crossover Color", GroupName = "Cross Line", Order = 3)]
        public System.Windows.Media.Brush CrossedLineUpColor{
            // Colour for CheckLine on bars where the SMA strictly rose. Other bars use
            // CrossedLineDownColor.
            get { return pCrossedLineUpColor;}
            set { pCrossedLineUpColor = value; }
        }

        [Browsable(false)]
        public string pCrossedLineUpColorSerialize {
            get { return Serialize.BrushToString(pCrossedLineUpColor); }
            set { pCrossedLineUpColor = Serialize.StringToBrush(value); }
        }

	[XmlIgnore()]
	[Browsable(false)]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Downtrend Crossover Color", GroupName = "Cross Line", Order = 4)]
        public System.Windows.Media.Brush CrossedLineDownColor{
            get { return pCrossedLineDownColor; }
            set { pCrossedLineDownColor = value; }
        }


        #endregion
	private System.Windows.Media.Brush pCrossedLineUpColor = Brushes.Lavender;
	private System.Windows.Media.Brush pCrossedLineDownColor = Brushes.DarkBlue;

	#region Misc Calcs
	
		    
	   /// <summary>
          /// Internal method to calculate the angle payload.
          /// </summary>
	static double GetAngle(double dY0, double dY1, double dTickSize)
	{
	 int PeriodCount = 10;
	 double diffYaxis =((dY0-dY1)/dTickSize);
			
	 double angle = Math.Atan2(diffYaxis, PeriodCount);
	 double dAngle = (180.0 / Math.PI) * angle;
			
		return dAngle;
	}
		

	#endregion
    
	/// <summary>
	/// Pairs a MACD value with a time. It is used for both the per-bar scan list and the swing-peak
	/// list, and its fields are public and set only by the constructor here.
	/// </summary>
	public class StockValue
	{
		public double StockStrength;
		public DateTime Time;
	
		public StockValue(double dStockStrength, DateTime tStockTime)
		{
		StockStrength = dStockStrength;
		Time   = tStockTime;
		}
	}
	
	}
	

	
}
