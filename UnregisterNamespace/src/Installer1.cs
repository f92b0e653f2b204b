using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System;
using System.IO;
using System.Reflection;

namespace UnregisterNamespace
{
	[RunInstaller(true)]
	public class Installer1 : System.Configuration.Install.Installer
	{
		public Installer1()
		{
			InitializeComponent();
			BeforeUninstall += new InstallEventHandler(Installer1_BeforeUninstall);
		}

		// Unregisters only on Uninstall, not whenever this installer is created for another action.
		private void Installer1_BeforeUninstall(object sender, InstallEventArgs e)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			string directoryName = Path.GetDirectoryName(assembly.Location);
			string registerAppName = "RegisterExtension.exe";
			string restartAppName = "RestartExplorer.exe";

			// A pointer size of 8 bytes means this runs as a 64-bit process, so the 64-bit
			// registration tool is used instead.
			if (IntPtr.Size >= 8) {
				registerAppName = "RegisterExtensionDotNet20_x64.exe";
			}

			Process[] driveHelperPs = Process.GetProcessesByName("was.bramerexhelper");
			if (driveHelperPs != null && driveHelperPs.Length > 0)
			{
				try
				{
					driveHelperPs[0].Kill();
					driveHelperPs[0].Dispose();
				}
				catch (Exception) { }
			}

			ProcessStartInfo startInfo = new ProcessStartInfo();
			startInfo.FileName = directoryName + @"\" + registerAppName;
			startInfo.Arguments = "-u was.bramerex.dll";
			startInfo.CreateNoWindow = true;
			startInfo.WorkingDirectory = directoryName;

			try
			{
				Process p;
				if(File.Exists(startInfo.FileName))
				{
					p = Process.Start(startInfo);
					// Wait for unregistration to finish before the shell restarts, so the
					// restarted shell does not load the extension again.
					p.WaitForExit();
				}
				// The same start info is reused, so the hidden window and working directory carry
				// over; only the arguments are cleared.
				startInfo.FileName = directoryName + @"\" + restartAppName;
				startInfo.Arguments = "";

				if(File.Exists(startInfo.FileName))
				{
					p = Process.Start(startInfo);
					p.WaitForExit();
				}
			}
			catch (Exception)
			{
			}
		
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
	}
}
