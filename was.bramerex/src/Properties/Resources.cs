using System.Drawing;

namespace was.bramerex.Properties
{
    /// <summary>
    /// The menu bitmaps, embedded in the assembly from the Resources folder.
    /// </summary>
    internal class Resources
    {
        internal static Bitmap folder { get { return Load("folder.png"); } }
        internal static Bitmap copy { get { return Load("copy.png"); } }
        internal static Bitmap rename { get { return Load("rename.png"); } }
        internal static Bitmap delete { get { return Load("delete.png"); } }

        private static Bitmap Load(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("was.bramerex.Resources." + name));
        }
    }
}
