using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace RegisterNamespace
{
	[RunInstaller(true)]
	public class Installer1 : System.Configuration.Install.Installer
	{
		private System.ComponentModel.IContainer components;

		public Installer1()
		{
			InitializeComponent();


			// Runs in the constructor, so registration happens whenever this installer is created,
			// not only on Install.
			Assembly E = Assembly.GetExecutingAssembly();

			string pathName = Path.GetDirectoryName(E.Location);

			string program = "RegisterExtension.exe";
			// if pointer size is 64...
			if (IntPtr.Size >= 8)
				program = "RegisterExtensionDotNet20_x64.exe";
			
			ProcessStartInfo pi = new ProcessStartInfo();
			pi.FileName = program;
			pi.Arguments = "was.bramerex.dll";
			pi.CreateNoWindow = true;
			// Shell execute is on by default, so the tool is looked up in this folder.
			pi.WorkingDirectory = pathName;

			try
			{
				// Any start failure is swallowed, and setup continues unregistered.
				Process RegisterExtensionProcess = System.Diagnostics.Process.Start(pi);
				RegisterExtensionProcess.WaitForExit();
			}
			catch (System.Exception mye)
			{
			}

			
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
	}
}
