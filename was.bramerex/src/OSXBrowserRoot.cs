using System ;
using System.Windows.Forms;
using System.Runtime.InteropServices ;
using System.Reflection;
using LogicNP.EZNamespaceExtensions ;

namespace was.bramerex
{
	// Every NSE must have a unique GUID
	[GuidAttribute("8C0FAB3E-B059-42e1-905F-2C0E9B83DE1F")]

	public class OSXBrowserRoot : FolderItem
	{

		public OSXBrowserRoot()
		{
		}


		#region Registration

		// This function is called when your DLL is registered with regasm.
		// It extends the NSE framework with your extension type.
		[ComRegisterFunction()]
		static private void Register(Type type)
		{
			// Registration errors are shown in the feedback dialog instead of propagating, so
			// regasm does not get an exception from this call.
			try
			{
				NSEFolder.RegisterExtension(typeof(OSXBrowserRoot));
			}
			catch (Exception e)
			{
				FeedbackReport.SendFeedback(e);
			}
		}

		// This function is called when your DLL is unregistered with regasm.
		// It removes your extension type from the NSE framework.
		[ComUnregisterFunction()]

		static private void Unregister(Type type)
		{
			try
			{
				NSEFolder.UnregisterExtension(typeof(OSXBrowserRoot));
			}
			catch (Exception e)
			{
				FeedbackReport.SendFeedback(e);
			}
		}
		#endregion


		/// <summary>
		/// Reading IsCommunicationSet may start IPC setup as a side effect. The flag is not used to
		/// choose the return value, so the folder is registered even when the helper service is
		/// unreachable.
		/// </summary>
		public override NSETargetInfo[] GetNSETargetInfoEx() {
			bool isHelperCommunicationSuccessfull = HelperCommunications.IsCommunicationSet ;

			try {
				NSETargetInfo ti = new NSETargetInfo("BrameRex", 
				NSETarget.FileSystemFolderPath, 
				NSEItemAttributes.HasSubFolder | NSEItemAttributes.Folder | NSEItemAttributes.Browsable
				);

				// The icon comes from this assembly's own file, with index 0 as its first icon
				// resource.
				ti.IconFile = System.Reflection.Assembly.GetExecutingAssembly().Location;
				ti.IconIndex = 0;
				ti.InfoTip = "Browse iPod Touch/iPhone Contents.";

				NSETargetInfo[] targets = { ti };
				return targets;
			}
			catch (Exception e)
			{
				FeedbackReport.SendFeedback(e);
			}
			
			// Reached only after a failure has been reported, so the framework receives null
			// instead of a target list.
			return null ;
		}
	
	}
}
