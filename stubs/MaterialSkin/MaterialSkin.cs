// Stand-in for MaterialSkin, written for this project: the members the program calls, on plain WinForms.
using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin
{
    public enum MouseState { HOVER, DOWN, OUT }
    public enum Primary { BlueGrey800 = 0x37474F, BlueGrey900 = 0x263238, BlueGrey500 = 0x607D8B }
    public enum Accent { Orange100 = 0xFFD180 }
    public enum TextShade { WHITE = 0xFFFFFF, BLACK = 0x212121 }

    public class ColorScheme
    {
        public readonly Color PrimaryColor, DarkPrimaryColor, LightPrimaryColor, AccentColor, TextColor;

        public ColorScheme(Primary primary, Primary darkPrimary, Primary lightPrimary, Accent accent, TextShade textShade)
        {
            PrimaryColor = Rgb((int)primary);
            DarkPrimaryColor = Rgb((int)darkPrimary);
            LightPrimaryColor = Rgb((int)lightPrimary);
            AccentColor = Rgb((int)accent);
            TextColor = Rgb((int)textShade);
        }

        static Color Rgb(int rgb)
        {
            return Color.FromArgb(255, Color.FromArgb(rgb));
        }
    }

    /// <summary>Holds the theme and colours the program chooses; the controls here draw as plain WinForms.</summary>
    public class MaterialSkinManager
    {
        public enum Themes { LIGHT, DARK }
        public static MaterialSkinManager Instance { get; } = new MaterialSkinManager();
        public Themes Theme { get; set; }
        public ColorScheme ColorScheme { get; set; }
    }
}

namespace MaterialSkin.Controls
{
    public class MaterialListView : ListView
    {
        public int Depth { get; set; }
        public MouseState MouseState { get; set; }
        public System.Drawing.Point MouseLocation { get; set; }

        public MaterialListView()
        {
            View = View.Details;
            FullRowSelect = true;
            DrawColumnHeader += (s, e) => e.DrawDefault = true;
            DrawItem += (s, e) => e.DrawDefault = true;
        }
    }

    public class MaterialRaisedButton : Button
    {
        public int Depth { get; set; }
        public MouseState MouseState { get; set; }
        /// <summary>
        /// Primary and Icon are only stored in this stub. MaterialSkin's raised button uses Primary
        /// to pick its colours and draws the icon beside its text.
        /// </summary>
        public bool Primary { get; set; }
        public Image Icon { get; set; }

        public MaterialRaisedButton()
        {
            FlatStyle = FlatStyle.Flat;
        }
    }
}
