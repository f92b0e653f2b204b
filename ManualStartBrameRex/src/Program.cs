/*
 * Runs two helper programs one after the other. It first runs RegisterExtension.exe with the
 * extension library as its argument, then RestartExplorer.exe, and finally tells the user the tool
 * is running. Any exception on that path is written into a text report with the time, version,
 * message, stack and runtime version, and shown in a feedback dialog.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace ManualStartBrameRex
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                System.Reflection.Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
                // Folder of this assembly, used as the working directory for both helpers.
                string PathStart = System.IO.Path.GetDirectoryName(assem.Location);
                string RegisterExtension = "RegisterExtension.exe";
                string RestartExplorer = "RestartExplorer.exe";

                ProcessStartInfo pi = new ProcessStartInfo();
                pi.FileName = RegisterExtension;
                pi.Arguments = "was.bramerex.dll";
                pi.CreateNoWindow = true;
                pi.WorkingDirectory = PathStart;
                pi.RedirectStandardOutput = false;
                Process p = Process.Start(pi);
                // Waiting here means Explorer is restarted only after registration has finished.
                p.WaitForExit();

                pi.FileName = RestartExplorer;
                // The same start info is reused, so the library argument must be cleared or it
                // would be passed to the restart helper too.
                pi.Arguments = "";
                p = Process.Start(pi);
                p.WaitForExit();

                System.Windows.Forms.MessageBox.Show("BrameRex is now running on your PC.\rOpen your Windows Explorer to start browsing \ryour iPhone or iPod Touch."
                , "BrameRex Running" , System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
 
            }
            catch (Exception e)
            {
                // Any failure while building or showing the report is swallowed, so the program
                // ends quietly instead of crashing.
                try
                {
                    string ErrorString = "";
                    ErrorString = ErrorString + "Exception UNHANDLED" + DateTime.Now + "\r\n";
                    // The minor number is padded to two digits, so version 1.5 becomes "1.05".
                    string VersionString = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." + String.Format("{0:00}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor) + "\r\n";
                    ErrorString = ErrorString + VersionString;
                    ErrorString = ErrorString + e.Message + "\r\n";
                    ErrorString = ErrorString + e.StackTrace + "\r\n";
                    if (e.InnerException != null) 
                    {
                        ErrorString = ErrorString + "\r\nINNER\r\n" + e.InnerException.ToString() + "\r\n\r\n";
                    }
                    ErrorString = ErrorString + "Running on .NET Version: " + System.Environment.Version.ToString() + "\r\n";

                    was.net.feedback.FeedbackForm ff=new was.net.feedback.FeedbackForm();
                    ff.ProductName="BrameRex ManualStartBrameRex";
                    ff.Report = ErrorString;
                    ff.StartPosition = FormStartPosition.CenterParent;
                    ff.ShowDialog();
                }
                catch (System.Exception)
                { 
                }
            }

        }

    }
}
