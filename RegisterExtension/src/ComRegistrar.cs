/*
 * Registers or unregisters .NET assemblies for COM interop from the command line. ProcessArguments
 * sets the mode flags and the file list, and InitKnownFiles and InitCodeBases then build the
 * static lists that the later steps read. Main hooks assembly resolution, so dependencies are
 * looked up in each file's folder and in two install directories read from the registry. Each
 * listed file is then checked, may be moved from an obj path to its bin path, and is passed to
 * RegistrationServices.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using Microsoft.Win32;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace RegisterExtension
{
	class ComRegistrar
	{
		
		/// <summary>
		/// Full paths of the assemblies to process, filled by ProcessArguments in command-line
		/// order.
		/// </summary>
		private static StringCollection files = 
			new StringCollection();
		/// <summary>
		/// Directories that MyResolveEventHandler searches, in order, with no duplicate entries.
		/// </summary>
		private static StringCollection codeBases = 
			new StringCollection();
		/// <summary>
		/// Lower-case file names that Main skips without registering them; IsKnownFile lowercases
		/// its input to match them.
		/// </summary>
		private static StringCollection knownFiles = 
			new StringCollection();
		
		private static bool install;
		private static bool useCodeBase;
		private static bool noFixup;

		private static void RegasmAssembly(string assembly) 
		{
			try 
			{
				RegistrationServices regasm = 
					new RegistrationServices();
				Assembly assemblyFile = 
					Assembly.LoadFrom(assembly);
				// No argument in ProcessArguments clears useCodeBase, so registration always
				// passes SetCodeBase.
				AssemblyRegistrationFlags flags = 
					(useCodeBase == true) ? 
					AssemblyRegistrationFlags.SetCodeBase:
					AssemblyRegistrationFlags.None;

				bool regResult = regasm.RegisterAssembly(
					assemblyFile, 
					flags);

				if (regResult == true)
				{
					Console.WriteLine("Assembly registered for COM Interop");
				}
				else
				{
					Console.WriteLine("COM Interop registeration of assembly failed!");
				}
			}
			catch (Exception ex)
			{
				// Load or registration exceptions are reported and swallowed, so Main goes on to
				// the next file.
				Console.WriteLine("COM Interop registeration of assembly failed!" + ex.ToString());
			}
		}

		private static void UnRegasmAssembly(string assembly)
		{
			try 
			{
				RegistrationServices regasm = 
					new RegistrationServices();
				Assembly assemblyFile = 
					Assembly.LoadFrom(assembly);

				bool regResult = regasm.UnregisterAssembly(assemblyFile);

				if (regResult == true)
				{
					Console.WriteLine("Assembly unregistered from COM Interop");
				}
				else
				{
					Console.WriteLine("COM Interop unregisteration of assembly failed!");
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("COM Interop unregisteration of assembly failed!" + ex.ToString());
			}
		}

		private static Assembly MyResolveEventHandler(object sender, ResolveEventArgs e)
		{
			Assembly assembly = null;
			string name = e.Name;

			string [] parts = name.Split(new char [] { ',' } );
			string filename = parts[0] + ".dll";

			foreach (string path in codeBases)
			{
				string filepath = Path.Combine(path, filename);
				try 
				{
					if (File.Exists(filepath))
					{
						assembly = Assembly.LoadFrom(filepath);
					}
				}
				catch {}
				if (assembly != null) return assembly;
			}

			// Returning null lets the runtime raise its normal load failure.
			return null;
		}

		private static string GetEZNSEInstallDir()
		{
			string installDir = null;

			// Both lookups read only HKEY_CURRENT_USER and return null when the key or its
			// InstallDir value is missing.
			using (RegistryKey key = Registry.CurrentUser.
				OpenSubKey(@"SOFTWARE\LogicNPSoftware\EZNamespaceExtensions.Net"))
			{
				if (key != null)
				{
					installDir = key.GetValue("InstallDir") as string;
				}
			}

			return installDir;
		}

		private static string GetEZSEInstallDir()
		{
			string installDir = null;

			using (RegistryKey key = Registry.CurrentUser.
				OpenSubKey(@"SOFTWARE\LogicNPSoftware\EZShellExtensions.Net"))
			{
				if (key != null)
				{
					installDir = key.GetValue("InstallDir") as string;
				}
			}
			return installDir;
		}

		/// <summary>
		/// Needs files to be filled already, so Main must call it after ProcessArguments. The
		/// Contains checks compare strings exactly, so the same folder written in different case is
		/// added twice.
		/// </summary>
		private static void InitCodeBases()
		{
			foreach (string file in files)
			{
				string codeBase = Path.GetDirectoryName(file);
				if (codeBases.Contains(codeBase) == false)
				{
					codeBases.Add(codeBase);
				}
			}

			string installDir = GetEZNSEInstallDir();
			if (installDir != null)
			{
				if (codeBases.Contains(installDir) == false)
				{
					codeBases.Add(installDir);

				}
			}
			installDir = GetEZSEInstallDir();
			if (installDir != null)
			{
				if (codeBases.Contains(installDir) == false)
				{
					codeBases.Add(installDir);

				}
			}
		}
	
		private static void ProcessArguments(string [] args)
		{
			// Defaults
			useCodeBase = true;
			install = true;
			noFixup = false;

			// Options ignore case. When both -i and -u appear, the last one wins.
			foreach (string arg in args)
			{
				if (arg == null || arg == string.Empty)
					continue;
				string opt = arg.ToLower();
				if (opt == "-i")
				{
					install = true;
				}
				else if (opt == "-u")
				{
					install = false;
				}
				else if (opt == "-nofixup")
				{
					noFixup = true;
				}
				else
				{
					// A bare file name such as "Ext.dll" has no directory part, so it is resolved
					// against the executable's own folder rather than the current directory.
					string dir = Path.GetDirectoryName(arg);
					if (dir == null || dir == string.Empty)
					{
						dir = System.Windows.Forms.Application.StartupPath;
						string file = Path.Combine(dir, arg);
						files.Add(file);
					}
					else
					{
						files.Add(arg);
					}
				}
			}
		}

		/// <summary>
		/// Rewrites a path such as X\obj\Debug\A.dll to X\bin\Debug\A.dll. If that file does not
		/// exist, it uses X\bin\A.dll without checking that one. Paths whose grandparent folder is
		/// not "obj" are returned unchanged, and any exception also returns the input.
		/// </summary>
		private static string FixupPath(string path)
		{
			string newPath = path;
			try 
			{
				string file = Path.GetFileName(newPath);
				string dir1 = Path.GetDirectoryName(newPath);
				string debugReleasePath = Path.GetFileName(dir1);
				string dir2 = Path.GetDirectoryName(dir1);  // obj directory
				string objPath = Path.GetFileName(dir2);
				if (objPath.ToLower() == ("obj"))
				{
					string basePath = Path.GetDirectoryName(dir2);
					newPath = Path.Combine(basePath, "bin");
					newPath = Path.Combine(newPath, debugReleasePath);
					newPath = Path.Combine(newPath, file);
					if (File.Exists(newPath) == false)
					{
						newPath = Path.Combine(basePath, "bin");
						newPath = Path.Combine(newPath, file);
					}
				}
			}
			catch 
			{
				newPath = path;
			}
			return newPath;
		}

		private static void InitKnownFiles()
		{
			knownFiles.Add("logicnp.eznamespaceextensions.dll");
			knownFiles.Add("logicnp.ezshellextensions.dll");
			knownFiles.Add("logicnp.ezshellextensions20.dll");
			knownFiles.Add("logicnp.propsheetextensionhelper.dll");
		}

		private static bool IsKnownFile(string assembly)
		{
			string file = Path.GetFileName(assembly);
			return (knownFiles.Contains(file.ToLower()));
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			try 
			{
				AppDomain.CurrentDomain.AssemblyResolve += 
					new ResolveEventHandler (MyResolveEventHandler);
				
				ProcessArguments(args);
				InitKnownFiles();
				InitCodeBases();

				Console.WriteLine("Running as : " + 
					((IntPtr.Size == 4) ? "32-bit": "64-bit"));

				if (files.Count == 0)
				{
					Console.WriteLine("ERROR : " + 
						"No files specified in commandline");
					return;
				}

				foreach (string file in files)
				{
					string assembly = file;
					Console.WriteLine("\nProcessing file : " + assembly);
					// Known files are skipped before the existence check, so they print only their
					// "Processing file" line.
					if (IsKnownFile(assembly) == true)
					{
						continue;
					}

					if (File.Exists(assembly) == false)
					{
						Console.WriteLine("ERROR : File not found");
						continue;
					}

					// The existence check above applied to the path as given, while registration
					// uses the fixed-up path.
					if (noFixup == false)
					{
						assembly = FixupPath(assembly);
					}

					if (install == true)
					{
						RegasmAssembly(assembly);
					}
					else
					{
						UnRegasmAssembly(assembly);
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Exception occurred while running!\n" + 
					ex.ToString());
			}
		}
	}
}
