/*
 * Represents one file on a device reached through HelperCommunications.DeviceObject as an item in
 * a shell namespace extension. Each item keeps only a forward-slash full path and the bare file
 * name. The shell's calls for display, sorting, columns, renaming, size, content stream and
 * thumbnails all read these two fields, and the calls that need size or content ask the device
 * each time. Most members catch exceptions, report them through FeedbackReport.SendFeedback and
 * return a fallback such as null, false, -1 or the base behaviour. A rename changes both fields
 * only after the device accepts it, so fullPath keeps ending in name.
 */
using System;
using System.Collections;
using System.IO;
using System.Drawing;

namespace was.bramerex
{
    internal class FileItem : LogicNP.EZNamespaceExtensions.NSEItem
    {
        /// <summary>
        /// An empty name shows as "(none)" and makes OnChangeName refuse to rename; if a
        /// constructor throws, the field stays null.
        /// </summary>
        internal string name;
        internal string fullPath;
        public string Name { get { return name; } }
        public FileItem(string s)
        {
            try
            {
                // Backslashes become '/' so device paths use one separator, while GetFileName
                // still reads the unconverted string.
                this.fullPath = s.Replace("\\", "/");
                name = System.IO.Path.GetFileName(s);
            }
            catch (System.Exception ex)
            {
                FeedbackReport.SendFeedback(ex);
            }
        }

        public FileItem(string parentFolder, string name)
        {
            try
            {
                // Any backslash that Combine inserts is turned into '/' as well; name is stored as
                // passed, not taken from the combined path.
                this.fullPath = System.IO.Path.Combine(parentFolder, name).Replace("\\", "/");
                this.name = name;
            }
            catch (System.Exception ex)
            {
                FeedbackReport.SendFeedback(ex);
            }
        }
        public override void Serialize(BinaryWriter writer)
        {
            try
            {
                // Only a leading byte, a boolean and the name are written; fullPath is not part of
                // the serialized data.
                writer.Write((byte)1);
                writer.Write(false);
                writer.Write(name);
            }
            catch (System.Exception ex)
            {
                FeedbackReport.SendFeedback(ex);
            }
        }

        public override string GetDisplayName()
        {
            if (name == string.Empty)
                return "(none)";
            return name;
        }

        public override int CompareTo(LogicNP.EZNamespaceExtensions.NSEItem otherItem, LogicNP.EZNamespaceExtensions.ShellColumn column)
        {
            try
            {
                // Returning 1 places this file after any FolderItem, so folders sort ahead of
                // files.
                if (otherItem is FolderItem)
                    return 1;

                FileItem otherFileItem = otherItem as FileItem;
                // Column values are compared with Comparer.Default; if the other item is neither a
                // FolderItem nor a FileItem, the cast yields null and the catch returns -1.
                return Comparer.Default.Compare(this.GetColumnValue(column), otherFileItem.GetColumnValue(column));
            }
            catch (System.Exception ex)
            {
                FeedbackReport.SendFeedback(ex);
            }
            return -1;
        }

        public override void GetIconFileAndIndex(LogicNP.EZNamespaceExtensions.GetIconFileAndIndexEventArgs e)
        {
            try
            {
                e.IconExtractMode = LogicNP.EZNamespaceExtensions.IconExtractMode.SystemImageListIndex;
                // The icon comes from the system image list by extension alone, so no device call
                // is needed.
                e.IconIndex = LogicNP.EZNamespaceExtensions.Utils.GetSystemIconIndexFromExtension(System.IO.Path.GetExtension(fullPath), 0);
            }
            catch (System.Exception ex)
            {
                FeedbackReport.SendFeedback(ex);
            }
        }

        public override string GetInfoTip()
        {
            return fullPath;
        }

        public override bool OnChangeName(LogicNP.EZNamespaceExtensions.ChangeNameEventArgs e)
        {
            try
            {
                if (name == string.Empty)
                    return false;

                // Strips the trailing name to keep the parent with its trailing '/'; for example,
                // "/a/b.txt" with name "b.txt" gives "/a/".
                string parentPath = fullPath.Substring(0, fullPath.Length - name.Length);
                // The device renames first, and the local fields change only when it reports
                // success.
                bool returnvalue = HelperCommunications.DeviceObject.ChangeName(fullPath, parentPath + e.NewName);
                if (returnvalue == true)
                {
                    //Set the fullpath correctly.
                    fullPath = parentPath + e.NewName;
                    name = e.NewName;
                }
                return returnvalue;
            }
            catch (System.Exception ex)
            {
                FeedbackReport.SendFeedback(ex);
            }
            return false;
        }

        public override bool IsValid()
        {
            return true;
        }

        public override LogicNP.EZNamespaceExtensions.NSEItemAttributes GetAttributes(LogicNP.EZNamespaceExtensions.NSEItemAttributes attributes)
        {
            // The incoming attributes are ignored, and every file reports copy, move, rename and
            // delete.
            return LogicNP.EZNamespaceExtensions.NSEItemAttributes.CanCopy | LogicNP.EZNamespaceExtensions.NSEItemAttributes.CanMove | LogicNP.EZNamespaceExtensions.NSEItemAttributes.CanRename |
                         LogicNP.EZNamespaceExtensions.NSEItemAttributes.CanDelete;
        }

