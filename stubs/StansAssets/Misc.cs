// Stand-ins for the Stan's Assets Twitter plug-in (init, sign-in and posting succeed and raise
// their events), its screenshot saver (saves nothing) and the iOS rating dialog's result.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public enum IOSDialogResult { RATED, REMIND, DECLINED }

public class TWResult
{
	public TWResult(bool isSucceeded) { IsSucceeded = isSucceeded; }

	public bool IsSucceeded { get; private set; }
}

public class AndroidTwitterManager : MonoBehaviour
{
	public event Action<TWResult> OnTwitterInitedAction = delegate { };
	public event Action<TWResult> OnAuthCompleteAction = delegate { };
	public event Action<TWResult> OnPostingCompleteAction = delegate { };

	public void Init() { OnTwitterInitedAction(new TWResult(true)); }

	public void AuthenticateUser() { OnAuthCompleteAction(new TWResult(true)); }

	public void Post(string status)
	{
		Debug.Log("[Twitter] post : " + status);
		OnPostingCompleteAction(new TWResult(true));
	}

	public void Post(string status, Texture2D texture) { Post(status); }
}

public static class ScreenshotManager
{
	public static event Action<string> ScreenshotFinishedSaving = delegate { };

	/// <summary>At the end of the frame, reports the path the shot would have.</summary>
	public static IEnumerator Save(string fileName, string albumName, bool callback)
	{
		yield return new WaitForEndOfFrame();
		ScreenshotFinishedSaving(Path.Combine(albumName, fileName + ".png"));
	}
}
