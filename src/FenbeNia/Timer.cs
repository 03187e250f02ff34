/*
 * Holds a countdown as an absolute expiry time plus the seconds it was set for. From DateTime.Now
 * on each read it derives the remaining time, a mm:ss string, an expiry check and a progress
 * fraction. Every constructor with arguments goes through SetTime, so setTimeSec and
 * expirationDateTime are set together.
 */
using System;

namespace FenbeNia
{
	[Serializable]
	public class Timer
	{
		public Timer() { }

		public Timer(int id, int sec)
		{
			this.id = id;
			SetTime(sec);
		}

		public Timer(int id, DateTime dateTime)
		{
			this.id = id;
			SetTime(dateTime);
		}

		public Timer(string name, int sec)
		{
			this.name = name;
			SetTime(sec);
		}

		public Timer(string name, DateTime dateTime)
		{
			this.name = name;
			SetTime(dateTime);
		}

		public Timer(int id, string name, int sec)
		{
			this.id = id;
			this.name = name;
			SetTime(sec);
		}

		public Timer(int id, string name, DateTime dateTime)
		{
			this.id = id;
			this.name = name;
			SetTime(dateTime);
		}

		public virtual int id { get; set; }
		public virtual string name { get; set; }
		public virtual int setTimeSec { get; private set; }
		public virtual DateTime expirationDateTime { get; set; }

		public virtual string RemainingTimeMS
		{
			get
			{
				// Negative minutes and seconds are clamped to 0, so an expired timer shows 00:00.
				// Hours are dropped, so 1h05m left shows 05:00.
				return string.Format("{0:00}:{1:00}",
									RemainingTimeHMS.Minutes < 0 ? 0 : RemainingTimeHMS.Minutes,
									RemainingTimeHMS.Seconds < 0 ? 0 : RemainingTimeHMS.Seconds);
			}
		}

		public virtual TimeSpan RemainingTimeHMS
		{
			get
			{
				// Keeps the hours, minutes and seconds parts and drops days and fractions of a
				// second, so 1 day 2 hours left reads as 2 hours.
				TimeSpan remain = expirationDateTime - DateTime.Now;
				return new TimeSpan(remain.Hours, remain.Minutes, remain.Seconds);
			}
		}

		public virtual TimeSpan RemainingTimeDHMS
		{
			get
			{
				TimeSpan remain = expirationDateTime - DateTime.Now;
				return new TimeSpan(remain.Days, remain.Hours, remain.Minutes, remain.Seconds);
			}
		}

		public void SetTime(int sec)
		{
			setTimeSec = sec;
			expirationDateTime = DateTime.Now.AddSeconds(setTimeSec);
		}

		public void SetTime(DateTime dateTime)
		{
			// Seconds are measured from now to dateTime, so a past dateTime gives a negative
			// value.
			setTimeSec = (int)(dateTime - DateTime.Now).TotalSeconds;
			expirationDateTime = dateTime;
		}

		public bool IsTimeOver()
		{
			if (RemainingTimeDHMS.TotalSeconds < 0)
			{
				return true;
			}

			return false;
		}

		public double ProgressValue(bool reverse = false)
		{
			// Returns the fraction of the set time that is left, or with reverse the fraction
			// used. Example: set to 100 s with 25 s left gives 0.25, or 0.75 reversed.
			if (reverse)
				return (setTimeSec - RemainingTimeDHMS.TotalSeconds) / setTimeSec;

			return RemainingTimeDHMS.TotalSeconds / setTimeSec;
		}
	}
}
