namespace DRAREVEL.RTFDilekce.Properties
{
    /// <summary>
    /// The images of Resources.resx, as the resource designer writes them.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("DRAREVEL.RTFDilekce.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap add_24
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("add_24"); }
        }

        internal static global::System.Drawing.Bitmap close_b_24
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("close_b_24"); }
        }

        internal static global::System.Drawing.Bitmap files_24
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("files_24"); }
        }
    }
}
