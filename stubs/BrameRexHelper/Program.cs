// Stand-in for the start of the BrameRexHelper Windows service: serves the device object over
// .NET Remoting IPC at ipc://localhost:9095/BrameRexServerMethods until the process is ended.
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;

namespace was.windowsservicebramerexhelper
{
	class Program
	{
		static void Main(string[] args)
		{
			ChannelServices.RegisterChannel(new IpcServerChannel("localhost:9095"), false);
			RemotingConfiguration.RegisterWellKnownServiceType(typeof(BrameRexDeviceObject),
				"BrameRexServerMethods", WellKnownObjectMode.Singleton);
			Console.WriteLine("BrameRexHelper listening on ipc://localhost:9095/BrameRexServerMethods");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
