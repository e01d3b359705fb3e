// Stand-in for NinjaTrader 7 (NinjaTrader.Gui.Chart, NinjaTrader.Gui.Design): enums, attributes and the
// settings serializers. Not NinjaTrader's code.
using System;
using System.Drawing;
using System.Globalization;

namespace NinjaTrader.Gui.Chart
{
    public enum ScaleJustification { Left, Right, Overlay }

    public enum TextPosition { BottomLeft, BottomRight, Center, TopLeft, TopRight }

    /// <summary>The category under which a setting shows in the indicator's dialog.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class GridCategoryAttribute : Attribute
    {
        public GridCategoryAttribute(string category)
        {
            Category = category;
        }

        public string Category { get; private set; }
    }

    public class ChartStyle
    {
        public ChartStyle()
        {
            BarWidth = 2;
        }

        /// <summary>Half the width of a bar's body, in pixels.</summary>
        public int BarWidth { get; set; }
    }
}

namespace NinjaTrader.Gui.Design
{
    /// <summary>The name under which a setting shows in the indicator's dialog.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DisplayNameAttribute : Attribute
    {
        public DisplayNameAttribute(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; private set; }
    }

    /// <summary>Marks the methods that NinjaTrader's condition wizard offers.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class WizardConditionAttribute : Attribute
    {
        public WizardConditionAttribute(string category)
        {
            Category = category;
        }

        public string Category { get; private set; }
    }

    /// <summary>Saves a colour setting as text: "A,R,G,B".</summary>
    public static class SerializableColor
    {
        public static string ToString(Color color)
        {
            return string.Join(",", color.A, color.R, color.G, color.B);
        }

        public static Color FromString(string text)
        {
            string[] parts = text.Split(',');
            return Color.FromArgb(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]));
        }
    }

    /// <summary>Saves a font setting as text: "family;size;style".</summary>
    public static class SerializableFont
    {
        public static string ToString(Font font)
        {
            return string.Join(";", font.FontFamily.Name, font.Size.ToString(CultureInfo.InvariantCulture), font.Style);
        }

        public static Font FromString(string text)
        {
            string[] parts = text.Split(';');
            return new Font(parts[0], float.Parse(parts[1], CultureInfo.InvariantCulture), (FontStyle)Enum.Parse(typeof(FontStyle), parts[2]));
        }
    }
}
