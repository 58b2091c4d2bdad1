namespace Dravaro.VideoMaster
{
	public class DownloadTask
	{
	}
}
