/*
 * Turns an exception into a plain-text diagnostic report and shows it in a modal feedback dialog.
 * The report holds a timestamp, the assembly version, the exception's message, stack trace and
 * inner exception, and the runtime version.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using was.net.feedback;
namespace was.bramerex
{

	internal class FeedbackReport
	{
		public static void SendFeedback(Exception e)
		{
			// Any failure while building or showing the report is swallowed, so sending feedback
			// never throws back to the caller.
			try
			{                
				string diagnosticData="";
                                diagnosticData = diagnosticData + "Exception UNHANDLED"+DateTime.Now + "\r\n";
				// The minor version is padded to two digits, so version 2.5 is written as "2.05".
				diagnosticData=diagnosticData + Assembly.GetExecutingAssembly().GetName().Version.Major+"."+String.Format("{0:00}",Assembly.GetExecutingAssembly().GetName().Version.Minor) + "\r\n";

                diagnosticData = diagnosticData + e.Message + "\r\n";
                diagnosticData = diagnosticData + e.StackTrace+ "\r\n";

                // The full text of the inner exception, with its own stack, is added only when one
                // exists.
                if (e.InnerException != null)
                    diagnosticData = diagnosticData + "\r\nINNER\r\n" + e.InnerException.ToString() + "\r\n\r\n";

                diagnosticData = diagnosticData + "Running on .NET Version: " + Environment.Version.ToString() + "\r\n";
  
                // ShowDialog blocks the caller until the user closes the form.
                FeedbackForm fr = new FeedbackForm();
                fr.ProductName="BrameRex Namespace Extention"; 
                fr.Report=diagnosticData;
				fr.StartPosition = FormStartPosition.CenterParent;
                fr.ShowDialog();
            }
            catch
            {
            }


        }
	}
}
