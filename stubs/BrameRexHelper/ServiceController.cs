// Stand-in for Windows' Service Control Manager, as System.ServiceProcess.ServiceController,
// which Mono leaves unimplemented. In the global namespace it is found before the framework's
// class. The one service it controls, BrameRexHelper, is the process was.bramerexhelper.
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Threading;

public class ServiceController
{
	private const string HelperProcessName = "was.bramerexhelper";

	public ServiceController(string name)
	{
	}

	public ServiceController(string name, string machineName)
	{
	}

	public ServiceControllerStatus Status
	{
		get
		{
			return Process.GetProcessesByName(HelperProcessName).Length > 0 ?
				ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
		}
	}

	/// <summary>
	/// Starts the helper from this file's folder with the caller's environment, through the Mono
	/// runtime copied there under the helper's name, and returns once it says that it listens.
	/// </summary>
	public void Start()
	{
		string folder = Path.GetDirectoryName(typeof(ServiceController).Assembly.Location);
		ProcessStartInfo start = new ProcessStartInfo(Path.Combine(folder, HelperProcessName), "\"" + Path.Combine(folder, HelperProcessName + ".exe") + "\"");
		start.UseShellExecute = false;
		start.RedirectStandardOutput = true;
		start.RedirectStandardError = true;
		start.WorkingDirectory = folder;
		Process.Start(start).StandardOutput.ReadLine();
	}

	public void Stop()
	{
		foreach (Process helper in Process.GetProcessesByName(HelperProcessName))
			helper.Kill();
	}

	public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
	{
		DateTime end = DateTime.Now + timeout;
		while (Status != desiredStatus)
		{
			if (DateTime.Now > end)
				throw new System.ServiceProcess.TimeoutException("The service did not reach " + desiredStatus + ".");
			Thread.Sleep(100);
		}
	}
}
