// Example host: does Windows Explorer's part for the namespace extensions registered here, and
// no more. Each one's root folder is created from its COM registration, its target info is
// printed, then its children with their columns, or the text of its custom view.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using LogicNP.EZNamespaceExtensions;
using Microsoft.Win32;

namespace ExplorerHost
{
	class Program
	{
		private const string NameSpaceKey = @"Software\Microsoft\Windows\CurrentVersion\Explorer\MyComputer\NameSpace";

		static void Main(string[] args)
		{
			string[] clsids = new string[0];
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(NameSpaceKey))
			{
				if (key != null)
					clsids = key.GetSubKeyNames();
			}
			if (clsids.Length == 0)
				Console.WriteLine("No namespace extension is registered.");
			foreach (string clsid in clsids)
				Browse(CreateRoot(clsid));
		}

		private static NSEFolder CreateRoot(string clsid)
		{
			using (RegistryKey server = Registry.CurrentUser.OpenSubKey(@"Software\Classes\CLSID\" + clsid + @"\InprocServer32"))
			{
				Assembly assembly = Assembly.LoadFrom(new Uri((string)server.GetValue("CodeBase")).LocalPath);
				return (NSEFolder)assembly.CreateInstance((string)server.GetValue("Class"));
			}
		}

		private static void Browse(NSEFolder root)
		{
			foreach (NSETargetInfo target in root.GetNSETargetInfoEx() ?? new NSETargetInfo[0])
				Console.WriteLine(target.Name + " - " + target.InfoTip);

			NSEShellView view = root.GetCustomView();
			if (view != null)
			{
				foreach (Control control in view.Controls)
					Console.WriteLine(control.Text);
				return;
			}

			ShellColumn[] columns = root.GetShellColumns();
			List<NSEItem> children = new List<NSEItem>();
			foreach (NSEItem child in root.GetChildren(new GetChildrenEventArgs(NSEFolderChildrenType.Folder | NSEFolderChildrenType.NonFolder)))
				children.Add(child);
			children.Sort((a, b) => a.CompareTo(b, columns[0]));

			Console.WriteLine(string.Join("\t", Array.ConvertAll(columns, c => c.Name)));
			foreach (NSEItem child in children)
				Console.WriteLine(string.Join("\t", Array.ConvertAll(columns, c => Convert.ToString(child.GetColumnValue(c)))));
			Console.WriteLine(children.Count + " item(s)");
		}
	}
}
