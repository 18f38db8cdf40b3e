namespace Solid.Metastock.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// The images in Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("Solid.Metastock.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap Pencil
        {
            get { return (Bitmap)ResourceManager.GetObject("Pencil"); }
        }

        internal static Bitmap LeftArrow
        {
            get { return (Bitmap)ResourceManager.GetObject("LeftArrow"); }
        }

        internal static Bitmap RightArrow
        {
            get { return (Bitmap)ResourceManager.GetObject("RightArrow"); }
        }
    }
}
