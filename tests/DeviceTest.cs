using System;
using System.Collections.Generic;
using System.IO;
using LogicNP.EZNamespaceExtensions;
using was.bramerex;
using was.windowsservicebramerexhelper;

namespace BrameRex.Tests
{
    /// <summary>
    /// A test on a device folder of its own, behind the licence check through the trial. The
    /// extension starts the helper itself; it is ended after each test.
    /// </summary>
    public abstract class DeviceTest : IDisposable
    {
        protected readonly string DeviceRoot = Shell.NewTempFolder();
        protected readonly OSXBrowserRoot Root;

        protected DeviceTest()
        {
            Environment.SetEnvironmentVariable("BRAMEREX_DEVICE_ROOT", DeviceRoot);
            ProtectCheck.IsTrialRunning = true;
            // Copies that earlier tests fetched must not stand in for this test's own.
            Directory.Delete(BrameRexDeviceObject.GetTemporaryWorkingPath, true);
            Root = new OSXBrowserRoot();
        }

        public virtual void Dispose()
        {
            HelperCommunications.CloseBrameRexHelper();
            ProtectCheck.IsTrialRunning = false;
            Directory.Delete(DeviceRoot, true);
        }

        /// <summary>Makes folders (ending with "/") and files of the given sizes on the device.</summary>
        protected void MakeDevice(params string[] paths)
        {
            foreach (string path in paths)
            {
                string local = OnDevice(path);
                Directory.CreateDirectory(Path.GetDirectoryName(local));
                if (!path.EndsWith("/"))
                    File.WriteAllText(local, path);
            }
        }

        protected string OnDevice(string path)
        {
            return Path.Combine(DeviceRoot, path);
        }

        protected static List<NSEItem> Children(NSEFolder folder)
        {
            List<NSEItem> children = new List<NSEItem>();
            foreach (NSEItem child in folder.GetChildren(new GetChildrenEventArgs(NSEFolderChildrenType.Folder | NSEFolderChildrenType.NonFolder)))
                children.Add(child);
            ShellColumn name = folder.GetShellColumns()[0];
            children.Sort((a, b) => a.CompareTo(b, name));
            return children;
        }

        protected static NSEItem Child(NSEFolder folder, string name)
        {
            return Children(folder).Find(child => child.GetDisplayName() == name);
        }

        protected static List<string> Names(NSEFolder folder)
        {
            return Children(folder).ConvertAll(child => child.GetDisplayName());
        }
    }
}
