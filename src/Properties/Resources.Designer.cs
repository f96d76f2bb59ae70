namespace EldaNia.Properties
{
    /// <summary>The plug-in's images, read from Resources.resx.</summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new System.Resources.ResourceManager("EldaNia.Properties.Resources", typeof(Resources).Assembly));

        internal static System.Drawing.Bitmap YJ_set => (System.Drawing.Bitmap)ResourceManager.GetObject("YJ_set");
    }
}
