/*
 * Restarts the Windows shell for the current session. It ends the explorer processes in this
 * session, waits two seconds, then starts explorer again. It prefers the copy in the SysWOW64
 * folder when that folder exists and otherwise uses the one in the Windows folder. Any failure
 * becomes a text report shown in a modal feedback dialog, and an error while showing that dialog
 * is swallowed.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.IO;
using Microsoft.Win32;

namespace RestartExplorer
{
    class Program
    {
        static void Main(string[] args)
        {
			try
			{
				Process[] arrProcess = Process.GetProcesses();
				foreach (Process proc in arrProcess)
				{
					// Ends only the shell of this user's session; Kill does not wait for exit.
					if (proc.ProcessName.ToLower() == "explorer" && proc.SessionId == Process.GetCurrentProcess().SessionId)
						proc.Kill();
				}
				// Gives the killed processes time to exit before a new shell is started.
				Thread.Sleep(2000);
				string sSysWow64Folder = Environment.GetFolderPath(Environment.SpecialFolder.System);
				// Drops the last path segment of the system folder, e.g. C:\Windows\System32
				// becomes C:\Windows, so that SysWOW64 is looked up beside it.
				sSysWow64Folder = sSysWow64Folder.Substring(0, sSysWow64Folder.LastIndexOf('\\'));
				sSysWow64Folder += @"\SysWOW64";
				string sExplorerPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
				sExplorerPath = sExplorerPath.Substring(0, sExplorerPath.LastIndexOf('\\'));
				sExplorerPath += @"\explorer.exe";
				// Only the SysWOW64 copy gets the /separate switch and a shell folder argument;
				// the fallback starts explorer with no arguments.
				if (Directory.Exists(sSysWow64Folder))
				{
					ProcessStartInfo startInfo = new ProcessStartInfo();
					startInfo.FileName = sSysWow64Folder + @"\explorer.exe";
					startInfo.Arguments = "/separate, ::{20D04FE0-3AEA-1069-A2D8-08002B30309D}";
					startInfo.CreateNoWindow = true;
					startInfo.WorkingDirectory = "";
					startInfo.RedirectStandardOutput = false;
					Process.Start(startInfo);
				}
				else if (File.Exists(sExplorerPath))
				{
					ProcessStartInfo startInfo = new ProcessStartInfo();
					startInfo.FileName = sExplorerPath;
					startInfo.CreateNoWindow = true;
					startInfo.RedirectStandardOutput = false;
					Process.Start(startInfo);
				}
			}
			catch (Exception ex)
			{
				// The inner try keeps a failure in building or showing the report from escaping
				// Main.
				try
				{
					string sMsg = "";
					/* Collecting information that might be important */
					sMsg += "Exception UNHANDLED" + DateTime.Now + "\r\n";
					// Writes the version as Major.Minor with the minor part padded to two digits,
					// e.g. 1.5 becomes "1.05".
					sMsg += System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." + string.Format("{0:00}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor) + "\r\n";
					sMsg += ex.Message + "\r\n";
					sMsg += ex.StackTrace + "\r\n";
					if (ex.InnerException != null)
						sMsg += "\r\nINNER\r\n" + ex.InnerException.ToString() + "\r\n\r\n";
					sMsg += "Running on .NET Version: " + System.Environment.Version.ToString() + "\r\n";
					/* Create the form with the data prefilled */
					was.net.feedback.FeedbackForm frm = new was.net.feedback.FeedbackForm();
					frm.ProductName = "BrameRex RestartExplorer";
					frm.Report = sMsg;
					/* Set the form into Center parent position */
					frm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
					frm.ShowDialog();
				}
				catch (Exception)
				{
					// Nothing...

				}
			}
		}
    }
}
