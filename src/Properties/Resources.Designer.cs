namespace 会员管理系统.Properties
{
    /// <summary>The program's own resources (Properties/Resources.resx).</summary>
    internal class Resources
    {
        static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("会员管理系统.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap timg
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("timg"); }
        }
    }
}
