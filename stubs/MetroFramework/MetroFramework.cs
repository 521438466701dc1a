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
    /// <summary>
    /// A borderless form with its title and close box drawn in a band at its top, as the Metro forms
    /// have, so that it can be told, closed and moved (by its top edge) without a window manager too.
    /// </summary>
    public class MetroForm : Form
    {
        const int TitleHeight = 32;
        static readonly Font TitleFont = new Font(SystemFonts.DefaultFont.FontFamily, 13f);
        readonly Label closeBox = new Label { Text = "×", Font = TitleFont, TextAlign = ContentAlignment.MiddleCenter, Size = new Size(28, 28), Anchor = AnchorStyles.Top | AnchorStyles.Right }; // a button leaves no room for the text
        Point? dragFrom;

        public bool Resizable { get; set; } = true;
        public bool Movable { get; set; } = true;

        public MetroForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            closeBox.Click += (s, e) => Close();
            Controls.Add(closeBox);
        }

        /// <summary>The form grows by the title band and its content moves below it.</summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            ClientSize += new Size(0, TitleHeight); // controls anchored to the bottom follow it
            Padding = new Padding(Padding.Left, Padding.Top + TitleHeight, Padding.Right, Padding.Bottom); // docked ones
            foreach (Control c in Controls)
                if (c != closeBox && c.Dock == DockStyle.None && (c.Anchor & AnchorStyles.Top) != 0)
                    c.SetBounds(c.Left, c.Top + TitleHeight, c.Width, c.Height - ((c.Anchor & AnchorStyles.Bottom) != 0 ? TitleHeight : 0));
            closeBox.Location = new Point(ClientSize.Width - closeBox.Width - 2, 2);
            closeBox.BringToFront();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, TitleFont, new Point(8, 6), Color.Black);
        }

        /// <summary>
        /// A dialog shown with ShowDialog is hidden, not disposed. Mono's finaliser then unlinks it, and the
        /// message boxes it owned, from their owners, laying out a form whose fonts may be finalised already,
        /// and the exception ends the program: a closed form lets go of those links now.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            foreach (Form owned in OwnedForms) owned.Owner = null;
            Owner = null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (Movable && e.Y < 60) dragFrom = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragFrom != null) Location += (Size)e.Location - (Size)dragFrom.Value;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragFrom = null;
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
