// Stand-in for a file stream of the device: Mono's IPC cannot hand a Stream back by reference,
// so the helper sends the file's bytes, which become a stream on the caller's side.
using System;
using System.IO;

namespace was.windowsservicebramerexhelper
{
	[Serializable]
	public class DeviceFileContent
	{
		private readonly byte[] bytes;

		public DeviceFileContent(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public static implicit operator Stream(DeviceFileContent content)
		{
			return content == null ? null : new MemoryStream(content.bytes);
		}
	}
}
