/*
 * Download tasks in a collection that notifies bound views of changes.
 */
using System.Collections.ObjectModel;

namespace Dravaro.VideoMaster
{
	public class DownloadTaskList : ObservableCollection<DownloadTask>
	{

		public DownloadTaskList()
		{
		}
		
	}
}
