// Stand-in for the Adjust attribution SDK: trackEvent logs the event's token and revenue; nothing
// is sent.
using UnityEngine;

namespace com.adjust.sdk
{
	public class AdjustEvent
	{
		internal readonly string eventToken;
		internal double? revenue;
		internal string currency;

		public AdjustEvent(string eventToken) { this.eventToken = eventToken; }

		public void setRevenue(double amount, string currency)
		{
			revenue = amount;
			this.currency = currency;
		}
	}

	public class AdjustConfig { }

	public static class Adjust
	{
		public static void trackEvent(AdjustEvent adjustEvent)
		{
			Debug.Log("[Adjust] event " + adjustEvent.eventToken
				+ (adjustEvent.revenue.HasValue ? " revenue " + adjustEvent.revenue + " " + adjustEvent.currency : string.Empty));
		}
	}
}
