// Stand-in for the CAD host program (not a CAD system): colours by colour index (ACI)
// with the ACI-to-RGB table, and transparency.
using System;

namespace Teigha.Colors
{
    public enum ColorMethod
    {
        ByAci
    }

    /// <summary>An ACI colour: 0 = ByBlock, 1-255 = colours, 256 = ByLayer.</summary>
    public sealed class Color
    {
        private readonly short _index;

        private Color(short index) { _index = index; }

        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
        {
            if (colorIndex < 0 || colorIndex > 256)
                throw new Teigha.Runtime.Exception("invalid index");
            return new Color(colorIndex);
        }

        public short ColorIndex => _index;

        /// <summary>RGB of the ACI number (ByBlock and ByLayer show as white, like colour 7).</summary>
        public System.Drawing.Color ColorValue
        {
            get
            {
                int[] rgb = AciToRgb(_index);
                return System.Drawing.Color.FromArgb(rgb[0], rgb[1], rgb[2]);
            }
        }

        public override string ToString() => _index == 256 ? "BYLAYER" : _index == 0 ? "BYBLOCK" : _index.ToString();

        /// <summary>
        /// The ACI table: 1-9 fixed colours; 10-249 are 24 hues in 15 degree steps, each in 5 shades
        /// (100, 80, 60, 50, 30 %), even numbers full colour and odd numbers paled halfway to white;
        /// 250-255 greys.
        /// </summary>
        internal static int[] AciToRgb(int aci)
        {
            switch (aci)
            {
                case 1: return new[] { 255, 0, 0 };
                case 2: return new[] { 255, 255, 0 };
                case 3: return new[] { 0, 255, 0 };
                case 4: return new[] { 0, 255, 255 };
                case 5: return new[] { 0, 0, 255 };
                case 6: return new[] { 255, 0, 255 };
                case 8: return new[] { 128, 128, 128 };
                case 9: return new[] { 192, 192, 192 };
            }
            if (aci >= 250 && aci <= 255)
            {
                int g = new[] { 51, 91, 132, 173, 214, 255 }[aci - 250];
                return new[] { g, g, g };
            }
            if (aci < 10 || aci > 249)
                return new[] { 255, 255, 255 }; // 7, ByBlock, ByLayer
            double hue = (aci / 10 - 1) * 15.0;
            double[] full = Hue(hue);
            double shade = new[] { 1.0, 0.8, 0.6, 0.5, 0.3 }[(aci % 10) / 2];
            bool pale = aci % 2 == 1;
            var rgb = new int[3];
            for (int i = 0; i < 3; i++)
            {
                double c = pale ? 0.5 + 0.5 * full[i] : full[i];
                rgb[i] = (int)Math.Floor(c * shade * 255 + 1e-9);
            }
            return rgb;
        }

        private static double[] Hue(double h)
        {
            double f(double n)
            {
                double k = (n + h / 60.0) % 6;
                return 1 - Math.Max(0, Math.Min(Math.Min(k, 4 - k), 1));
            }
            return new[] { f(5), f(3), f(1) };
        }
    }

    public struct Transparency
    {
        public Transparency(byte alpha) { Alpha = alpha; }
        internal byte Alpha { get; }
    }
}
