using System.IO;
using Microsoft.Win32;
using Xunit;

namespace BrameRex.Tests
{
    public class RegisterExtensionTests
    {
        /// <summary>
        /// Must match the [Guid] in SampleSource, or ClsidKey names another class.
        /// </summary>
        private const string Guid = "{5D6E2C61-3F1A-4C52-9B0D-6A2B7E4F9C11}";
        private const string ClsidKey = @"Software\Classes\CLSID\" + Guid + @"\InprocServer32";
        private const string MarkerKey = @"Software\BrameRexTests";

        /// <summary>
        /// Its register and unregister functions write and delete MarkerKey, so the tests can see
        /// that both ran.
        /// </summary>
        private const string SampleSource = @"
using System; using System.Runtime.InteropServices; using Microsoft.Win32;
[Guid(""5D6E2C61-3F1A-4C52-9B0D-6A2B7E4F9C11"")]
public class Sample {
    [ComRegisterFunction] static void Register(Type t) { Registry.CurrentUser.CreateSubKey(@""Software\BrameRexTests"").SetValue(""Registered"", t.FullName); }
    [ComUnregisterFunction] static void Unregister(Type t) { Registry.CurrentUser.DeleteSubKey(@""Software\BrameRexTests"", false); }
}";

        private static string RegisterExtension(string arguments)
        {
            return Shell.Run("RegisterExtension.exe", arguments);
        }

        private static object ReadValue(string key, string name)
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key))
                return k == null ? null : k.GetValue(name);
        }

        [Fact]
        public void RegistersAndUnregistersAnAssemblyForCom()
        {
            string dll = Path.Combine(Shell.NewTempFolder(), "Sample.dll");
            Shell.Compile(SampleSource, dll);

            Assert.Contains("Assembly registered for COM Interop", RegisterExtension(dll));
            Assert.Equal("Sample", ReadValue(ClsidKey, "Class"));
            // CodeBase holds the file URI of the registered dll.
            Assert.Equal(new System.Uri(dll).AbsoluteUri, ReadValue(ClsidKey, "CodeBase"));
            Assert.Equal("Sample", ReadValue(MarkerKey, "Registered"));

            Assert.Contains("Assembly unregistered from COM Interop", RegisterExtension("-u " + dll));
            Assert.Null(ReadValue(ClsidKey, "Class"));
            Assert.Null(ReadValue(MarkerKey, "Registered"));
        }

        [Fact]
        public void ReportsMissingFilesAndSkipsVendorRuntimeFiles()
        {
            Assert.Contains("ERROR : No files specified in commandline", RegisterExtension("-u"));
            Assert.Contains("ERROR : File not found", RegisterExtension("/nowhere/Missing.dll"));

            // The vendor runtime file is skipped before any existence check, so a path that does
            // not exist gives no error and no registration.
            string vendor = RegisterExtension("/nowhere/LogicNP.EZNamespaceExtensions.dll");
            Assert.Contains("Processing file", vendor);
            Assert.DoesNotContain("ERROR", vendor);
            Assert.DoesNotContain("COM Interop", vendor);
        }

        [Fact]
        public void RegistersAnObjDebugBuildFromBinDebugUnlessNoFixup()
        {
            string project = Shell.NewTempFolder();
            string objDll = Path.Combine(project, "obj", "Debug", "Sample.dll");
            string binDll = Path.Combine(project, "bin", "Debug", "Sample.dll");
            Directory.CreateDirectory(Path.GetDirectoryName(objDll));
            Directory.CreateDirectory(Path.GetDirectoryName(binDll));
            Shell.Compile(SampleSource, objDll);
            // The bin copy is byte for byte the obj build, so either CodeBase loads the same
            // class.
            File.Copy(objDll, binDll);

            RegisterExtension(objDll);
            // A build under obj/Debug is registered with CodeBase pointing at the matching
            // bin/Debug file.
            Assert.Equal(new System.Uri(binDll).AbsoluteUri, ReadValue(ClsidKey, "CodeBase"));
            RegisterExtension("-nofixup " + objDll);
            Assert.Equal(new System.Uri(objDll).AbsoluteUri, ReadValue(ClsidKey, "CodeBase"));
            // Removes the CLSID key so later tests start from nothing.
            RegisterExtension("-u " + objDll);
        }
    }
}
