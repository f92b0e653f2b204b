using System;
using System.IO;
using System.Threading.Tasks;
using LogicNP.EZNamespaceExtensions;
using Microsoft.Win32;
using was.bramerex;
using was.windowsservicebramerexhelper;
using Xunit;

namespace BrameRex.Tests
{
    public class RegistrationTests
    {
        [Fact]
        public void RegisterExtensionRecordsTheExtensionAndItsTargetForExplorerAndUnregisterRemovesIt()
        {
            // The "B" format puts the GUID in braces, as the CLSID and NameSpace keys are named.
            string clsid = typeof(OSXBrowserRoot).GUID.ToString("B");
            string nameSpaceKey = @"Software\Microsoft\Windows\CurrentVersion\Explorer\MyComputer\NameSpace\" + clsid;
            string classKey = @"Software\Classes\CLSID\" + clsid + @"\InprocServer32";

            Assert.Contains("Assembly registered for COM Interop", Shell.Run("RegisterExtension.exe", "was.bramerex.dll"));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(nameSpaceKey))
                Assert.Equal("BrameRex", key.GetValue(""));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(classKey))
                Assert.Equal("was.bramerex.OSXBrowserRoot", key.GetValue("Class"));
            NSETargetInfo target = new OSXBrowserRoot().GetNSETargetInfoEx()[0];
            Assert.Equal("BrameRex", target.Name);
            Assert.Equal("Browse iPod Touch/iPhone Contents.", target.InfoTip);

            Shell.Run("RegisterExtension.exe", "-u was.bramerex.dll");
            Assert.Null(Registry.CurrentUser.OpenSubKey(nameSpaceKey));
            Assert.Null(Registry.CurrentUser.OpenSubKey(classKey));
        }
    }

    public class ExtensionTests : DeviceTest
    {
        [Fact]
        public void BrowsesFoldersAndFilesWithTheirColumns()
        {
            // A trailing slash makes a folder, as "Live" then lists inside Music.
            MakeDevice("Music/Live/", "Music/song.mp3", "notes.txt");
            ShellColumn[] columns = Root.GetShellColumns();

            Assert.Null(Root.GetCustomView());
            Assert.Equal(new[] { "Music", "notes.txt" }, Names(Root));
            NSEItem notes = Child(Root, "notes.txt");
            Assert.Equal("TXT File", notes.GetColumnValue(columns[1]));
            // The file holds its own path, "notes.txt", 9 bytes, which shows as "0 KB".
            Assert.Equal("0 KB", notes.GetColumnValue(columns[2]));
            Assert.Equal("/notes.txt", notes.GetInfoTip());

            NSEFolder music = (NSEFolder)Child(Root, "Music");
            Assert.Equal("File Folder", music.GetColumnValue(columns[1]));
            Assert.Equal(new[] { "Live", "song.mp3" }, Names(music));
            Assert.Equal("/Music/song.mp3", Child(music, "song.mp3").GetInfoTip());
        }

        [Fact]
        public void WithoutTheTrialTheLicenceGateListsNothingAndRefusesToDelete()
        {
            MakeDevice("notes.txt");
            NSEItem notes = Child(Root, "notes.txt");
            // With the trial flag off, listing gives nothing and a delete returns false and leaves
            // the file on the device.
            ProtectCheck.IsTrialRunning = false;

            Assert.Empty(Children(Root));
            Assert.False(Root.OnDelete(new ExecuteMenuitemsEventArgs(null, new[] { notes })));
            Assert.True(File.Exists(OnDevice("notes.txt")));
        }

        [Fact]
        public void WithoutADeviceTheNoDeviceViewIsShown()
        {
            // With no device root set, the view falls back to the no-device view.
            Environment.SetEnvironmentVariable("BRAMEREX_DEVICE_ROOT", null);
            Assert.IsType<NoDeviceDetectedView>(Root.GetCustomView());
        }

        [Fact]
        public void AHelperThatCannotStartDoesNotHangTheView()
        {
            // An option mono rejects keeps the helper from starting; the finally clears it so
            // later helpers start.
            Environment.SetEnvironmentVariable("MONO_ENV_OPTIONS", "--no-such-option");
            try
            {
                // Task.Run turns a hang into a false result after 30 s instead of a stuck test
                // run.
                Assert.True(Task.Run(() => Root.GetCustomView()).Wait(30000));
            }
            finally
            {
                Environment.SetEnvironmentVariable("MONO_ENV_OPTIONS", null);
            }
        }
    }
}
