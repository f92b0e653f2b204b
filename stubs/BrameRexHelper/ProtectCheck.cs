// Stand-in for the helper service's trial check. It stays in force: the trial is not running.
// Only a test's own call sets it, to begin behind the licence check.
namespace was.windowsservicebramerexhelper
{
	public class ProtectCheck
	{
		public static bool IsTrialRunning { get; set; }
	}
}
