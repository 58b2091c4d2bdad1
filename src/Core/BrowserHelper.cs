using System.Windows;
using System.Diagnostics;
using Dravaro.VideoMaster.Helpers;

namespace Dravaro.VideoMaster.Core
{
	/// <summary>
	/// Открытие страниц в браузере
	/// </summary>
	public static class BrowserHelper
	{
		#region Opens the new pages

		/// <summary>
		/// Открыть новый URL
		/// </summary>
		public static void OpenUrl(string url)
		{
			// This always starts Internet Explorer by name, whatever the default browser is.
			Process.Start("iexplore.exe", url);
		}

		/// <summary>
		/// Перейти на страницу сайта
		/// </summary>
		public static void GoToPage(string id)
		{
			string url = string.Format("http://www.dravaro.com/go/{0}", id);

			// Id "1001" goes to the home page with the version string in the query instead of the
			// go path.
			if (id == "1001")
			{
				url = string.Format("http://www.dravaro.com/?v={0}", VersionHelper.GetVersionString());
			}

			BrowserHelper.OpenUrl(url);
		}

		#endregion

	}
}
