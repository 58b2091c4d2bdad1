namespace Dravaro.VideoMaster.Helpers
{
	public static class VersionHelper
	{
		/// <summary>
		/// The program assembly's version, e.g. "1.0.0.0".
		/// </summary>
		public static string GetVersionString()
		{
			return typeof(VersionHelper).Assembly.GetName().Version.ToString();
		}
	}
}
