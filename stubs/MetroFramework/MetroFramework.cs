// Stand-in for MetroFramework, written for this project: the members the program calls, on plain WinForms.
using System.Drawing;
using System.Windows.Forms;

namespace MetroFramework
{
    public enum MetroButtonSize { Small, Medium, Tall }

    /// <summary>A real message box, owned by the form that asks.</summary>
    public static class MetroMessageBox
    {
        public static DialogResult Show(IWin32Window owner, string message)
        {
            return Show(owner, message, "");
        }

        public static DialogResult Show(IWin32Window owner, string message, string title)
        {
            return Show(owner, message, title, MessageBoxButtons.OK);
        }

        public static DialogResult Show(IWin32Window owner, string message, string title, MessageBoxButtons buttons)
        {
            return Show(owner, message, title, buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(IWin32Window owner, string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, message, title, buttons, icon);
        }
    }
}

namespace MetroFramework.Forms
{
    /// <summary>A form whose size and place can be fixed, as the Metro forms allow.</summary>
    public class MetroForm : Form
    {
        bool resizable = true;
        public bool Resizable
        {
            get { return resizable; }
            set { resizable = value; FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle; }
        }
        public bool Movable { get; set; } = true;
        public bool IsMovable { get; set; } = true;
        public bool IsMovable1 { get; set; } = true;
        public bool IsMovable2 { get; set; } = true;

        public MetroForm()
        {
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
        }
    }
}

namespace MetroFramework.Controls
{
    public class MetroButton : Button
    {
        MetroButtonSize fontSize = MetroButtonSize.Small;
        public MetroButtonSize FontSize
        {
            get { return fontSize; }
            set { fontSize = value; Font = new Font(Font.FontFamily, value == MetroButtonSize.Small ? 9f : value == MetroButtonSize.Medium ? 11f : 14f); }
        }
        public bool UseSelectable { get; set; } = true;

        public MetroButton()
        {
            FlatStyle = FlatStyle.Flat;
            BackColor = Color.FromArgb(238, 238, 238);
        }
    }
}
