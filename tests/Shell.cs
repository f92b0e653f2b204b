using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using Xunit;

namespace BrameRex.Tests
{
    /// <summary>Runs the built programs as a user does, from bin/, where the tests are built too.</summary>
    static class Shell
    {
        public static readonly string BinDir = Path.GetDirectoryName(typeof(Shell).Assembly.Location);

        /// <summary>Starts a program in a folder, its output read by the caller.</summary>
        public static Process Start(string fileName, string arguments, string workingDirectory)
        {
            ProcessStartInfo start = new ProcessStartInfo(fileName, arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.WorkingDirectory = workingDirectory;
            return Process.Start(start);
        }

        public static string Run(string exe, string arguments)
        {
            using (Process process = Start("mono", exe + " " + arguments, BinDir))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        /// <summary>Waits up to 20 seconds for a condition, handling this thread's window messages.</summary>
        public static void WaitUntil(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(20))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition());
        }

        public static string NewTempFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "brt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Compiles C# source into an assembly at path.</summary>
        public static void Compile(string source, string path)
        {
            CompilerParameters parameters = new CompilerParameters(new[] { "System.dll" }, path);
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, source);
            if (results.Errors.HasErrors)
                throw new InvalidOperationException(results.Errors[0].ToString());
        }
    }
}
