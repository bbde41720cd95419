// A plain stand-in for NinjaTrader 8's drawing tools. The chart renderer is not rebuilt: each
// Draw call records one drawing object in the indicator, keyed by its tag (a later call with the
// same tag replaces it, as on a chart), with what it was given and the panel it went to.
using System;
using System.Windows;
using System.Windows.Media;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Tools;
using NinjaTrader.NinjaScript.Indicators;

namespace NinjaTrader.NinjaScript.DrawingTools
{
    public enum TextPosition
    {
        TopRight
    }

    public class DrawingTool
    {
        public string Tag { get; set; }
        public string Kind { get; set; }
        public object[] Values { get; set; }
        public Brush Brush { get; set; }
        public bool IsOnPricePanel { get; set; }
        public int ZOrder { get; set; }
    }

    public class Line : DrawingTool
    {
    }

    public static class Draw
    {
        public static DrawingTool RegionHighlightY(Indicator owner, string tag, bool isAutoScale, double startY, double endY, Brush brush, Brush areaBrush, int areaOpacity)
        {
            return Add(new DrawingTool(), owner, tag, "RegionHighlightY", brush, startY, endY, areaBrush, areaOpacity);
        }

        public static DrawingTool Diamond(Indicator owner, string tag, bool isAutoScale, DateTime time, double y, Brush brush)
        {
            return Add(new DrawingTool(), owner, tag, "Diamond", brush, time, y);
        }

        public static DrawingTool Dot(Indicator owner, string tag, bool isAutoScale, int barsAgo, double y, Brush brush)
        {
            return Add(new DrawingTool(), owner, tag, "Dot", brush, owner.Time[barsAgo], y);
        }

        public static DrawingTool TextFixed(Indicator owner, string tag, string text, TextPosition textPosition)
        {
            return Add(new DrawingTool(), owner, tag, "TextFixed", null, text, textPosition);
        }

        public static DrawingTool HorizontalLine(Indicator owner, string tag, bool isAutoScale, double y, Brush brush, DashStyleHelper dashStyle, int width)
        {
            return Add(new DrawingTool(), owner, tag, "HorizontalLine", brush, y, dashStyle, width);
        }

        public static DrawingTool VerticalLine(Indicator owner, string tag, DateTime time, Brush brush, DashStyleHelper dashStyle, int width)
        {
            return Add(new DrawingTool(), owner, tag, "VerticalLine", brush, time, dashStyle, width);
        }

        public static Line Line(Indicator owner, string tag, bool isAutoScale, DateTime startTime, double startY, DateTime endTime, double endY, Brush brush, DashStyleHelper dashStyle, int width)
        {
            return Add(new Line(), owner, tag, "Line", brush, startTime, startY, endTime, endY, dashStyle, width);
        }

        public static DrawingTool Text(Indicator owner, string tag, bool isAutoScale, string text, DateTime time, double y, int yPixelOffset, Brush textBrush, SimpleFont font, TextAlignment alignment, Brush outlineBrush, Brush areaBrush, int areaOpacity)
        {
            // The font, outline brush, area brush and opacity are dropped here, unlike
            // NinjaTrader, which renders the text with them. Every Draw call in this stub ignores
            // isAutoScale.
            return Add(new DrawingTool(), owner, tag, "Text", textBrush, text, time, y, yPixelOffset, alignment);
        }

        private static T Add<T>(T tool, Indicator owner, string tag, string kind, Brush brush, params object[] values) where T : DrawingTool
        {
            tool.Tag = tag;
            tool.Kind = kind;
            tool.Brush = brush;
            tool.Values = values;
            tool.IsOnPricePanel = owner.DrawOnPricePanel;
            owner.DrawObjects[tag] = tool;
            return tool;
        }
    }
}
