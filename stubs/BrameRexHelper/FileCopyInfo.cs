// Stand-in for the MobileDevice wrapper's copy order: one file, where it goes, and the direction
// (0 from this PC to the device, 1 from the device to this PC).
using System;

namespace ITMDWrapper
{
	[Serializable]
	public class FileCopyInfo
	{
		public readonly string Source;
		public readonly string Destination;
		public readonly int Direction;

		public FileCopyInfo(string source, string destination, int direction)
		{
			Source = source;
			Destination = destination;
			Direction = direction;
		}
	}
}
