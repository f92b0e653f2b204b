// Stand-in for EZNamespaceExtensions.Net (LogicNP, commercial, Windows shell only): the shell's
// menus, columns, data objects, views and the values exchanged with it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LogicNP.EZNamespaceExtensions
{
	[AttributeUsage(AttributeTargets.Class)]
	public class NSEExtensionAttribute : Attribute
	{
		public string FriendlyName { get; set; }
		public string Description { get; set; }
		public bool SupportsDragDrop { get; set; }
		public bool SupportsCopyPaste { get; set; }
		public bool SupportsCustomView { get; set; }
	}

	[Flags]
	public enum NSEItemAttributes : uint
	{
		CanCopy = 0x1,
		CanMove = 0x2,
		CanLink = 0x4,
		CanRename = 0x8,
		CanDelete = 0x10,
		DropTarget = 0x20,
		Folder = 0x40,
		HasSubFolder = 0x80,
		Browsable = 0x100,
		CanHaveChildren = 0x200
	}

	public enum NSETarget
	{
		FileSystemFolderPath
	}

	[Flags]
	public enum NSEFolderChildrenType
	{
		Folder = 0x1,
		NonFolder = 0x2
	}

	[Flags]
	public enum NSEDragKeyState
	{
		Shift = 0x4,
		Control = 0x8
	}

	[Flags]
	public enum DisplayNameFlags
	{
		Normal = 0
	}

	public enum IconExtractMode
	{
		LoadLibrary,
		SystemImageListIndex
	}

	public enum CachingPolicy
	{
		Default
	}

	/// <summary>Where and how the extension appears in Explorer.</summary>
	public class NSETargetInfo
	{
		public NSETargetInfo(string name, NSETarget target, NSEItemAttributes attributes)
		{
			Name = name;
			Target = target;
			Attributes = attributes;
		}

		public string Name { get; private set; }
		public NSETarget Target { get; private set; }
		public NSEItemAttributes Attributes { get; private set; }
		public string IconFile { get; set; }
		public int IconIndex { get; set; }
		public string InfoTip { get; set; }
	}

	public class ShellColumn
	{
		public ShellColumn(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
		public int Width { get; set; }
		/// <summary>The column's position in its folder's columns.</summary>
		public int Index { get; internal set; }
	}

	public class ShellMenu
	{
		public readonly List<ShellMenuItem> Items = new List<ShellMenuItem>();

		public ShellMenuItem AddItem(string text)
		{
			return AddItem(text, null, null);
		}

		public ShellMenuItem AddItem(string text, string verb, string helpText)
		{
			ShellMenuItem item = new ShellMenuItem(text, verb, helpText);
			Items.Add(item);
			return item;
		}
	}

	public class ShellMenuItem
	{
		public ShellMenuItem(string text, string verb, string helpText)
		{
			Text = text;
			Verb = verb;
			HelpText = helpText;
			SubMenu = new ShellMenu();
		}

		public string Text { get; private set; }
		public string Verb { get; private set; }
		public string HelpText { get; private set; }
		public bool DefaultItem { get; set; }
		public bool HasSubMenu { get; set; }
		public ShellMenu SubMenu { get; private set; }
		public Bitmap Bitmap { get; private set; }

		public void SetBitmap(Bitmap bitmap)
		{
			Bitmap = bitmap;
		}
	}

	/// <summary>A file's name, size and attributes, for copying its contents out of the folder.</summary>
	public class FileDescriptor
	{
		public string FileName { get; set; }
		public long FileSize { get; set; }
		public bool ShowProgressDialog { get; set; }
		public FileAttributes Attributes { get; set; }
	}

	/// <summary>
	/// The data dragged or copied out of a folder. The drop target reports the effect it
	/// performed; after a move the source is to be deleted.
	/// </summary>
	public class NSEDataObject : DataObject
	{
		public bool HasFileData { get; private set; }
		public DragDropEffects PreferredDropEffect { get; set; }
		public DragDropEffects PerformedDropEffect { get; set; }

		/// <summary>Marks the data as carrying file contents, given by the items' descriptors and streams.</summary>
		public void SetHasFileData()
		{
			HasFileData = true;
		}

		public bool ShouldDeleteSource()
		{
			return PerformedDropEffect == DragDropEffects.Move;
		}
	}

	/// <summary>A view the folder shows in place of its list of items.</summary>
	public class NSEShellView : UserControl
	{
	}

	public static class Utils
	{
		private static readonly List<string> systemImageList = new List<string>();

		/// <summary>
		/// The index of an extension's icon in the system image list, which here is this
		/// process's own list: an extension seen first is added to it.
		/// </summary>
		public static int GetSystemIconIndexFromExtension(string extension, int flags)
		{
			lock (systemImageList)
			{
				int index = systemImageList.IndexOf(extension.ToLower());
				if (index < 0)
				{
					systemImageList.Add(extension.ToLower());
					index = systemImageList.Count - 1;
				}
				return index;
			}
		}
	}
}
