/*
 * Background worker that remembers the typed argument of its last start in Args.
 */
using System.ComponentModel;

namespace Dravaro.VideoMaster
{
	public class BackgroundWorkerEx<ArgsType> : BackgroundWorker
		where ArgsType : class
	{
		private ArgsType args = null;

		public ArgsType Args
		{
			get
			{
				return args;
			}
		}

		public void RunWorkerAsync(ArgsType args)
		{
			// Stored before starting so DoWork can read it.
			this.args = args;
			base.RunWorkerAsync(args);
		}
		
	}
}
