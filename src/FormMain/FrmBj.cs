/*
 * Shows every .jpg in the server path's html folder as a 160x90 thumbnail. One click on a
 * thumbnail sets it as the main form's background, stores its file name under background/image,
 * and closes the window.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.FormMain
{
    public partial class FrmBj : MetroForm
    {
        internal readonly ListView lvImages = new ListView { Dock = DockStyle.Fill, MultiSelect = false, Activation = ItemActivation.OneClick };

        public FrmBj(FrmMain fm)
        {
            Text = "更换背景";
            ClientSize = new Size(560, 300);
            var images = new ImageList { ImageSize = new Size(160, 90), ColorDepth = ColorDepth.Depth24Bit };
            lvImages.LargeImageList = images;
            foreach (string file in Directory.GetFiles(global.static_serverPath + "html", "*.jpg"))
            {
                using (Stream stream = File.OpenRead(file)) // the name holds the program folder's backslash, which GDI+'s loader does not take
                using (Image img = Image.FromStream(stream))
                    images.Images.Add(new Bitmap(img, images.ImageSize));
                // The item's image index is the one just added, which keeps each item paired with
                // its thumbnail.
                lvImages.Items.Add(Path.GetFileName(file), images.Images.Count - 1);
            }
            lvImages.ItemActivate += (s, e) =>
            {
                string name = lvImages.SelectedItems[0].Text;
                fm.changeBj(name);
                SetIni.WriteString("background", "image", name);
                Close();
            };
            Controls.Add(lvImages);
        }
    }
}
