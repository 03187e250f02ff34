/*
 * Declares Adjust SDK types: log levels from Verbose 1 to Suppress 7, the IAdjust interface of
 * platform calls for starting, enabling, tracking events, pausing and resuming, and reading ad
 * identifiers, the Sandbox and Production environments, and tags for binary JSON nodes.
 */
using UnityEngine;
using System;



#region Adjust Origin Functions
namespace com.adjust.sdk
{
	public enum AdjustLogLevel
	{
		Verbose = 1,
		Debug = 2,
		Info = 3,
		Warn = 4,
		Error = 5,
		Assert = 6,
		Suppress = 7
	}


	public interface IAdjust
	{
		bool isEnabled();
		void onPause();
		void onResume();
		void sendFirstPackages();
		void setEnabled(bool enabled);
		void setOfflineMode(bool enabled);
		void setDeviceToken(string deviceToken);
		void start(AdjustConfig adjustConfig);
		void trackEvent(AdjustEvent adjustEvent);
		string getIdfa();
		void setReferrer(string referrer);
		void getGoogleAdId(Action<string> onDeviceIdsRead);
	}
}
#endregion


#region Adjust Origin Functions

namespace com.adjust.sdk
{
	public enum AdjustEnvironment
	{
		Sandbox,
		Production
	}
}
#endregion


#region Adjust Origin Functions

namespace com.adjust.sdk
{
	public enum JSONBinaryTag
	{
		Array = 1,
		Class = 2,
		Value = 3,
		IntValue = 4,
		DoubleValue = 5,
		BoolValue = 6,
		FloatValue = 7
	}
}
#endregion
