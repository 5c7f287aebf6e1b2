using System;
using System.Threading;

namespace Utility.Logging
{
	/// <summary>
	/// Calls a handler every interval once started.
	/// </summary>
	public class JobTimer
	{
		public delegate void TimerEventHandler(object sender);

		readonly TimeSpan interval;
		readonly TimerEventHandler handler;
		Timer timer;

		public JobTimer(TimeSpan interval, TimerEventHandler handler)
		{
			this.interval = interval;
			this.handler = handler;
		}

		public void Start()
		{
			timer = new Timer(state => handler(this), null, interval, interval);
		}
	}
}
