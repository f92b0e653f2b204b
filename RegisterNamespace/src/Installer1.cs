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
			AfterInstall += new InstallEventHandler(Installer1_AfterInstall);
		}

		// Registers only on Install, not whenever this installer is created for another action.
		private void Installer1_AfterInstall(object sender, InstallEventArgs e)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();

			string pathName = Path.GetDirectoryName(assembly.Location);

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
				// A start failure fails the setup, which then rolls back.
				Process RegisterExtensionProcess = System.Diagnostics.Process.Start(pi);
				RegisterExtensionProcess.WaitForExit();
			}
			catch (System.Exception ex)
			{
				throw new InstallException(program + " could not register was.bramerex.dll.", ex);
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
