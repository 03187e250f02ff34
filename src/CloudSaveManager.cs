/*
 * Manages Google Play sign-in and a single saved-game snapshot: saving a string and loading the
 * first available save. Save and Load act only while connected; otherwise they just log. Load
 * attaches a one-shot handler and asks for the list of saves, then loads the first one by title.
 * The loaded data arrives in ActionGameSaveLoaded, which stays attached while the component is
 * enabled. Results reach the rest of the game through static Action events, and save conflicts
 * resolve to whichever snapshot was modified later.
 */
using UnityEngine;
using System.Collections;
using SA.Common.Pattern;
using System;
using BecomeSDK;

public class CloudSaveManager : Singleton<CloudSaveManager> {

	private const string DATA_NAME = "TelriVoSaveFile";
	private const string DATE_TIME = "DateTime";
	private const string CURRENT_TICKS = "CurrentTicks";
	private const string DATA = "Data";

	const bool LOG =true;

	public Texture2D TextureIcon;
    
	/// <summary>
	/// Each event starts with an empty delegate, so it can be raised with no subscribers and
	/// without a null check.
	/// </summary>
	public static event Action<bool> ActionLogin         = delegate {};
    /// <summary>
    /// The arguments are the snapshot data, its description and its last-modified timestamp.
    /// </summary>
    public static event Action<string, string, long> ActionGameLoadSuccess = delegate {};
	public static event Action ActionGameLoadFail = delegate {};
	public static event Action ActionGameLoadEmpty = delegate {};

    bool _isInit = false;

    /// <summary>
    /// Returns true only in STATE_CONNECTED; every other connection state counts as logged out.
    /// </summary>
    public bool IsLogin() 
    {
        Debug.Log("IsLogin");
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) 
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// Connects only when not already connected. The outcome arrives later through
	/// OnConnectionResult as ActionLogin.
	/// </summary>
	public void Login() 
    {
        Debug.Log("Login");
        if(GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED) 
        {
            GooglePlayConnection.Instance.Connect();
        } else {
            Debug.Log("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());
        }
    }

    public void Logout() 
    {
        Debug.Log("Logout");
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            GooglePlayConnection.Instance.Disconnect();
        } else {
            Debug.Log("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());
        }
    }

    /// <summary>
    /// The write happens a frame later in SaveGameData. Callers get no notice when the save is
    /// skipped because the player is not connected.
    /// </summary>
    public void Save(string saveData)
    {
        Debug.Log("Save DataLength : " + saveData.Length);
        if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) 
        {
            StartCoroutine(SaveGameData(saveData));
        } else {
            Debug.Log("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());
        }
    }

    public void Load() 
    {
		Debug.Log("Loading saved games..");
        if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) 
        {
	        GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded += ActionAvailableGameSavesLoaded;
			GooglePlaySavedGamesManager.Instance.LoadAvailableSavedGames();

        } else {
            Debug.Log("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());
        }
    }



	/*--------------------------------------
	 * UNITY METHODS         
	 *--------------------------------------*/

	void OnEnable() {
		// Handlers attached here are removed in OnDisable, so a disabled manager receives no save,
		// load or connection callbacks.
		GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;

		GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionConflict += ActionConflict;
	}
	void OnDisable() {
		GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;

		GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionConflict -= ActionConflict;
	}

	private void OnPlayerDisconnected() {
		Debug.Log("OnPlayerDisconnected");
	}

	private void OnPlayerConnected() {
		Debug.Log("OnPlayerConnected");
	}

	private void OnConnectionResult(GooglePlayConnectionResult result) {
		ActionLogin(result.IsSuccess);

		Debug.Log("ConnectionResul:  " + result.code.ToString());
	}

	/// <summary>
	/// One-shot: it removes itself, so SaveGameData attaches it again for every save.
	/// </summary>
	private void ActionGameSaveResult(GP_SpanshotLoadResult result) {
        GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;

        Debug.Log("ActionGameSaveResult: " + result.Message);
	}
    
    private void ActionGameSaveLoaded(GP_SpanshotLoadResult result) {
        if(result.IsSucceeded) {
            // The description field carries the date string written by
            // SaveGameData.
            ActionGameLoadSuccess(result.Snapshot.stringData, result.Snapshot.meta.Description, result.Snapshot.meta.LastModifiedTimestamp);
        } else {
            ActionGameLoadFail();
        }

        Debug.Log("ActionGameSaveLoaded: " + result.Message);
    }
	

	/// <summary>
	/// Detaches before checking the result, so each Load call handles one list result. The first
	/// entry in AvailableGameSaves is the one loaded; an empty list raises ActionGameLoadEmpty
	/// instead.
	/// </summary>
	private void ActionAvailableGameSavesLoaded(GooglePlayResult res) {
		

		GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded -= ActionAvailableGameSavesLoaded;

		if(res.IsSucceeded) {


			if(GooglePlaySavedGamesManager.Instance.AvailableGameSaves.Count > 0) {
				GP_SnapshotMeta meta = GooglePlaySavedGamesManager.Instance.AvailableGameSaves[0];
				GooglePlaySavedGamesManager.Instance.LoadSpanshotByName(meta.Title);
			} else {
				ActionGameLoadEmpty();
			}
		} else {
			ActionGameLoadFail();
		}
	}

	private void ActionConflict(GP_SnapshotConflict result) {

        Debug.Log("Conflict Detected: ");



		GP_Snapshot server   = result.Snapshot;
		GP_Snapshot local    = result.ConflictingSnapshot;
		
		
		// Keeps the snapshot with the larger LastModifiedTimestamp. When the timestamps are equal,
		// result.Snapshot is kept.
		GP_Snapshot mostRecentSnapshot = server;
		if(server.meta.LastModifiedTimestamp < local.meta.LastModifiedTimestamp) {
			mostRecentSnapshot = local;
		}
		
		result.Resolve(mostRecentSnapshot);
	}

	/*--------------------------------------
	 * 				PRIVATE
	 *--------------------------------------*/



	private IEnumerator SaveGameData(string saveData) {
		yield return new WaitForEndOfFrame();
        
		// Local time is used both for the description string and for the ticks passed along with
		// the snapshot.
		string dateTime = System.DateTime.Now.ToString("MM/dd/yyyy H:mm:ss");
        long currentTime = System.DateTime.Now.Ticks;


        GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
        // The date string becomes the snapshot description, which ActionGameSaveLoaded reports
        // back as the second argument of ActionGameLoadSuccess.
        GooglePlaySavedGamesManager.Instance.CreateNewSnapshot(DATA_NAME, dateTime, TextureIcon, saveData, currentTime);
    }


}
