/*
 * Stops a program by ending a helper process, running an unregister tool on a DLL, then running an
 * Explorer-restart tool, all found in the running assembly's folder. A message box reports
 * success, or failure if any exception escapes.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.IO;

namespace ManualStopBrameRex
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                Assembly mAssembly = Assembly.GetExecutingAssembly();
                // Both helper executables are looked up in this folder, which is also their
                // working directory.
                string installPath = Path.GetDirectoryName(mAssembly.Location);
                string executable = @"RegisterExtension.exe";
                string restartExplorer = @"RestartExplorer.exe";

                // Kill the helper if it's running
                Process[] processes = Process.GetProcessesByName("was.bramerexhelper");
                if ((processes != null) && (processes.Length > 0))
                {
                    try
                    {
                        // Only the first matching process is ended, and a failed kill is ignored
                        // so the unregister step still runs.
                        processes[0].Kill();
                        processes[0].Dispose();
                    }
                    catch (Exception) { }
                }

                // Stop the dll
                ProcessStartInfo processStart = new ProcessStartInfo();
                processStart.FileName = installPath + @"\" + executable;
                processStart.Arguments = @"-u was.bramerex.dll";
                processStart.CreateNoWindow = true;
                processStart.WorkingDirectory = installPath;
                Process p;
                // Each tool runs only if the file exists. A missing one is skipped silently and
                // the success message still appears.
                if (File.Exists(processStart.FileName))
                {
                    p = Process.Start(processStart);
                    // Waiting here makes the unregister finish before Explorer is restarted.
                    p.WaitForExit();
                }
                
                processStart.FileName = installPath + @"\" + restartExplorer;
                // The start info is reused, so the unregister arguments must be cleared.
                processStart.Arguments = "";
                if (File.Exists(processStart.FileName))
                {
                    p = Process.Start(processStart);
                    p.WaitForExit();
                }

                MessageBox.Show("BrameRex is no longer running on your PC.", "BrameRex Stopped", MessageBoxButtons.OK, 
                    MessageBoxIcon.Information);
            }
            catch (Exception) 
            {
                // Any exception outside the inner kill block ends up here, so this message shows
                // in place of the success message.
                MessageBox.Show("An error occured trying to stop BrameRex.", "BrameRex Error", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
    }
}