        /// <summary>
        /// Integer division truncates at each step, so anything under 1024 bytes shows as "0 KB",
        /// 1500 gives "1 KB" and 5,000,000 gives 4882 KB, which becomes "4 MB".
        /// </summary>
        private string SizeStrFromLength(long length)
        {
            if (length <= 0)
                return "0 bytes";

            length /= 1024;

            if (length < 1024)
                return (length.ToString() + " KB");

            length /= 1024;
            if (length < 1024)
                return (length.ToString() + " MB");

            length /= 1024;
            return (length.ToString() + " GB");
        }

        public override string ToString()
        {
            return name;
        }

        public override int[] GetXPTaskPaneColumnIndices()
        {
            // These indices match the cases in GetColumnValue.
            return new int[3] { 0, 1, 2 };    // 0=name, 1=type, 2=size
        }


        public override object GetColumnValue(LogicNP.EZNamespaceExtensions.ShellColumn column)
        {
            if (column == null)
                return null;
            try
            {
                string value = null;
                switch (column.Index)
                {
                    case 0:
                        value = name;
                        break;
                    case 1:
                        try
                        {
                            // Requiring position > 0 leaves value null both for names without a
                            // dot and for names starting with one, such as ".profile"; "a.tar.gz"
                            // gives "GZ File".
                            int position = name.LastIndexOf(".");
                            if (position > 0)
                                value = (name.Substring(name.LastIndexOf(".") + 1).ToUpper() + " File");
                        }
                        catch (System.Exception)
                        {
                        }
                        break;
                    case 2:
                        // Each size request goes to the device, so showing this column costs a
                        // device call per item.
                        ulong length = HelperCommunications.DeviceObject.GetFileSize(fullPath);
                        value = (SizeStrFromLength((long)length));
                        break;
                    default:
                        value = string.Empty;
                        break;
                }
                return value;
            }
            catch (System.Exception ex)
            {
                FeedbackReport.SendFeedback(ex);
            }
            return null;
        }

        public override LogicNP.EZNamespaceExtensions.FileDescriptor GetFileDescriptor()
        {
            try
            {
                var fileDesc = new LogicNP.EZNamespaceExtensions.FileDescriptor();
                fileDesc.FileName = name;
                // The device returns an unsigned size, which is cast to long for the descriptor.
                fileDesc.FileSize = (long)HelperCommunications.DeviceObject.GetFileSize(fullPath);
                fileDesc.ShowProgressDialog = true;
                fileDesc.Attributes = System.IO.FileAttributes.Normal;
                return fileDesc;
            }
            catch (System.Exception ex)
            {
                FeedbackReport.SendFeedback(ex);
            }
            return null;
        }
        public override System.IO.Stream GetStream()
        {
            try
            {
                return HelperCommunications.DeviceObject.GetFileStream(fullPath);
            }
            catch (System.Exception ex)
            {
                FeedbackReport.SendFeedback(ex);
            }
            return null;
        }

        public override void GetThumbnail(LogicNP.EZNamespaceExtensions.GetThumbnailEventArgs e)
        {
            try
            {
                // The extension test lowercases the path first, so ".JPG" and ".jpg" both produce
                // a thumbnail.
                if (fullPath.ToLower().EndsWith(".jpg") || fullPath.ToLower().EndsWith(".jpeg") || fullPath.ToLower().EndsWith(".png") || fullPath.ToLower().EndsWith(".gif") || fullPath.ToLower().EndsWith(".bmp"))
                {
                    int nHeight = 128;
                    int imageWidth = 128;
                    System.IO.Stream memoryStream = HelperCommunications.DeviceObject.GetFileMemoryStream(fullPath);

                    Bitmap image = null;
                    if (memoryStream != null)
                    {
                        image = new Bitmap(memoryStream);

                        if (image != null)
                        {
                            // Width is capped at 128 but never enlarged, and height follows the
                            // aspect ratio; a 400x800 image gives width 128 and height 256, which
                            // exceeds 128, so it becomes 64x128.
                            imageWidth = image.Width <= imageWidth ? image.Width : imageWidth;
                            int imageHeight = image.Height * imageWidth / image.Width;
                            if (imageHeight > nHeight)
                            {
                                // resize to the height
                                imageWidth = image.Width * nHeight / image.Height;
                                imageHeight = nHeight;
                            }
                            Image imgBmp = image.GetThumbnailImage(imageWidth, imageHeight, new Image.GetThumbnailImageAbort(ThumbnailCallback), System.IntPtr.Zero);
                            // The thumbnail is a separate image, so the source bitmap and stream
                            // can be disposed afterwards.
                            e.Thumbnail = (Bitmap)imgBmp;

                            image.Dispose();
                        }
                        memoryStream.Dispose();
                    }
                }
                else
                {
                    base.GetThumbnail(e);
                }
            }
            catch (System.Exception)
            {
                // Any failure while reading or scaling the image falls back to the base thumbnail.
                base.GetThumbnail(e);
            }
        }

        /// <summary>
        /// Passed as the abort delegate for GetThumbnailImage and always returns true.
        /// </summary>
        public bool ThumbnailCallback()
        {
            return true;
        }


        public override LogicNP.EZNamespaceExtensions.CachingPolicy GetThumbnailCachingPolicy()
        {
            return LogicNP.EZNamespaceExtensions.CachingPolicy.Default;
        }
    }
}
