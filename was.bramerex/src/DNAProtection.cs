/*
 * Wraps two calls into the softworkz.DNA library. CheckMD5 compares the hash reported for DNA.DLL
 * beside the running assembly with a fixed string, and DNA_ProtectionOK_API returns
 * DNA_ProtectionOK's code for the product key and two flags.
 */
using System.Reflection;
using System.IO;
using System.Windows.Forms;

namespace was.bramerex
{
    static internal class DNAProtection
    {
        public const string ProductKey = "YOUR_PRODUCT_KEY";

        public const string unShuffledMD5 = "B9AA3D17551F3712C11C5B72DF06737E";

        static public bool CheckMD5()
        {
            string sShuffledMD5 = softworkz.DNA.MD5File(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\DNA.DLL");
            // An empty hash means no file was found; after the message, the check below still
            // returns false.
            if (sShuffledMD5 == "")
                MessageBox.Show("DNA.DLL file was not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            if (sShuffledMD5 != unShuffledMD5)
                return false;
            return true;
        }

        static public int DNA_ProtectionOK_API()
        {
            int dNoDebuggerCheck = 1;
            int dNoRemotePatchDetection = 0;
            return softworkz.DNA.DNA_ProtectionOK(ProductKey, dNoDebuggerCheck, dNoRemotePatchDetection);
        }
    }
}
