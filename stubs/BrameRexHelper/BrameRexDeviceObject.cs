// Stand-in for the helper service's device object and the iPhone/iPod behind it. The device's
// file system is the folder named by the environment variable BRAMEREX_DEVICE_ROOT; when it is
// unset or missing, no device is connected. Device paths use "/", and "/" is the root.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ITMDWrapper;

namespace was.windowsservicebramerexhelper
{
	public class BrameRexDeviceObject : MarshalByRefObject
	{
		private volatile bool isCopyInProgress;
		private volatile bool stopCopy;
		private int currentCopyFileNumber;
		private int maximumCopyFileNumber;
		private string currentCopyFilePath = "";

		/// <summary>
		/// A folder of the user's temporary folder, used in the caller's process. It ends with a
		/// separator, so a name joined to it with a backslash stays inside it under Mono too.
		/// </summary>
		public static string GetTemporaryWorkingPath
		{
			get
			{
				string path = Path.Combine(Path.GetTempPath(), "BrameRex") + Path.DirectorySeparatorChar;
				Directory.CreateDirectory(path);
				return path;
			}
		}

		// The single served object lives as long as the helper.
		public override object InitializeLifetimeService()
		{
			return null;
		}

		private static string DeviceRoot
		{
			get { return Environment.GetEnvironmentVariable("BRAMEREX_DEVICE_ROOT"); }
		}

		// "//" counts as "/", and a trailing "*" (the folder marker) is ignored.
		private static string LocalPath(string devicePath)
		{
			return Path.Combine(DeviceRoot, devicePath.TrimEnd('*').Replace("//", "/").TrimStart('/'));
		}

		public bool IsDeviceConnected()
		{
			return !string.IsNullOrEmpty(DeviceRoot) && Directory.Exists(DeviceRoot);
		}

		public bool IsDirectory(string path)
		{
			return IsDeviceConnected() && Directory.Exists(LocalPath(path));
		}

		/// <summary>
		/// Type 0 lists every entry, the self and parent entries included, with folders marked by a
		/// trailing "*"; type 1 files only, type 2 sub-folders only; null when the folder can't be read.
		/// </summary>
		public ArrayList GetDirectoryListing(string path, int type)
		{
			try
			{
				string folder = LocalPath(path);
				ArrayList names = new ArrayList();
				if (type == 0)
					names.AddRange(new string[] { ".*", "..*" });
				if (type != 1)
				{
					foreach (string directory in Directory.GetDirectories(folder))
						names.Add(Path.GetFileName(directory) + (type == 0 ? "*" : ""));
				}
				if (type != 2)
				{
					foreach (string file in Directory.GetFiles(folder))
						names.Add(Path.GetFileName(file));
				}
				return names;
			}
			catch (Exception)
			{
				return null;
			}
		}

		public bool CreateDirectory(string path)
		{
			try
			{
				return Directory.CreateDirectory(LocalPath(path)).Exists;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>Deletes a file or an empty folder.</summary>
		public bool DeleteFile(string path)
		{
			try
			{
				string local = LocalPath(path);
				if (File.Exists(local))
					File.Delete(local);
				else
					Directory.Delete(local);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool ChangeName(string oldPath, string newPath)
		{
			try
			{
				string local = LocalPath(oldPath);
				if (Directory.Exists(local))
					Directory.Move(local, LocalPath(newPath));
				else
					File.Move(local, LocalPath(newPath));
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public ulong GetFileSize(string path)
		{
			try
			{
				return (ulong)new FileInfo(LocalPath(path)).Length;
			}
			catch (Exception)
			{
				return 0;
			}
		}

		public DeviceFileContent GetFileStream(string path)
		{
			try
			{
				return new DeviceFileContent(File.ReadAllBytes(LocalPath(path)));
			}
			catch (Exception)
			{
				return null;
			}
		}

		public DeviceFileContent GetFileMemoryStream(string path)
		{
			return GetFileStream(path);
		}

		// Put sends the files bound for the device and Get fetches those bound for this PC.
		public void Put(List<FileCopyInfo> files, string path, bool asynchronous)
		{
			Copy(files.FindAll(file => file.Direction == 0), asynchronous);
		}

		public void Get(List<FileCopyInfo> files, string path, bool asynchronous)
		{
			Copy(files.FindAll(file => file.Direction == 1), asynchronous);
		}

		public bool IsCopyInProgress
		{
			get { return isCopyInProgress; }
		}

		public int CurrentCopyFileNumber
		{
			get { return currentCopyFileNumber; }
		}

		public int MaximumCopyFileNumber
		{
			get { return maximumCopyFileNumber; }
		}

		public string CurrentCopyFilePath
		{
			get { return currentCopyFilePath; }
		}

		/// <summary>Ends the running copy after its current file.</summary>
		public void StopCopy()
		{
			stopCopy = true;
		}

		// An asynchronous copy runs on its own thread and the call returns at once.
		private void Copy(List<FileCopyInfo> files, bool asynchronous)
		{
			stopCopy = false;
			currentCopyFileNumber = 0;
			maximumCopyFileNumber = files.Count;
			isCopyInProgress = true;
			if (asynchronous)
				new Thread(() => CopyFiles(files)).Start();
			else
				CopyFiles(files);
		}

		private void CopyFiles(List<FileCopyInfo> files)
		{
			try
			{
				foreach (FileCopyInfo file in files)
				{
					if (stopCopy)
						break;
					currentCopyFileNumber++;
					currentCopyFilePath = file.Source;
					try
					{
						CopyFile(file);
					}
					catch (Exception)
					{
					}
				}
			}
			finally
			{
				isCopyInProgress = false;
			}
		}

		/// <summary>
		/// A device destination is a folder. A local destination is a folder when it exists or
		/// ends with a separator, else the file's own path. Local paths may be joined with
		/// backslashes, so the name is taken after the last "\" or "/".
		/// </summary>
		private static void CopyFile(FileCopyInfo file)
		{
			string name = file.Source.Substring(file.Source.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
			if (file.Direction == 0)
			{
				File.Copy(file.Source, Path.Combine(LocalPath(file.Destination), name), true);
				return;
			}
			string target = file.Destination;
			if (Directory.Exists(target) || target.EndsWith("\\") || target.EndsWith("/"))
				target = Path.Combine(target, name);
			File.Copy(LocalPath(file.Source), target, true);
		}
	}
}
