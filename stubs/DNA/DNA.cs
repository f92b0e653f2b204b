// Stand-in for softworkz.DNA, the commercial licence library, and the licence server behind it.
// No licence server can be reached, so every validation, query, activation and reactivation is
// refused with 2. MD5File hashes a file for real.
using System;
using System.IO;
using System.Security.Cryptography;

namespace softworkz
{
	public class DNA
	{
		private const int NoLicenceServer = 2;

		private static string cdmPathName;
		private static int language;

		/// <summary>The file's MD5 as 32 upper-case hex digits, "" when the file is missing.</summary>
		public static string MD5File(string path)
		{
			if (!File.Exists(path))
				return "";
			using (MD5 md5 = MD5.Create())
				return BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(path))).Replace("-", "");
		}

		public static void DNA_SetCDMPathName(string pathName)
		{
			cdmPathName = pathName;
		}

		public static void DNA_SetLanguage(int languageId)
		{
			language = languageId;
		}

		public static int DNA_Validate(string productKey)
		{
			return NoLicenceServer;
		}

		public static int DNA_Query(string productKey, string activationCode)
		{
			return NoLicenceServer;
		}

		public static int DNA_Activate(string productKey, string activationCode, string password, string email)
		{
			return NoLicenceServer;
		}

		public static int DNA_Reactivate(string productKey, string activationCode, string oldPassword, string newPassword)
		{
			return NoLicenceServer;
		}

		public static int DNA_ProtectionOK(string productKey, int noDebuggerCheck, int noRemotePatchDetection)
		{
			return NoLicenceServer;
		}
	}
}
