/*
 * Presents folders on a connected device as a Windows shell namespace folder, with every device
 * operation going through HelperCommunications.DeviceObject using forward-slash paths. GetChildren
 * turns each entry of a device listing into a FolderItem when it ends in '*' and a FileItem
 * otherwise; delete, rename and new-folder requests call the device directly and are gated by
 * ProtectionChecks.IsOKToRun. For drag and drop, GetDataObject publishes the selected device paths
 * under a private clipboard format. A drop of Windows files is put straight onto the device, while
 * a drop of device items is first fetched into the temporary working folder and then put from
 * there; a move also deletes the device sources afterwards. Most handlers report exceptions
 * through FeedbackReport.SendFeedback and return a neutral result instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using LogicNP.EZNamespaceExtensions;
using System.Drawing;
using ITMDWrapper;
using was.windowsservicebramerexhelper;

namespace was.bramerex
{
    /// <summary>
    /// These flags turn on the shell hooks that the class overrides below, such as DragDrop,
    /// GetDataObject and GetCustomView.
    /// </summary>
    [NSEExtension(FriendlyName = "BrameRex", 
        SupportsDragDrop = true, 
        SupportsCopyPaste = true, 
        SupportsCustomView = true,
        Description = "Example Vendor's BrameRex viewer namespace extension")]
    public class FolderItem : NSEFolder
    {
        /// <summary>
        /// Device path of this folder, with '/' as the separator; the root is "/". OnChangeName
        /// replaces it only after the device accepts the rename.
        /// </summary>
        internal string fullPath;
        /// <summary>
        /// Last path segment, which is empty for the root. OnChangeName refuses to rename a folder
        /// whose name is empty.
        /// </summary>
        internal string name;
        /// <summary>
        /// Shared by every instance and built once in the static constructor; indexes 0, 1 and 2
        /// are the cases handled by GetColumnValue and CompareTo.
        /// </summary>
        internal static ShellColumn[] columns;

        /// <summary>
        /// Name of the private data format under which GetDataObject stores a List&lt;string&gt; of
        /// device paths. OnDragDropCopy and _deleteDeviceSources read it back to tell device items
        /// apart from files dropped from Windows.
        /// </summary>
        private static readonly string osxDataFormatStr = "OSX_DEVICE_FILE_SYSTEM";

        public FolderItem()
        {
            fullPath = "/";
            name = "";
        }

        /// <summary>
        /// Keeps the path exactly as given, as DeserializeChild passes it; Path.GetFileName splits
        /// on both '/' and '\\', so "/Books/Novels" yields the name "Novels".
        /// </summary>
        public FolderItem(string s)
        {
            try {
                fullPath = s;
                name = Path.GetFileName(s);
            }
            catch (Exception e) {
                FeedbackReport.SendFeedback(e);
            }
        }

        public FolderItem(string parentFolder, string name)
        {
            try {
                // On Windows, Path.Combine joins with a backslash, which is then turned into '/'.
                // For example, "/Books" and "Novels" give "/Books\Novels" and finally
                // "/Books/Novels"; for the root "/", Path.Combine adds no separator and gives
                // "/Novels".
                fullPath = Path.Combine(parentFolder, name).Replace("\\", "/");
                this.name = name;
            }
            catch (Exception e) {
                FeedbackReport.SendFeedback(e);
            }
        }

        static FolderItem()
        {
            try {
                // Type and Size are narrowed to width 30, and Name keeps the default width.
                columns = new ShellColumn[3];
                columns[0] = new ShellColumn("Name");
                columns[1] = new ShellColumn("Type");
                columns[1].Width = 30;
                columns[2] = new ShellColumn("Size");
                columns[2].Width = 30;
            }
            catch (Exception e) {
                FeedbackReport.SendFeedback(e);
            }
        }

        public override ShellColumn[] GetColumns()
        {
            return columns;
        }

        public override object GetColumnValue(ShellColumn column)
        {
            switch (column.Index) {
                case 0: return name;
                case 1: return "File Folder";
                // A folder has no size, so the Size column is blank; any index outside 0 to 2
                // yields null.
                case 2: return string.Empty;
            }
            return null;
        }

        public override string GetDisplayName()
        {
            return name;
        }

        public override NSEItemAttributes GetAttributes(NSEItemAttributes attributes)
        {
            // Every folder gets this fixed set of abilities. CanHaveChildren is added only when
            // the shell asks about it, because answering needs two round trips to the device.
            NSEItemAttributes newAttributes =
                NSEItemAttributes.Folder |
                NSEItemAttributes.DropTarget |
                NSEItemAttributes.CanCopy |
                NSEItemAttributes.CanLink |
                NSEItemAttributes.CanRename |
                NSEItemAttributes.CanDelete;
            try {
                if ((attributes & NSEItemAttributes.CanHaveChildren) != 0) {
                    // The expand marker is shown only when the device reports a directory whose
                    // listing in mode 2 is non-empty, the same mode that
                    // _recursivePathSearchDevice walks as subdirectories. If either call throws,
                    // the attributes are returned without CanHaveChildren.
                    if (HelperCommunications.DeviceObject.IsDirectory(fullPath.Replace("\\", "/")) && (HelperCommunications.DeviceObject.GetDirectoryListing(fullPath.Replace("\\", "/"), 2).Count > 0))
                        newAttributes |= NSEItemAttributes.CanHaveChildren;
                }
            }
            catch (Exception e) {
                FeedbackReport.SendFeedback(e);
            }
            return newAttributes;
        }

        public override string GetInfoTip()
        {
            return fullPath;
        }

        public override int[] GetXPTaskPaneColumnIndices()
        {
            return new int[] { 0, 1, 2 };
        }

        public override IEnumerable GetChildren(GetChildrenEventArgs e)
        {
            ArrayList items = new ArrayList();
            try {
                // Only list items when we are allowed to run and the helper is connected
                if (!ProtectionChecks.IsOKToRun())
                    return items;
                if (!HelperCommunications.IsCommunicationSet)
                    return items;

                // File entries are also added inside this branch, so a shell request that includes
                // folders returns both kinds, while a request without the folder bit returns an
                // empty list.
                if ((e.ChildrenType & NSEFolderChildrenType.Folder) != 0) {
                    ArrayList platformDependentItems = HelperCommunications.DeviceObject.GetDirectoryListing(fullPath, 0);
                    if (platformDependentItems != null) {
                        foreach (string s in platformDependentItems) {
                            // The device listing marks folders with a trailing asterisk; it is
                            // stripped for the folder name but kept off file names, which never
                            // carry it. The self and parent entries are skipped, as in
                            // _deleteDeviceDirectory.
                            if (s == ".*" || s == "..*")
                                continue;
                            if (s.EndsWith("*")) {
                                items.Add(new FolderItem(fullPath, s.Trim('*')));
                            } else {
                                items.Add(new FileItem(fullPath, s));
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                FeedbackReport.SendFeedback(ex);
            }
            return items;
        }

        public override NSEItem GetChildFromDisplayName(GetChildFromDisplayNameEventArgs e)
        {
            // No lookup by display name is done, so the shell cannot resolve a child from its name
            // through this folder.
            return null;
        }

        public override int CompareTo(NSEItem otherItem, ShellColumn column)
        {
            // A folder always sorts before any file, whatever the column.
            if (otherItem is FileItem)
                return -1;
            FolderItem otherDirectory = otherItem as FolderItem;

            switch (column.Index) {
                case 0:
                    // Two folders are compared only on the Name column, with string.CompareTo; any
                    // other column treats them as equal.
                    return name.CompareTo(otherDirectory.name);
            }
            return 0;
        }

        public override void Serialize(System.IO.BinaryWriter writer)
        {
            // The layout is a class index of 1, then a byte of 1 that DeserializeChild reads back
            // as the boolean true (folder), then the length-prefixed full path. For example, "/A"
            // is written as the bytes 01 01 02 '/' 'A'.
            writer.Write((byte)1);
            writer.Write((byte)1);
            writer.Write(fullPath);
        }

        /// <summary>
        /// Reads back the layout written by Serialize. Any class index other than 1 yields null. A
        /// true flag rebuilds a folder from the stored full path, while a false flag reads a bare
        /// file name and joins it to this folder's path; read errors are reported and give null.
        /// </summary>
        public override NSEItem DeserializeChild(System.IO.BinaryReader reader)
        {
            try {
                byte classIndex = reader.ReadByte();
                if (classIndex != 1)
                    return null;
                bool bIsFolder = reader.ReadBoolean();
                if (bIsFolder) {
                    string path = reader.ReadString();
                    return new FolderItem(path);
                } else {
                    string fileName = reader.ReadString();
                    return new FileItem(fullPath, fileName);
                }
            }
            catch (Exception e) {
                FeedbackReport.SendFeedback(e);
            }
            return null;
        }

        public override void GetIconFileAndIndex(GetIconFileAndIndexEventArgs e)
        {
            try {
                // The icon is loaded from Shell32.dll in the system directory. In Windows icon
                // extraction, a negative index is read as a resource identifier rather than a
                // position.
                e.IconExtractMode = IconExtractMode.LoadLibrary;
                e.IconFile = Path.Combine(Environment.SystemDirectory, "Shell32.dll");
                e.IconIndex = -5; // folder icon
            }
            catch (Exception ex) {
                FeedbackReport.SendFeedback(ex);
            }
        }

        /// <summary>
        /// Used only when nothing is selected. The "addfolder" verb is carried out by _addFolder
        /// through OnExecuteMenuItem.
        /// </summary>
        private void AddBackgroundMenuItems(GetMenuitemsEventArgs e)
        {
            ShellMenuItem addFolderMenuItem = e.Menu.AddItem("New Folder", "addfolder", "Create a new folder in the current folder.");
            addFolderMenuItem.SetBitmap(Properties.Resources.folder);
        }

        public override void GetMenuItemsDefault(GetMenuitemsEventArgs e)
        {
            try {
                // A single selected file gets an "Open" entry as the default item, and its
                // "openitem" verb leads to _openFile; any other selection keeps the base default.
                if (e.Children.Length == 1 && e.Children[0] is FileItem) {
                    ShellMenuItem mi = e.Menu.AddItem("Open", "openitem", "Open Selected Item");
                    mi.DefaultItem = true;
                } else
                    base.GetMenuItemsDefault(e);
            }
            catch (Exception ex) {
                FeedbackReport.SendFeedback(ex);
            }
        }

        private void AddChildrenMenuItems(GetMenuitemsEventArgs e)
        {
            try {
                ShellMenuItem copyValue = e.Menu.AddItem("Copy", "copy", "Copies the key or value");
                copyValue.SetBitmap(Properties.Resources.copy);

                // Rename is offered only for a single selection, and Copy and Delete are offered
                // for any number of items.
                if (e.Children.Length == 1) {
                    ShellMenuItem renameFile = e.Menu.AddItem("Rename", "rename", "Renames the Value");
                    renameFile.SetBitmap(Properties.Resources.rename);
                }

                ShellMenuItem deleteFiles = e.Menu.AddItem("Delete", "delete", "Delete the selected items.");
                deleteFiles.SetBitmap(Properties.Resources.delete);
            }
            catch (Exception ex) {
                FeedbackReport.SendFeedback(ex);
            }
        }

        /// <summary>
        /// Items are handled in selection order, and the first failure returns false at once. Items
        /// deleted before that point stay deleted, and the view is not refreshed. Files go in one
        /// device call, and folders are emptied depth first before the folder itself is removed
        /// with DeleteFile.
        /// </summary>
        public override bool OnDelete(ExecuteMenuitemsEventArgs e)
        {
            try {
                if (!ProtectionChecks.IsOKToRun())
                    return false;

                foreach (NSEItem item in e.Children) {
                    if (item is FileItem) {
                        FileItem file = item as FileItem;
                        if (file != null) {
                            if (!HelperCommunications.DeviceObject.DeleteFile(file.fullPath.Replace("\\", "/")))
                                return false;
                        }
                    } else if (item is FolderItem) {
                        FolderItem folder = item as FolderItem;
                        if (folder != null) {
                            if (!_deleteDeviceDirectory(folder.fullPath.Replace("\\", "/")))
                                return false;
                            // Finally delete the root folder
                            HelperCommunications.DeviceObject.DeleteFile(folder.fullPath.Replace("\\", "/"));

                        }
                    }
                }
                // The view is refreshed only after every item has gone, so the listing then
                // matches the device.
                base.RefreshView();
                return true;
            }
            catch (Exception exc) {
                FeedbackReport.SendFeedback(exc);
            }
            return false;
        }

        /// <summary>
        /// Deletes everything inside the folder but not the folder itself, which the callers remove
        /// afterwards. For example, if "/A" lists "sub*" and "f.txt", the method recurses into
        /// "/A/sub*" (trimmed to "/A/sub"), then deletes "/A/sub", then "/A/f.txt"; any failure
        /// stops the walk and returns false.
        /// </summary>
        private bool _deleteDeviceDirectory(string path)
        {
            // The trim lets callers pass a listing name that still carries the folder marker, as
            // the recursion below does.
            path = path.Trim('*');
            // Get the content of the folders
            ArrayList items = HelperCommunications.DeviceObject.GetDirectoryListing(path, 0);
            // If the listing could not be read the folder cannot be deleted
            if (items == null)
                return false;
            
            // Take each item and delete it
            foreach (string name in items) {
                // The self and parent entries end in '*' like any folder and would otherwise be
                // recursed into without end.
                if (name == ".*" || name == "..*")
                    continue;

                // If the name is a folder do this recursively
                if (name.EndsWith("*")) {
                    if (!_deleteDeviceDirectory(path + "/" + name))
                        return false;
                    // The subfolder is removed only after it has been emptied, using its name
                    // without the marker.
                    if (!HelperCommunications.DeviceObject.DeleteFile(path + "/" + name.Trim('*')))
                        return false;
                } else {
                    // It is a file - delete this file
                    if (!HelperCommunications.DeviceObject.DeleteFile(path + "/" + name))
                        return false;
                }
            }
            return true;
       }

        public override void GetMenuItems(GetMenuitemsEventArgs e)
        {
            try {
                // An empty selection means the menu was opened on the folder background.
                if (e.Children.Length == 0)
                    AddBackgroundMenuItems(e);
                else
                    AddChildrenMenuItems(e);
            }
            catch (Exception ex) {
                FeedbackReport.SendFeedback(ex);
            }
        }

        public override bool OnChangeName(ChangeNameEventArgs e)
        {
            try {
                if (!ProtectionChecks.IsOKToRun())
                    return false;
                // The root has an empty name, so no parent path can be cut from it.
                if (name == string.Empty)
                    return false;

                // Only the trailing name is cut from the path, as in FileItem.OnChangeName: fullPath
                // "/Books/Book" with name "Book" and new name "Novel" gives "/Books/Novel". The
                // stored path and name change only after the device confirms.
                string parentPath = fullPath.Substring(0, fullPath.Length - name.Length);
                bool result = HelperCommunications.DeviceObject.ChangeName(fullPath, parentPath + e.NewName);
                if (result) {
                    fullPath = parentPath + e.NewName;
                    name = e.NewName;
                }
                return result;
            }
            catch (Exception ex) {
                FeedbackReport.SendFeedback(ex);
            }
            return false;
        }


        /// <summary>
        /// Each item's info tip is its full path, so two folders "/A" and "/B" yield
        /// "/A\r\n/B\r\n". The true argument asks the clipboard to keep the data after the process
        /// exits.
        /// </summary>
        private void CopyName(ExecuteMenuitemsEventArgs e)
        {
            string delimitedString = string.Empty;
            foreach (NSEItem item in e.Children) {
                delimitedString += item.GetInfoTip() + "\r\n";
            }
            Clipboard.SetDataObject(delimitedString, true);
        }

        public override void OnExecuteMenuItem(ExecuteMenuitemsEventArgs e)
        {
            try {
                // Only these two verbs are dispatched here, and any other verb is ignored.
                switch (e.MenuItem.Verb) {
                    case "addfolder": _addFolder(e); break;
                    case "openitem": _openFile(e); break;
                }
            }
            catch (Exception ex) {
                FeedbackReport.SendFeedback(ex);
            }
        }

        /// <summary>
        /// Copies the selected device file into the temporary working folder, marks the copy
        /// read-only and opens it with its associated program. Get is called with its asynchronous
        /// argument set to false before the existence check. Every failure is ignored, so nothing
        /// opens if the copy never arrives.
        /// </summary>
        private void _openFile(ExecuteMenuitemsEventArgs e)
        {
            try {
                // GetMenuItemsDefault offers "openitem" only when the single selected child is a
                // FileItem, which is what this cast relies on.
                string file = ((FileItem)e.Children[0]).fullPath;
                string filename = Utilities.GetFilenameFromPath(file, EFileLocation.locationDevice);
                string temporaryLocation = BrameRexDeviceObject.GetTemporaryWorkingPath + "\\" + filename;
                // The third argument 1 matches the value that _compileAndStartGetOperation uses
                // for device-to-local copies, while puts use 0.
                FileCopyInfo p = new FileCopyInfo(file, temporaryLocation, 1);
                List<FileCopyInfo> list = new List<FileCopyInfo>();
                list.Add(p);

                HelperCommunications.DeviceObject.Get(list, temporaryLocation, false);

                if (File.Exists(temporaryLocation)) {
                    File.SetAttributes(temporaryLocation, FileAttributes.ReadOnly);
                    Process.Start(temporaryLocation);
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Always asks for a child named "New Folder", so "/Books" gives "/Books/New Folder". The
        /// result of CreateDirectory is not checked, and the view refreshes either way.
        /// </summary>
        private void _addFolder(ExecuteMenuitemsEventArgs emea)
        {
            if (!ProtectionChecks.IsOKToRun())
                return;

            HelperCommunications.DeviceObject.CreateDirectory(fullPath + "/" + "New Folder");
            base.RefreshView();
        }

        public override void DragDrop(NSEDragEventArgs e)
        {
            // Handle drop operation
            if ((e.Effect & DragDropEffects.Copy) != 0) {
                OnDragDropCopy(e);
            } else if ((e.Effect & DragDropEffects.Move) != 0) {
                OnDragDropMove(e);
            }
        }

        /// <summary>
        /// Deletes only items that came from the device format after copying them; files dropped
        /// from Windows are left where they are.
        /// </summary>
        private void OnDragDropMove(NSEDragEventArgs e)
        {
            OnDragDropCopy(e);
            _deleteDeviceSources(e.Data);
            base.RefreshView();
        }

        /// <summary>
        /// Deletes the device items listed in the private format, as a move's last step.
        /// </summary>
        private void _deleteDeviceSources(NSEDataObject data)
        {
            // A drop from Windows carries no such list, so the cast yields null and nothing is
            // deleted.
            List<string> namespaceNames = data.GetData(osxDataFormatStr) as List<string>;
            if (namespaceNames != null) {
                foreach (string s in namespaceNames) {
                    // A folder is emptied first, as OnDelete does.
                    if (HelperCommunications.DeviceObject.IsDirectory(s))
                        _deleteDeviceDirectory(s);
                    // DeleteFile is also used for a folder once it is empty, as OnDelete does.
                    HelperCommunications.DeviceObject.DeleteFile(s);
                }
            }
        }

        /// <summary>
        /// Handles both sources that one drop may carry. Windows paths are put onto the device with
        /// the asynchronous flag true. Device items are first fetched into the temporary working
        /// folder with the flag false, and then those local copies are put here, also with false,
        /// so the put reads files that the get has already written.
        /// </summary>
        private void OnDragDropCopy(NSEDragEventArgs e)
        {
            // host or client drag files/folders from windows OS explorer
            string[] paths = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (paths != null && paths.Length > 0)
                _compileAndStartPutOperation(fullPath, ref paths, true);

            // host or client drag files/folders from mac namesspace
            List<string> namespaceNames = e.Data.GetData(osxDataFormatStr) as List<string>;
            if (namespaceNames != null && namespaceNames.Count > 0) {
                // get temp files into temp directory
                string[] tempPaths = namespaceNames.ToArray();
                _compileAndStartGetOperation(BrameRexDeviceObject.GetTemporaryWorkingPath, ref tempPaths, false);
                // add returned files to the paths
                List<string> newPaths = new List<string>();

                foreach (string p in namespaceNames) {
                    // Only the last segment of each device path is kept, matching where the get
                    // stores it. For example, "/Books/Novel.txt" becomes "\Books\Novel.txt", which
                    // is cut after the last backslash to give the temporary path + "\Novel.txt". A
                    // folder "/Books/Sub" maps to "Sub", the top directory that the get creates.
                    newPaths.Add(BrameRexDeviceObject.GetTemporaryWorkingPath + '\\' + p.Replace("/", "\\").Substring(p.Replace("/", "\\").LastIndexOf("\\")+1));
                }
                string[] temporaryPaths = newPaths.ToArray();
                _compileAndStartPutOperation(fullPath, ref temporaryPaths, false);
            }
            base.RefreshView();
        }

        public override void OnExternalDrop(NSEDragEventArgs e)
        {
            // When the target reports that the source should go, the device items are deleted and
            // the view is refreshed before the base handler runs.
            if (e.Data.ShouldDeleteSource()) {
                _deleteDeviceSources(e.Data);
                base.RefreshView();
            }
            base.OnExternalDrop(e);
        }

        /// <summary>
        /// Publishes the selected device paths under the private format so that this namespace can
        /// recognise them on a drop; only FolderItem and FileItem children are listed.
        /// </summary>
        public override void GetDataObject(GetDataObjectEventArgs e)
        {
            List<string> namespaceNames = new List<string>();
            List<string> itemDescriptors = new List<string>();

            e.DataObject.SetHasFileData();
            // Copy is proposed as the default effect for drops elsewhere.
            e.DataObject.PreferredDropEffect = DragDropEffects.Copy;
            foreach (NSEItem item in e.Children) {
                if (item is FolderItem) {
                    FolderItem child = item as FolderItem;
                    namespaceNames.Add(child.fullPath);
                } else if (item is FileItem) {
                    FileItem child = item as FileItem;
                    namespaceNames.Add(child.fullPath);
                }
            }
            e.DataObject.SetData(DataFormats.GetFormat(osxDataFormatStr).Name, namespaceNames);
        }

        private void OnDragEnterOver(NSEDragEventArgs e)
        {
            // Ctrl+Shift blocks the drop, Shift alone moves, and otherwise the effect is a copy.
            if (((e.KeyState & (int)NSEDragKeyState.Control) != 0) && ((e.KeyState & (int)NSEDragKeyState.Shift) != 0))
                e.Effect = DragDropEffects.None;
            else if ((e.KeyState & (int)NSEDragKeyState.Shift) != 0)
                e.Effect = DragDropEffects.Move;
            else if ((e.KeyState & (int)NSEDragKeyState.Control) != 0)
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.Copy;
        }
        public override void DragEnter(NSEDragEventArgs e)
        {
            // Ctrl+Shift proposes Link, Shift proposes Move and anything else proposes Copy.
            // DragDrop acts only on the Copy and Move bits, so a Link drop copies nothing.
            if (((e.KeyState & (int)NSEDragKeyState.Control) != 0) && ((e.KeyState & (int)NSEDragKeyState.Shift) != 0))
                e.Effect = DragDropEffects.Link;
            else if ((e.KeyState & (int)NSEDragKeyState.Shift) != 0)
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.Copy;
        }
        public override void DragOver(NSEDragEventArgs e)
        {
            if (((e.KeyState & (int)NSEDragKeyState.Control) != 0) && ((e.KeyState & (int)NSEDragKeyState.Shift) != 0))
                e.Effect = DragDropEffects.Link;
            else if ((e.KeyState & (int)NSEDragKeyState.Shift) != 0)
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.Copy;
        }
        public override FileDescriptor GetFileDescriptor()
        {
            FileDescriptor fd = new FileDescriptor();
            // Only the directory attribute and bare name are given; no size or times are set.
            fd.Attributes = FileAttributes.Directory;
            fd.FileName = name;
            return fd;
        }

        /// <summary>
        /// Builds one list of local-to-device copies and starts a single Put. A dropped folder is
        /// walked locally, every device directory is created first, and then each file is queued
        /// with its device folder. For example, "C:\Data\Photos" gives the directories "Photos" and
        /// "Photos\2020" on the device, and "C:\Data\Photos\2020\a.jpg" is queued for destination +
        /// "/Photos/2020". A failed directory creation shows a message and returns before anything
        /// is put.
        /// </summary>
        private void _compileAndStartPutOperation(string destinationPath, ref string[] files, bool asynchronous)
        {
            try {
                // Compile lists for dir in device and files to upload
                List<string> dirs = new List<string>();
                List<string> dirCreate = new List<string>();
                List<FileCopyInfo> list = new List<FileCopyInfo>();
                foreach (string fileToCopy in files) {
                    if (fileToCopy == null || fileToCopy == "" || fileToCopy.Length == 0)
                        continue;
                    // Both lists are reused for each dropped item, so they must be emptied before
                    // the next walk.
                    dirs.Clear();
                    dirCreate.Clear();
                    // Get the root of the copied folder - we need this to make the remote dirs if required
                    string containerFolder = Path.GetFileName(fileToCopy);
                    // A path ending in a separator, such as "C:\", has no final name. It ends the
                    // whole operation, and items queued for earlier paths are not put either.
                    if (containerFolder == "")
                        return;
                    
                    // This is the prefix before the dropped item's own name, for example
                    // "C:\Data\" for "C:\Data\Photos". The walk strips this prefix so that device
                    // directories start at the dropped folder.
                    string localPath = fileToCopy.Substring(0, fileToCopy.LastIndexOf(containerFolder));
                    if (localPath == null || localPath == "") {
                        localPath = fileToCopy;
                    }
                    if (Directory.Exists(fileToCopy)) {
                        // Directories come back parent first, because the walk records a folder
                        // before recursing into it, so each device parent exists before its
                        // children are created. If the walk fails, this folder adds nothing.
                        if (_recursivePathSearchLocal(localPath, fileToCopy, ref dirs, ref dirCreate)) {
                            // Add the dir creates
                            foreach (string dirsToCreate in dirs) {
                                bool dirCreateResult = HelperCommunications.DeviceObject.CreateDirectory(destinationPath + "/" + dirsToCreate.Replace("\\", "/"));
                                if (!dirCreateResult) {
                                    Console.WriteLine("dir create fail pre put");
                                    MessageBox.Show("Error creating directory on device", "Error creating directory");
                                    return;
                                }
                            }
                            // Add the file for upload
                            foreach (string fileName in dirCreate) {
                                if (fileName == null || fileName == "" || fileName.Length == 0)
                                    continue;
                                // The path is cut from where the dropped folder's name starts, so
                                // "C:\Data\Photos\2020\a.jpg" gives "Photos\2020\a.jpg", and the
                                // file name is then stripped to leave its folder.
                                string storePath = fileName.Substring(fileToCopy.LastIndexOf(containerFolder));
                                string fileNameOnly = Path.GetFileName(fileName);
                                if (fileNameOnly == null || fileNameOnly == "" || fileNameOnly.Length == 0)
                                    storePath = destinationPath + "/" + storePath.Replace("\\", "/").TrimEnd('/');
                                else
                                    storePath = destinationPath + "/" + storePath.Substring(0, storePath.Length - fileNameOnly.Length).Replace("\\", "/").TrimEnd('/');
                                FileCopyInfo fileToTransfer = new FileCopyInfo(fileName, storePath, 0);
                                list.Add(fileToTransfer);
                            }
                        }
                    } else {
                        // Add a single file
                        list.Add(new FileCopyInfo(fileToCopy, destinationPath, 0));
                    }
                }

                // We have compiled all required info - start a put
                ProgressProxy.ShowCopyProgress();
                // The list goes to this folder's own path, which is the destination that every
                // caller passes.
                HelperCommunications.DeviceObject.Put(list, this.fullPath, asynchronous);
            }
            catch (Exception e) {
                FeedbackReport.SendFeedback(e);
            }
        }

        /// <summary>
        /// Mirrors the put in the device-to-local direction, writing into destinationPath. Each
        /// item has its own try block, so a failure is written to the console and the remaining
        /// items still go. A device folder is walked, its local directories are created, and its
        /// files are queued for their matching local folders.
        /// </summary>
        private void _compileAndStartGetOperation(string destinationPath, ref string[] files, bool asynchronous)
        {
            try {
                List<string> dirs = new List<string>();
                List<string> dirCreate = new List<string>();
                List<FileCopyInfo> list = new List<FileCopyInfo>();
                foreach (string fileToCopy in files) {
                    try {
                        // Validate input
                        if (fileToCopy == null || fileToCopy == "" || fileToCopy.Length == 0)
                            continue;
                        dirs.Clear();
                        dirCreate.Clear();
                        // Get the containning folder name
                        string containerFolder = Utilities.GetFilenameFromPath(fileToCopy, EFileLocation.locationDevice).Trim('*');
                        if (containerFolder == null || containerFolder == "" || containerFolder.Length == 0)
                            continue;
                        // Is the filw we are copying a folder?
                        if (HelperCommunications.DeviceObject.IsDirectory(fileToCopy.Trim('*'))) {
                            // Remove the * from the end for all - recursive path search into lists
                            if (_recursivePathSearchDevice(fileToCopy.Substring(0, fileToCopy.LastIndexOf(containerFolder)), fileToCopy, ref dirCreate, ref dirs)) {
                                // Create all the direcotires
                                foreach (string dirsToCreate in dirCreate) {
                                    // Windows accepts the '/' that remains in the device-relative
                                    // names. Directory.CreateDirectory also creates any missing
                                    // parents, so the order of creation does not matter here.
                                    Directory.CreateDirectory(destinationPath + "\\" + dirsToCreate.Trim('*'));
                                }
                                foreach (string fileName in dirs) {
                                    string storePath = fileName.Substring(fileToCopy.LastIndexOf(containerFolder));
                                    string fileNameOnly = Utilities.GetFilenameFromPath(fileName, EFileLocation.locationDevice);
                                    // For example, "/Books/Sub/x/f.txt" is cut to "Sub/x/f.txt",
                                    // the file name is removed, and the rest becomes destination +
                                    // "\Sub\x\".
                                    storePath = destinationPath + "\\" + storePath.Substring(0, storePath.Length - fileNameOnly.Length).Replace("/", "\\");
                                    FileCopyInfo fileToTransfer = new FileCopyInfo(fileName, storePath, 1);
                                    list.Add(fileToTransfer);
                                }
                            }
                        } else {
                            // Add a single file
                            list.Add(new FileCopyInfo(fileToCopy, destinationPath, 1));
                        }
                    }
                    catch (Exception e) {
                        Console.WriteLine(e.ToString());
                    }
                }

                // We have compiled all required info - start a get
                HelperCommunications.DeviceObject.Get(list, destinationPath, asynchronous);
            }
            catch (Exception e) {
                FeedbackReport.SendFeedback(e);
            }
        }

        /// <summary>
        /// Records the current folder relative to startPath, then recurses into each entry of the
        /// mode-2 listing, then adds each entry of the mode-1 listing as a full device path. Any
        /// exception is reported and returns false, and a false from a subfolder stops the whole
        /// walk.
        /// </summary>
        private bool _recursivePathSearchDevice(string startPath, string currentPath, ref List<string> dirPaths, ref List<string> filePaths)
        {
            try {
                // First loop - write directory to database and add files / folder
                if (startPath != "")
                    dirPaths.Add(currentPath.Trim('*').Substring(startPath.Trim('*').Length));
                else if (startPath != "/")
                    dirPaths.Add(currentPath.Trim('*').Replace("/", ""));

                // Directories
                ArrayList directories = HelperCommunications.DeviceObject.GetDirectoryListing(currentPath, 2);
                if (directories != null) {
                    foreach (string directoryName in directories) {
                        if (_recursivePathSearchDevice(startPath, currentPath.Trim('*') + "/" + directoryName, ref dirPaths, ref filePaths) == false) {
                            return false;
                        }
                    }
                }
                // Files
                ArrayList files = HelperCommunications.DeviceObject.GetDirectoryListing(currentPath, 1);
                if (files != null) {
                    foreach (string fileName in files) {
                        filePaths.Add(currentPath.Trim('*') + "/" + fileName);
                    }
                }
                return true;
            }
            catch (Exception e) {
                FeedbackReport.SendFeedback(e);
            }
            return false;
        }

        /// <summary>
        /// Walks a local folder in preorder. Each folder is recorded with startPath removed, for
        /// example "Photos\2020", and after its subfolders every file is added by full path. Any
        /// error while listing subfolders returns false, so the caller queues nothing for that
        /// dropped folder.
        /// </summary>
        private bool _recursivePathSearchLocal(string startPath, string currentPath, ref List<string> dirPaths, ref List<string> filePaths)
        {
            try {
                if (startPath.Length != 0)
                    dirPaths.Add(currentPath.Replace(startPath, ""));
                LinkedList<string> directories = null;
                try {
                    directories = new LinkedList<string>(Directory.GetDirectories(currentPath));
                } catch(AccessViolationException) {
                    return false;
                }
                    catch (Exception) {
                        return false;
                }
                if (directories == null)
                    return true;
                // Recursively call this again
                foreach (string directoryName in directories) {
                    if (!_recursivePathSearchLocal(startPath, directoryName, ref dirPaths, ref filePaths))
                        return false;
                }
                // Files are added only after all subfolders, so the file list is grouped deepest
                // folders first.
                string[] newPaths = Directory.GetFiles(currentPath);
                filePaths.AddRange(newPaths);
                return true;
            }
            catch (Exception exc) {
                FeedbackReport.SendFeedback(exc);
            }
            return false;
        }

        public override bool IsValid()
        {
            // The folder counts as valid only while the helper link is set and the device reports
            // itself connected.
            return (HelperCommunications.IsCommunicationSet && HelperCommunications.DeviceObject.IsDeviceConnected());
        }

        public override string GetDisplayNameEx(DisplayNameFlags flags)
        {
            return base.GetDisplayNameEx(flags);
        }

        /// <summary>
        /// Adds a BrameRex frame menu whose verbs are carried out by OnExecuteFrameCommand. The
        /// activation entry appears only while ProtectionChecks.IsActivated returns false.
        /// </summary>
        public override void OnMergeFrameMenu(MergeFrameMenuEventArgs e)
        {
            try {
                // Frame menu items
                ShellMenuItem helpItem = e.Menu.AddItem("BrameRex");
                helpItem.HasSubMenu = true;
                helpItem.SubMenu.AddItem("About BrameRex", "about", "About BrameRex");
                helpItem.SubMenu.AddItem("Help and Support", "help", "Visit the BrameRex help pages...");
                helpItem.SubMenu.AddItem("Check for updates...", "update", "Check online for BrameRex updates...");

                // New activation stuff
                if (ProtectionChecks.IsActivated() == false)
                    helpItem.SubMenu.AddItem("Activate BrameRex", "register", "Enter your activation details for BrameRex");
            }
            catch (Exception ex) {
                FeedbackReport.SendFeedback(ex);
            }
        }

        public override void OnExecuteFrameCommand(ExecuteFrameCommandEventArgs e)
        {
            try {
                // A null menu item means a toolbar button was pressed rather than a menu entry.
                if (e.MenuItem != null) {
                    switch (e.MenuItem.Verb) {
                        case "about":
                            About aboutForm = new About();
                            aboutForm.StartPosition = FormStartPosition.CenterScreen;
                            aboutForm.ShowDialog();
                            break;
                        case "help":
                            try {
                                // Opens the support page with the system's default handler, and
                                // any failure to start it is ignored.
                                System.Diagnostics.Process.Start("http://www.vendor.example/support/");
                            } catch (Exception) { }
                            break;
                        case "update":
                            // Show a message and check for updates
                            UpdateCheckForm ucf = new UpdateCheckForm();
                            ucf.StartPosition = FormStartPosition.CenterScreen;
                            ucf.TopMost = true;
                            // Unlike the modal About form, this form is shown without blocking and
                            // is kept above other windows.
                            ucf.Show();
                            break;
                        case "register":
                            // The result of the validity check is stored for later protection
                            // checks to read.
                            ProtectionChecks.ActConfirmed = ProtectionChecks.IsActivationValid();
                            break;
                    }
                } else if (e.ToolbarButtonIndex == 0) {
                    MessageBox.Show("BrameRex - Example Vendor ltd.");
                }
            }
            catch (Exception ex) {
                FeedbackReport.SendFeedback(ex);
            }
        }

        public override Stream GetStream()
        {
            return base.GetStream();
        }

        public override NSEShellView GetCustomView()
        {
            try {
                // When there is no device to show, a placeholder view is returned. An exception
                // from the connection check also falls through to null, as does a connected
                // device.
                if (!HelperCommunications.IsCommunicationSet || !HelperCommunications.DeviceObject.IsDeviceConnected()) {
                    NoDeviceDetectedView view = new NoDeviceDetectedView();
                    return view;
                }
            } catch (Exception) { }
            return null;
        }
    }
}
