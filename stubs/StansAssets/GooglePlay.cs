// Stand-in for Google Play sign-in and saved games (Stan's Assets GooglePlayConnection and
// GooglePlaySavedGamesManager): Connect signs in at once; snapshots are kept in SavedGames.json in
// Application.persistentDataPath and answered through the manager's events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using SA.Common.Pattern;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public enum GP_ConnectionResultCode { SUCCESS }

public class GooglePlayConnectionResult
{
	public GP_ConnectionResultCode code;
	public bool IsSuccess { get { return code == GP_ConnectionResultCode.SUCCESS; } }
}

public class GooglePlayResult
{
	public GooglePlayResult(bool isSucceeded, string message)
	{
		IsSucceeded = isSucceeded;
		Message = message;
	}

	public bool IsSucceeded { get; private set; }
	public string Message { get; private set; }
}

public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
	public static event Action ActionPlayerConnected = delegate { };
	public static event Action ActionPlayerDisconnected = delegate { };
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };

	public static GPConnectionState State { get; private set; }

	public void Connect()
	{
		State = GPConnectionState.STATE_CONNECTED;
		ActionPlayerConnected();
		ActionConnectionResultReceived(new GooglePlayConnectionResult { code = GP_ConnectionResultCode.SUCCESS });
	}

	public void Disconnect()
	{
		State = GPConnectionState.STATE_DISCONNECTED;
		ActionPlayerDisconnected();
	}
}

public class GP_SnapshotMeta
{
	public string Title { get; set; }
	public string Description { get; set; }
	public long LastModifiedTimestamp { get; set; }
}

public class GP_Snapshot
{
	public GP_SnapshotMeta meta { get; set; }
	public string stringData { get; set; }
}

public class GP_SpanshotLoadResult : GooglePlayResult
{
	public GP_SpanshotLoadResult(bool isSucceeded, string message, GP_Snapshot snapshot) : base(isSucceeded, message)
	{
		Snapshot = snapshot;
	}

	public GP_Snapshot Snapshot { get; private set; }
}

/// <summary>Raised when two copies of a save differ; one device alone never has two.</summary>
public class GP_SnapshotConflict
{
	public GP_Snapshot Snapshot;
	public GP_Snapshot ConflictingSnapshot;

	/// <summary>
	/// Resolve does nothing in this stub, unlike the plugin, where the chosen snapshot settles the
	/// conflict on Google Play.
	/// </summary>
	public void Resolve(GP_Snapshot snapshot) { }
}

public class GooglePlaySavedGamesManager : Singleton<GooglePlaySavedGamesManager>
{
	public static event Action<GooglePlayResult> ActionAvailableGameSavesLoaded = delegate { };
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded = delegate { };
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveResult = delegate { };
	public static event Action<GP_SnapshotConflict> ActionConflict = delegate { };

	public List<GP_SnapshotMeta> AvailableGameSaves = new List<GP_SnapshotMeta>();

	static string FilePath { get { return Path.Combine(Application.persistentDataPath, "SavedGames.json"); } }

	static List<GP_Snapshot> ReadAll()
	{
		return File.Exists(FilePath) ? JsonSerializer.Deserialize<List<GP_Snapshot>>(File.ReadAllText(FilePath)) : new List<GP_Snapshot>();
	}

	public void LoadAvailableSavedGames()
	{
		AvailableGameSaves = ReadAll().Select(s => s.meta).ToList();
		ActionAvailableGameSavesLoaded(new GooglePlayResult(true, "OK"));
	}

	public void LoadSpanshotByName(string name)
	{
		GP_Snapshot snapshot = ReadAll().FirstOrDefault(s => s.meta.Title == name);
		ActionGameSaveLoaded(new GP_SpanshotLoadResult(snapshot != null, snapshot != null ? "OK" : "not found", snapshot));
	}

	/// <summary>Writes the snapshot, replacing one of the same name.</summary>
	public void CreateNewSnapshot(string name, string description, Texture2D coverImage, string data, long playedTime)
	{
		// coverImage and playedTime are ignored here, while the plugin sends both to Google Play
		// along with the snapshot.
		List<GP_Snapshot> all = ReadAll();
		all.RemoveAll(s => s.meta.Title == name);
		GP_Snapshot snapshot = new GP_Snapshot
		{
			meta = new GP_SnapshotMeta { Title = name, Description = description, LastModifiedTimestamp = DateTimeOffset.Now.ToUnixTimeMilliseconds() },
			stringData = data
		};
		all.Add(snapshot);
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
		ActionGameSaveResult(new GP_SpanshotLoadResult(true, "saved", snapshot));
	}
}
