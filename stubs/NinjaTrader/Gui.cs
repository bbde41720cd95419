// A plain stand-in for NinjaTrader 8's GUI types that JaldeLin names: its property grid, chart
// strokes and fonts are not rebuilt here; they keep what the indicator gives them.
using System;
using System.Windows.Media;

namespace NinjaTrader.Core
{
    public static class Globals
    {
        public static readonly string InstallDir = AppDomain.CurrentDomain.BaseDirectory;
    }
}

namespace NinjaTrader.Custom
{
    // Named only by the Display attributes, for the property grid's texts.
    public static class Resource
    {
    }
}

namespace NinjaTrader.Gui
{
    // Read by the property grid, which is not rebuilt.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class CategoryOrderAttribute : Attribute
    {
        public CategoryOrderAttribute(string category, int order)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyEditorAttribute : Attribute
    {
        public PropertyEditorAttribute(string editor)
        {
        }

        public string Filter { get; set; }
    }

    public enum DashStyleHelper
    {
        Solid,
        Dash
    }

    public enum PlotStyle
    {
        Line,
        Bar
    }

    public class Stroke
    {
        public Stroke(Brush brush, float width) : this(brush, DashStyleHelper.Solid, width)
        {
        }

        public Stroke(Brush brush, DashStyleHelper dashStyleHelper, float width)
        {
            Brush = brush;
            DashStyleHelper = dashStyleHelper;
            Width = width;
        }

        public Brush Brush { get; }
        public DashStyleHelper DashStyleHelper { get; }
        public float Width { get; }
    }

    // Saves and restores a colour the way WPF writes and reads it.
    public static class Serialize
    {
        public static string BrushToString(Brush brush)
        {
            return brush.ToString();
        }

        public static Brush StringToBrush(string value)
        {
            return (Brush)new BrushConverter().ConvertFromInvariantString(value);
        }
    }
}

namespace NinjaTrader.Gui.Chart
{
    public enum ScaleJustification
    {
        Right
    }
}

namespace NinjaTrader.Gui.Tools
{
    // No text is rendered here, so the font keeps only its size and weight.
    public class SimpleFont
    {
        public SimpleFont(string familyName, double size)
        {
            Size = size;
        }

        public double Size { get; set; }
        public bool Bold { get; set; }
    }
}
