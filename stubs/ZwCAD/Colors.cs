// The ZWCAD stand-in: entity and layer colours.
namespace ZwSoft.ZwCAD.Colors
{
    public enum ColorMethod : byte
    {
        ByLayer = 192,
        ByBlock = 193,
        ByColor = 194,
        ByAci = 195,
    }

    public sealed class Color
    {
        /// <summary>
        /// Private fields here; ZWCAD's Color exposes ColorMethod, ColorIndex, Red, Green and Blue
        /// as public properties.
        /// </summary>
        readonly ColorMethod ColorMethod;
        readonly short ColorIndex;
        readonly byte Red, Green, Blue;
        Color(ColorMethod method, short index, byte r, byte g, byte b) { ColorMethod = method; ColorIndex = index; Red = r; Green = g; Blue = b; }

        public static Color FromRgb(byte red, byte green, byte blue) => new Color(ColorMethod.ByColor, -1, red, green, blue);
        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex) => new Color(colorMethod, colorIndex, 0, 0, 0);

        public override string ToString()
        {
            if (ColorMethod == ColorMethod.ByLayer) return "BYLAYER";
            if (ColorMethod == ColorMethod.ByBlock) return "BYBLOCK";
            return ColorIndex < 0 ? Red + "," + Green + "," + Blue : ColorIndex.ToString();
        }
    }
}
