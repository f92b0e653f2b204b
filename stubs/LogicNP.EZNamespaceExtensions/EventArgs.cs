// Stand-in for EZNamespaceExtensions.Net (LogicNP, commercial, Windows shell only): what the
// shell hands an item or folder when it asks for something; the host makes these.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LogicNP.EZNamespaceExtensions
{
	public class GetChildrenEventArgs : EventArgs
	{
		public GetChildrenEventArgs(NSEFolderChildrenType childrenType)
		{
			ChildrenType = childrenType;
		}

		public NSEFolderChildrenType ChildrenType { get; private set; }
	}

	public class GetChildFromDisplayNameEventArgs : EventArgs
	{
	}

	public class GetIconFileAndIndexEventArgs : EventArgs
	{
		public IconExtractMode IconExtractMode { get; set; }
		public string IconFile { get; set; }
		public int IconIndex { get; set; }
	}

	public class GetThumbnailEventArgs : EventArgs
	{
		public Bitmap Thumbnail { get; set; }
	}

	public class ChangeNameEventArgs : EventArgs
	{
		public ChangeNameEventArgs(string newName)
		{
			NewName = newName;
		}

		public string NewName { get; private set; }
	}

	public class GetMenuitemsEventArgs : EventArgs
	{
		public GetMenuitemsEventArgs(ShellMenu menu, NSEItem[] children)
		{
			Menu = menu;
			Children = children;
		}

		public ShellMenu Menu { get; private set; }
		public NSEItem[] Children { get; private set; }
	}

	public class ExecuteMenuitemsEventArgs : EventArgs
	{
		public ExecuteMenuitemsEventArgs(ShellMenuItem menuItem, NSEItem[] children)
		{
			MenuItem = menuItem;
			Children = children;
		}

		public ShellMenuItem MenuItem { get; private set; }
		public NSEItem[] Children { get; private set; }
	}

	public class MergeFrameMenuEventArgs : EventArgs
	{
		public MergeFrameMenuEventArgs(ShellMenu menu)
		{
			Menu = menu;
		}

		public ShellMenu Menu { get; private set; }
	}

	public class ExecuteFrameCommandEventArgs : EventArgs
	{
		/// <summary>A frame menu item, or null with the index of a toolbar button.</summary>
		public ExecuteFrameCommandEventArgs(ShellMenuItem menuItem, int toolbarButtonIndex)
		{
			MenuItem = menuItem;
			ToolbarButtonIndex = toolbarButtonIndex;
		}

		public ShellMenuItem MenuItem { get; private set; }
		public int ToolbarButtonIndex { get; private set; }
	}

	public class GetDataObjectEventArgs : EventArgs
	{
		public GetDataObjectEventArgs(NSEDataObject dataObject, NSEItem[] children)
		{
			DataObject = dataObject;
			Children = children;
		}

		public NSEDataObject DataObject { get; private set; }
		public NSEItem[] Children { get; private set; }
	}

	public class NSEDragEventArgs : EventArgs
	{
		public NSEDragEventArgs(NSEDataObject data, int keyState, DragDropEffects effect)
		{
			Data = data;
			KeyState = keyState;
			Effect = effect;
		}

		public NSEDataObject Data { get; private set; }
		/// <summary>The keys held during the drag, as NSEDragKeyState flags.</summary>
		public int KeyState { get; private set; }
		public DragDropEffects Effect { get; set; }
	}
}
