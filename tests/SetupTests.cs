using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using was.bramerex;
using Xunit;

namespace BrameRex.Tests
{
    /// <summary>
    /// The setup programs, run as the installer and the user run them, in a copy of bin/ without
    /// RestartExplorer.exe, which needs Windows.
    /// </summary>
    public class SetupTests : IDisposable
    {
        /// <summary>
        /// installutil of the Mono 4.5 profile.
        /// </summary>
        private const string InstallUtil = "/usr/lib/mono/4.5/installutil.exe";
        private static readonly string NameSpaceKey = @"Software\Microsoft\Windows\CurrentVersion\Explorer\MyComputer\NameSpace\"
            + typeof(OSXBrowserRoot).GUID.ToString("B");
        private readonly string install = Shell.NewTempFolder();

        public SetupTests()
        {
            foreach (string file in Directory.GetFiles(Shell.BinDir))
            {
                if (Path.GetFileName(file) != "RestartExplorer.exe")
                    File.Copy(file, Path.Combine(install, Path.GetFileName(file)));
            }
            // Clears any earlier registration so that Registered starts false; false means no
            // throw when the key is missing.
            Registry.CurrentUser.DeleteSubKeyTree(NameSpaceKey, false);
        }

        public void Dispose()
        {
            // Ends a helper a test may have left running.
            HelperCommunications.CloseBrameRexHelper();
            Registry.CurrentUser.DeleteSubKeyTree(NameSpaceKey, false);
            Directory.Delete(install, true);
        }

        private static bool Registered
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(NameSpaceKey))
                    return key != null;
            }
        }

        private Process Start(string fileName, string arguments)
        {
            return Shell.Start(fileName, arguments, install);
        }

        private Process StartHelper()
        {
            // Reading blocks until the helper writes its first line, so it is running before the
            // test goes on.
            Process helper = Start(Path.Combine(install, "was.bramerexhelper"), "was.bramerexhelper.exe");
            helper.StandardOutput.ReadLine();
            return helper;
        }

        /// <summary>Runs a program that ends in a modal window, until its effect shows.</summary>
        private void RunUntil(string program, Func<bool> effect)
        {
            // The program ends in a modal window and never exits by itself, so it is killed once
            // the effect shows.
            using (Process process = Start("mono", program))
            {
                try
                {
                    Shell.WaitUntil(effect);
                }
                finally
                {
                    process.Kill();
                }
            }
        }

        [Fact]
        public void TheInstallerRegistersTheExtensionOnInstallAlone()
        {
            // Uninstalling first makes the later true an effect of the install alone.
            Start("mono", InstallUtil + " /u RegisterNamespace.dll").WaitForExit();
            Assert.False(Registered);
            Start("mono", InstallUtil + " RegisterNamespace.dll").WaitForExit();
            Assert.True(Registered);
        }

        [Fact]
        public void TheUninstallerEndsTheHelperAndUnregistersTheExtensionOnUninstallAlone()
        {
            Start("mono", "RegisterExtension.exe was.bramerex.dll").WaitForExit();
            Process helper = StartHelper();
            // The install action of the unregistering assembly must leave both the registration
            // and the helper alone.
            Start("mono", InstallUtil + " UnregisterNamespace.dll").WaitForExit();
            Assert.True(Registered);
            Assert.False(helper.HasExited);

            Start("mono", InstallUtil + " /u UnregisterNamespace.dll").WaitForExit();
            // The helper gets 5 s to exit after the uninstall action.
            Assert.True(helper.WaitForExit(5000));
            Assert.False(Registered);
        }

        [Fact]
        public void ManualStartRegistersTheExtension()
        {
            RunUntil("ManualStartBrameRex.exe", () => Registered);
        }

        [Fact]
        public void ManualStopEndsTheHelperAndUnregistersTheExtension()
        {
            Start("mono", "RegisterExtension.exe was.bramerex.dll").WaitForExit();
            Process helper = StartHelper();

            RunUntil("ManualStopBrameRex.exe", () => helper.HasExited && !Registered);
        }

        [Fact]
        public void RestartExplorerEndsExplorerAloneThenShowsItsErrorReportOffWindows()
        {
            // Copies of sleep named explorer and explorerhelper; only the one named exactly
            // explorer may be ended.
            File.Copy("/bin/sleep", Path.Combine(install, "explorer"));
            File.Copy("/bin/sleep", Path.Combine(install, "explorerhelper"));
            Process explorer = Start(Path.Combine(install, "explorer"), "60");
            Process other = Start(Path.Combine(install, "explorerhelper"), "60");

            // Run from Shell.BinDir, as the install copy lacks RestartExplorer.exe.
            using (Process restart = Start("mono", Path.Combine(Shell.BinDir, "RestartExplorer.exe")))
            {
                try
                {
                    Assert.True(explorer.WaitForExit(20000));
                    // Staying up past 4 s after explorer ends is taken as its error report window
                    // being shown.
                    Assert.False(restart.WaitForExit(4000));
                    Assert.False(other.HasExited);
                }
                finally
                {
                    other.Kill();
                    restart.Kill();
                }
            }
        }
    }
}
