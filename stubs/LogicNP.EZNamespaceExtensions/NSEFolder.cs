// Stand-in for EZNamespaceExtensions.Net (LogicNP, commercial, Windows shell only): a folder of a
// namespace extension, and the registration that makes Explorer show the extension.
using System;
using System.Collections;
using Microsoft.Win32;

namespace LogicNP.EZNamespaceExtensions
{
	public abstract class NSEFolder : NSEItem
	{
		private const string NameSpaceKey = @"Software\Microsoft\Windows\CurrentVersion\Explorer\MyComputer\NameSpace\";

		/// <summary>Raised when the folder asks the host to show its contents anew.</summary>
		public event EventHandler ViewRefreshed;

		/// <summary>
		/// Records the extension where Explorer looks for it, named by its NSEExtension attribute.
		/// </summary>
		public static void RegisterExtension(Type type)
		{
			NSEExtensionAttribute extension = (NSEExtensionAttribute)Attribute.GetCustomAttribute(type, typeof(NSEExtensionAttribute));
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(NameSpaceKey + type.GUID.ToString("B")))
				key.SetValue("", extension.FriendlyName);
		}

		public static void UnregisterExtension(Type type)
		{
			Registry.CurrentUser.DeleteSubKeyTree(NameSpaceKey + type.GUID.ToString("B"), false);
		}

		/// <summary>The columns as the host shows them, each knowing its position.</summary>
		public ShellColumn[] GetShellColumns()
		{
			ShellColumn[] columns = GetColumns();
			for (int i = 0; i < columns.Length; i++)
				columns[i].Index = i;
			return columns;
		}

		protected void RefreshView()
		{
			if (ViewRefreshed != null)
				ViewRefreshed(this, EventArgs.Empty);
		}

		/// <summary>Where the extension appears; none unless the root folder says so.</summary>
		public virtual NSETargetInfo[] GetNSETargetInfoEx()
		{
			return null;
		}

		public abstract ShellColumn[] GetColumns();

		public abstract IEnumerable GetChildren(GetChildrenEventArgs e);

		public abstract NSEItem GetChildFromDisplayName(GetChildFromDisplayNameEventArgs e);

		public abstract NSEItem DeserializeChild(System.IO.BinaryReader reader);

		public abstract void GetMenuItems(GetMenuitemsEventArgs e);

		/// <summary>Adds no default item.</summary>
		public virtual void GetMenuItemsDefault(GetMenuitemsEventArgs e)
		{
		}

		public abstract void OnExecuteMenuItem(ExecuteMenuitemsEventArgs e);

		public abstract bool OnDelete(ExecuteMenuitemsEventArgs e);

		public abstract void OnMergeFrameMenu(MergeFrameMenuEventArgs e);

		public abstract void OnExecuteFrameCommand(ExecuteFrameCommandEventArgs e);

		public abstract void GetDataObject(GetDataObjectEventArgs e);

		public abstract void DragEnter(NSEDragEventArgs e);

		public abstract void DragOver(NSEDragEventArgs e);

		public abstract void DragDrop(NSEDragEventArgs e);

		/// <summary>Called after items dragged out of the folder were dropped elsewhere.</summary>
		public virtual void OnExternalDrop(NSEDragEventArgs e)
		{
		}

		public abstract NSEShellView GetCustomView();
	}
}
