using System;
using was.windowsservicebramerexhelper;   //need to reference WindowsServiceBrameRexHelper interface project
using System.Windows.Forms;

namespace was.bramerex
{
    class Utilities
    {
        /// <summary>
        /// Local paths split on a backslash, others on a forward slash. With no separator,
        /// LastIndexOf gives -1, so the start is 0 and the whole path comes back.
        /// </summary>
        public static string GetFilenameFromPath(string path, EFileLocation location)
        {
            try
            {
                int filenameStartIndex;
                if (EFileLocation.eFileLocationLocal == location)
                    filenameStartIndex = path.LastIndexOf("\\")+1;
                else
                    filenameStartIndex = path.LastIndexOf("/")+1;
                string filename = path.Substring(filenameStartIndex, path.Length-filenameStartIndex);
                return filename;
            }
            catch (Exception)
            {
                // A null path ends up here.
                return "ERROR";
            }
        }
        /// <summary>
        /// Format file size for display (whole MB, KB or bytes, rounded down)
        /// </summary>
        /// <param name="fileSize">filesize in bytes</param>
        /// <returns>"(anumber) (size descriptor)"</returns>
        public static string FormatFileSize(UInt64 fileSize)
        {
            if (fileSize == 0)  //just for display pretty format
                return "";
            else if (fileSize >= 1000000)
                return Convert.ToString(fileSize / 1000000) + " MB";
            else if (fileSize >= 1000)
                return Convert.ToString(fileSize / 1000) + " KB";
            else
                return Convert.ToString(fileSize) + " B";
        }

    }
}
