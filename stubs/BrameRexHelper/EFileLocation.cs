// Stand-in for the helper service's file location type: where a path lives, on this PC or on
// the device.
namespace was.windowsservicebramerexhelper
{
	public enum EFileLocation
	{
		eFileLocationLocal,
		locationDevice
	}
}
