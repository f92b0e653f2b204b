/*
 * Keeps one process-wide remoting proxy to a device object hosted by the "BrameRexHelper" Windows
 * service, reached over an IPC channel. Every member is static. The connected flag and the proxy
 * are shared by all callers. Reading DeviceObject first checks that the service is running,
 * starting it and waiting if not. It then registers the client channel and the well-known type
 * once and builds the proxy. Failures are swallowed and show only as a false flag or a stale
 * proxy.
 */
using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting;
using System.ServiceProcess;
using System.Threading;
namespace was.bramerex
{
	public class HelperCommunications
	{
		/// <summary>
		/// Holds the current proxy. It is replaced each time the connection is set up again.
		/// </summary>
		public static was.windowsservicebramerexhelper.BrameRexDeviceObject _deviceObject ;

		/// <summary>
		/// Set to true only after a proxy has been built. DeviceObject clears it whenever the
		/// service is found not running.
		/// </summary>
		private static bool			_isCommunicationSet ;

		private static IpcClientChannel _clientChannel ;

		public static bool IsCommunicationSet
		{
			get
			{
				// Reading this property has a side effect: the first read, or a read after a
				// failure, tries to connect.
				if (!_isCommunicationSet)
				{
					InitiateHelperCommunications () ;
				}
				return _isCommunicationSet ;
			}
		}

		public static was.windowsservicebramerexhelper.BrameRexDeviceObject DeviceObject
		{
			get
			{
				// If the service is down, the old proxy is treated as dead. The code clears the
				// flag, starts the service and reconnects.
				if  ( ! IsHelperRunning() ) 
				{
					_isCommunicationSet = false ;
					
					// Start Helper 
					StartHelperProcess() ;

					// Waits up to 5 more seconds in 200 ms steps; a service that never reaches
					// Running leaves the proxy to fail on its first call.
					for ( int tries = 0 ; tries < 25 && ! IsHelperRunning () ; tries++ )
					{
						System.Threading.Thread.Sleep ( 200 ) ;
					}
					
					InitiateHelperCommunications () ;
				}

				// This also covers the case where the service was running but no connection has
				// been made yet.
				if (!_isCommunicationSet)
				{
					InitiateHelperCommunications () ;
				}
				return _deviceObject ;
			}
		}


		/// <summary>
		/// Stops the service and waits up to 5 seconds for it to reach Stopped.
		/// </summary>
		private static void BrameRexDeviceObject_OnDeviceDisconnect (object sender , System.EventArgs e )
		{
			// Whenever the device is removed unexpectedly , BrameRexHElper has to close itself.
			_killHelperProcess () ;
		}

		private static bool InitiateHelperCommunications ()
		{
			/*****************************************
				IPC Communication with the service
			******************************************/
			try 
			{
				// A channel name can be registered only once per AppDomain. The lookup keeps
				// repeated connection attempts from registering it again.
				if (ChannelServices.GetChannel ("BrameRexClientChannel") == null )
				{
					_clientChannel = new IpcClientChannel ("BrameRexClientChannel" , new BinaryClientFormatterSinkProvider ()) ;
					ChannelServices.RegisterChannel ( _clientChannel , false ) ;
				}

				// This portcode should match to the one in AppForm.cs of BrameRexHelper.
				try
				{
		
					// Any exception from registering the client type is ignored, so the proxy
					// below is still created.
					RemotingConfiguration.RegisterWellKnownClientType ( typeof ( was.windowsservicebramerexhelper.BrameRexDeviceObject ) , 
						"ipc://localhost:9095/BrameRexServerMethods" ) ;
				}
				catch ( Exception){}

								
				// Because the type is registered as a well-known client type, new returns a proxy
				// bound to the IPC URL and not a local object.
				_deviceObject = new was.windowsservicebramerexhelper.BrameRexDeviceObject ();
			
				if (_deviceObject == null)
				{
					return false ;
				}
				_isCommunicationSet = true ;
			
			} 
			catch ( Exception  )
			{
				return false ;
			}
			return true ;
		}
		
		public static bool IsHelperRunning ()
		{
			// Any status other than Running, including StartPending, counts as not running.
			ServiceController svcActive = new ServiceController("BrameRexHelper") ;
			if (  svcActive != null )
			{
				if ( svcActive.Status == ServiceControllerStatus.Running)
				{
					return true ;
				}
			}

			return false ;
		}	

		public static void StartHelperProcess ()
		{
			try
			{
				ServiceController svcActive = new ServiceController("BrameRexHelper" , ".") ;
				if (  svcActive != null )
				{
					svcActive.Start();
					TimeSpan ts = TimeSpan.FromMilliseconds(5000);

					// Waits at most 5 seconds. A timeout or a failed start is swallowed by the
					// catch below.
					svcActive.WaitForStatus(ServiceControllerStatus.Running , ts);
				}
			}
			catch  ( Exception )
			{
			}
		}

		private static void _killHelperProcess ()
		{
			try
			{
				ServiceController svcActive = new ServiceController("BrameRexHelper") ;
				if (  svcActive != null )
				{
					svcActive.Stop();
					TimeSpan ts = TimeSpan.FromMilliseconds(5000);

					svcActive.WaitForStatus( ServiceControllerStatus.Stopped , ts);
				}
			}
			catch  ( Exception )
			{
			}

		}

		/// <summary>
		/// Same stop-and-wait sequence as _killHelperProcess, but callable from outside the class.
		/// </summary>
		public static void CloseBrameRexHelper ()
		{
			try
			{
				ServiceController svcActive = new ServiceController("BrameRexHelper") ;
				if (  svcActive != null )
				{
					svcActive.Stop();
					TimeSpan ts = TimeSpan.FromMilliseconds(5000);

					svcActive.WaitForStatus(ServiceControllerStatus.Stopped , ts);
				}
			}
			catch ( Exception )
			{
			}
		}	

		private static void _logEvent ( string logContent )
		{
		}

	}
}
