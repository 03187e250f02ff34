/*
 * Keeps the player's save state in PlayerPrefs and in a backup file under
 * Application.persistentDataPath, with every key and file name suffixed by userID. Save and Load
 * send data to PlayerPrefs, to the file, or to both, depending on the savePlayerPrefs and
 * saveBackupFile flags. When no object graph is passed, the static properties of PDataBase and
 * PData are read by reflection into name/value tables. Those tables are serialized with
 * BinaryFormatter, Base64-encoded, and optionally TripleDES-encrypted. Loading runs the same path
 * backwards and writes the values into the static setters, so the number and order of properties
 * must match between save and load.
 */
using UnityEngine;
using System.Collections;

using System.IO;
using System;
using System.Text;

using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;


using System.Security;
using System.Security.Cryptography;

namespace FenbeNia
{
	public class StorageManager : PrinoToSingletonGameObject<StorageManager> {
		/// <summary>
		/// Selects which table Save writes to PlayerPrefs; All writes PDataBase first, then PData.
		/// </summary>
		public enum SaveData { All, PDataBase, PData }

		/// <summary>
		/// GetSecret hashes this passphrase into the key for every encrypted PlayerPrefs entry, so
		/// changing it makes existing encrypted saves unreadable.
		/// </summary>
		const string inputString = "YOUR_SECRET_PASSPHRASE";
		/// <summary>
		/// Both prefixes get userID appended, so userID 3 reads and writes "SaveData_PlayerBase3"
		/// and "SaveData_Player3".
		/// </summary>
		public const string keyNameBase = "SaveData_PlayerBase";
		public const string keyName = "SaveData_Player";

		/// <summary>
		/// Separate IDs keep separate saves; Awake forces this to 0 outside debug builds.
		/// </summary>
		public int userID;
		/// <summary>
		/// Must match the setting used when the data was saved, because encrypted entries live
		/// under a hashed key and plain entries under the key itself.
		/// </summary>
		public bool encrpytion;
		/// <summary>
		/// Debug-only request: Awake wipes the saves once and then clears the flag.
		/// </summary>
		public bool deleteFile;
		/// <summary>
		/// Honoured only in debug builds, where false turns Save and Load into no-ops.
		/// </summary>
		public bool saving = true;
		public bool savePlayerPrefs = true;
		public bool saveBackupFile = true;

		string saveDataPlayerBaseKeyName {get{return keyNameBase+userID;}}
		string saveDataPlayerKeyName {get{return keyName+userID;}}
		/// <summary>
		/// Starts with a slash because it is appended directly to the data path, giving
		/// ".../SaveData_Player0.dat" for userID 0.
		/// </summary>
		string saveDataPlayerFileName {get{return "/"+keyName+userID+".dat";}}

		#region Unity

		// Use this for initialization
		protected override void Awake() {
			// When IsDebugBuild(true) is false, the ID and deleteFile settings are ignored.
			if (!Prisalin.IsDebugBuild(true)) {
				userID = 0;
				return;
			}
			if (deleteFile) {
				PlayerPrefs.DeleteKey(saveDataPlayerKeyName);
				PlayerPrefs.DeleteKey(saveDataPlayerBaseKeyName);
				// Also removes the itemData entry that SetSerializePData stores under that
				// object's ToString key.
				PlayerPrefs.DeleteKey(PData.itemData.ToString());
				PlayerPrefs.Save();
				// File.Delete does not throw for an absent file, so deleting before any save is
				// harmless.
				File.Delete(getDataPath()+saveDataPlayerFileName);
				File.Delete(getDataPath()+saveDataPlayerBaseKeyName);
				deleteFile = false;
				Debug.LogWarning("[ PrinoTo F/W Log ] File deleted.");
			}
		}

		void Start() {
		}

		#endregion

		#region Save&Load
		/// <summary>
		/// A null graph snapshots the static properties; a non-null graph is serialized as-is into
		/// every selected key and into the backup file. The null-graph PlayerPrefs write runs as a
		/// coroutine that finishes frames later, while SaveFile runs immediately.
		/// </summary>
		public void Save( SaveData sd = SaveData.All, System.Object graph = null ) {
			if (Prisalin.IsDebugBuild(true) && !saving) return;

			if( savePlayerPrefs ) {
				switch( sd ) {
					case SaveData.All:
						SavePlayerPrefs<PDataBase>(graph, saveDataPlayerBaseKeyName);
						SavePlayerPrefs<PData>(graph, saveDataPlayerKeyName);
						break;
					case SaveData.PDataBase:
						SavePlayerPrefs<PDataBase>(graph, saveDataPlayerBaseKeyName);
						break;
					case SaveData.PData:
						SavePlayerPrefs<PData>(graph, saveDataPlayerKeyName);
						break;
				}
				// itemData is written unencrypted under its own key on every PlayerPrefs save,
				// whatever sd selects.
				SetSerializePData(PData.itemData);
			}

			if( saveBackupFile ) SaveFile(graph);
		}

		/// <summary>
		/// The PlayerPrefs results are not returned; the result reflects only the file load when
		/// saveBackupFile is set, and is true otherwise. With isSingleton, the data is only checked
		/// to deserialize, through DeserializePlayerData.
		/// </summary>
		public bool Load(bool isSingleton = false){
			if (Prisalin.IsDebugBuild(true) && !saving) return false;

			if( savePlayerPrefs ) {
				LoadPlayerPrefs<PDataBase>(isSingleton, saveDataPlayerBaseKeyName);
				LoadPlayerPrefs<PData>(isSingleton, saveDataPlayerKeyName);
			}

			if( saveBackupFile ) return LoadFile(isSingleton);
			return true;
		}

		#region PlayerPrefs
		void SavePlayerPrefs<T>(System.Object graph, string key) {
			try {
				if (graph != null) {
					MemoryStream serializationStream = SerializePlayerData(graph);
					if (serializationStream == null) { Debug.LogError("stream is null."); return; }
					if (encrpytion) {
						// The Base64 text is encrypted and Base64-encoded again, and stored under
						// an MD5-derived key rather than the key itself.
						SetString(key, Convert.ToBase64String(serializationStream.GetBuffer()), GetSecret());
					}
					else {
						PlayerPrefs.SetString(key, Convert.ToBase64String(serializationStream.GetBuffer()));
						PlayerPrefs.Save();
					}
					serializationStream.Dispose();
				}
				else {
					// This returns before anything is stored; the coroutine reads one property per
					// frame and writes the entry only after the last one.
					StartCoroutine( GetPlayerProperty<T>(key) );
				}
			}
			catch (Exception e) {Debug.LogError("데이터 저장 실패 : " + e);}
		}

		/// <summary>
		/// Any failure is caught and reported as false: a missing entry, bad Base64, a wrong cipher
		/// key or a mismatched table.
		/// </summary>
		bool LoadPlayerPrefs<T>(bool isSingleton, string key) {
			try {
				string Data;
				if (encrpytion) Data = GetString(key, GetSecret());
				else Data = PlayerPrefs.GetString(key);
				MemoryStream deserializationStream = new MemoryStream(Convert.FromBase64String(Data));
				bool result;
				if ( isSingleton ) { result = DeserializePlayerData(deserializationStream); }
				else { result = SetPlayerProperty<T>(deserializationStream); }
				deserializationStream.Dispose();
				return result;
			}
			catch (Exception e) {
				Debug.LogError(e);
				// This zero-length decryptor error gets only the plain log line; every other
				// failure is logged a second time with the failure prefix.
				if (e.Message != "Bad PKCS7 padding. Invalid length 0.") {
					Debug.LogError("데이터 불러오기 실패 : " + e);
				}
				return false;
			}
		}
		#endregion

		#region File
		public bool SaveFile(System.Object graph) {
			string path = getDataPath()+saveDataPlayerFileName;
			try {
				// The data is made before the file is opened, so a failed save leaves the last file whole.
				// With no graph the file holds the PDataBase and PData property tables, as LoadFile reads them.
				MemoryStream serializationStream = graph != null ? SerializePlayerData(graph) : new MemoryStream();
				// Each table is an object[count,2] holding the property name in column 0 and its
				// value in column 1. PDataBase is written first, which is the order LoadFile reads
				// them back.
				if (graph == null) foreach (Type t in new Type[] { typeof(PDataBase), typeof(PData) }) {
					PropertyInfo[] properties = t.GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
					object[,] table = new object[properties.Length, 2];
					for (int i = 0; i < properties.Length; i++) { table[i,0] = properties[i].Name; table[i,1] = properties[i].GetValue(null, null); }
					new BinaryFormatter().Serialize(serializationStream, table);
				}
				if (serializationStream == null) { Debug.LogError("stream is null."); return false; }
				Stream file;
				file = File.Open(path, FileMode.Create);
				serializationStream.WriteTo(file);
				file.Close();
				return true;
			} catch (Exception e) {Debug.LogError("데이터파일 저장 실패 : " + e); return false;}
		}

		/// <summary>
		/// Reads the two tables in the order SaveFile wrote them; the PDataBase result is dropped,
		/// so the return value reflects PData only.
		/// </summary>
		public bool LoadFile(bool isSingleton) {
			string path = getDataPath()+saveDataPlayerFileName;

				// A missing file is logged and returns false before any stream is opened.
				if (!File.Exists(path)) {
					Debug.LogError("[ PrinoTo F/W Log ] LoadFile() : PlayerFile not found.");
					return false;
				}
			try {
				Stream deserializationStream = File.Open(path, FileMode.Open);

				bool result;
				if ( isSingleton ) { result = DeserializePlayerData(deserializationStream); }
				else { SetPlayerProperty<PDataBase>(deserializationStream); result = SetPlayerProperty<PData>(deserializationStream); }

				deserializationStream.Close();
				return result;
			}
			catch (Exception e) {Debug.LogError("데이터파일 불러오기 실패 : " + e); return false;}
		}
		#endregion

		#region SerializeData
		/// <summary>
		/// Returns the stream positioned at its end, or null on failure. Callers use GetBuffer or
		/// WriteTo, which do not depend on the position.
		/// </summary>
		public static MemoryStream SerializePlayerData(System.Object graph) {
			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream stream = new MemoryStream();

			try   {
				formatter.Serialize(stream, graph);
			}
			catch (Exception e) {
				Debug.LogError("데이터 저장 실패 : " + e);
				return null;
			}

			Debug.LogWarning("[ PrinoTo F/W Log ] saved " + graph);
			return stream;
		}

		/// <summary>
		/// Reads one object from the stream's current position and reports only whether that
		/// succeeded.
		/// </summary>
		static bool DeserializePlayerData(Stream serializationStream) {
			BinaryFormatter formatter = new BinaryFormatter();

			try {
				formatter.Deserialize(serializationStream);
			}
			catch (Exception e) {
				Debug.LogError("데이터 불러오기 실패 : " + e);
				return false;
			}
			Debug.LogWarning("[ PrinoTo F/W Log ] loaded.");
			return true;
		}

		/// <summary>
		/// The PlayerPrefs key is graph.ToString(), for example an enum value's name. The value is
		/// stored without encryption, and this method does not call PlayerPrefs.Save.
		/// </summary>
		public static void SetSerializePData(System.Object graph) {
			MemoryStream serializationStream = SerializePlayerData(graph);
			PlayerPrefs.SetString(graph.ToString(), Convert.ToBase64String(serializationStream.GetBuffer()));
		}

		/// <summary>
		/// The argument only supplies the key and is replaced by the deserialized object; returns
		/// null on any failure.
		/// </summary>
		public static System.Object GetSerializePData(System.Object graph) {
			string data = PlayerPrefs.GetString(graph.ToString());
			BinaryFormatter formatter = new BinaryFormatter();

			try   {
				graph = formatter.Deserialize(new MemoryStream(Convert.FromBase64String(data)));
				Debug.LogWarning("[ PrinoTo F/W Log ] loaded " + graph);
				return graph;
			}
			catch (Exception e) {
				Debug.LogError("데이터 불러오기 실패 : " + e);
				return null;
			}
		}
		#endregion

		#region PlayerProperty
		/// <summary>
		/// Yields once per property, so a type with 40 static properties takes 40 frames, and
		/// values read on different frames may reflect different moments. The log reports the
		/// elapsed Time.time.
		/// </summary>
		IEnumerator GetPlayerProperty<T>(string key) {
			float time = Time.time;
			BinaryFormatter formatter = new BinaryFormatter();
			PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
			object[,] graph = new object[properties.Length, 2];
			for(int i = 0; i < properties.Length; i++){
				graph[i,0] = properties[i].Name;
				graph[i,1] = properties[i].GetValue(null, null);
				yield return null;
			}
			Debug.LogWarning("[ PrinoTo F/W Log ] GetPlayerProperty<"+typeof(T).ToString()+">() save time : " + (Time.time-time) + "sec.");
			MemoryStream serializationStream = new MemoryStream();
			try   {
				formatter.Serialize(serializationStream, graph);
			}
			catch (Exception e) {Debug.LogError("데이터 저장 실패 : " + e); yield break;}
			if (serializationStream == null) { Debug.LogError("stream is null."); yield break; }
			if (encrpytion) SetString(key, Convert.ToBase64String(serializationStream.GetBuffer()), GetSecret());
			else {PlayerPrefs.SetString(key, Convert.ToBase64String(serializationStream.GetBuffer())); PlayerPrefs.Save();}
			serializationStream.Dispose();
			Debug.LogWarning("[ PrinoTo F/W Log ] saved "+typeof(T).ToString());
		}

		/// <summary>
		/// Rows are matched by position, so row i must carry the name of property i; this relies on
		/// GetProperties giving the same order at save and load. A row count that differs rejects
		/// the whole table before any value is set, e.g. 12 saved rows against 13 properties
		/// returns false. Rows with a different name, or whose property lacks a public setter, are
		/// skipped silently.
		/// </summary>
		static bool SetPlayerProperty<T>(Stream serializationStream) {
			BinaryFormatter formatter = new BinaryFormatter();
			PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);

			try   {
				object[,] graph = formatter.Deserialize(serializationStream) as object[,];
				if (graph.GetLength(0) != properties.Length) {
					Debug.LogError("데이터 불러오기 실패 : length error.");
					return false;
				}
				int i = 0;
				foreach(PropertyInfo property in properties){
					if(property.Name == graph[i,0] as string && property.GetSetMethod () != null) {
						property.SetValue(null, graph[i,1], null);
					}
					i++;
				}
			} catch (Exception e) {
				Debug.LogError("데이터 불러오기 실패 : " + e);
				return false;
			}
			Debug.LogWarning("[ PrinoTo F/W Log ] loaded "+typeof(T).ToString());
			return true;
		}
		#endregion
		#endregion

		#region Encryption
		/// <summary>
		/// The MD5 digest is 16 bytes, which TripleDES takes as a two-key key.
		/// </summary>
		static byte[] GetSecret() {
			MD5 md5 = new MD5CryptoServiceProvider();
			return md5.ComputeHash(Encoding.UTF8.GetBytes(inputString));
		}

		/// <summary>
		/// The stored key is the MD5 digest of the key name decoded as UTF-8 text. The value's
		/// UTF-8 bytes are encrypted in ECB mode with the default padding and then Base64-encoded.
		/// PlayerPrefs.Save flushes the entry straight away.
		/// </summary>
		static void SetString(string _key, string _value, byte[] _secret) {
			var md5 = MD5.Create();

			// 키 암호화
			byte[] hashKeyByte = md5.ComputeHash(Encoding.UTF8.GetBytes(_key));
			string hashKey = Encoding.UTF8.GetString(hashKeyByte);

			// value 암호화
			byte[] enMessageByte = Encoding.UTF8.GetBytes(_value);

			var cipher = new TripleDESCryptoServiceProvider();
			cipher.Key = _secret;
			cipher.Mode = CipherMode.ECB;
			var enc = cipher.CreateEncryptor();

			byte[] encrytedValue = enc.TransformFinalBlock(enMessageByte, 0, enMessageByte.Length);
			string encrytedValueString = Convert.ToBase64String(encrytedValue);

			PlayerPrefs.SetString(hashKey, encrytedValueString);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Mirrors SetString: hashing the key name the same way finds the same entry. A missing
		/// entry gives empty ciphertext, whose decryption error is caught by LoadPlayerPrefs.
		/// </summary>
		static string GetString(string _key, byte[] _secret) {
			var md5 = MD5.Create();

			byte[] hashKeyByte = md5.ComputeHash(Encoding.UTF8.GetBytes(_key));
			string hashKey = Encoding.UTF8.GetString(hashKeyByte);

			string encrytedValueString = PlayerPrefs.GetString(hashKey);

			byte[] encrytedValue = Convert.FromBase64String(encrytedValueString);

			var cipher = new TripleDESCryptoServiceProvider();
			cipher.Key = _secret;
			cipher.Mode = CipherMode.ECB;


			var dec = cipher.CreateDecryptor();

			byte[] decrytedValue = dec.TransformFinalBlock(encrytedValue, 0, encrytedValue.Length);

			string originalString = Encoding.UTF8.GetString(decrytedValue);

			Debug.Log("GetString hashKey: " + hashKey + " GetData: " + encrytedValueString +" Decrypted Data: " + originalString );

			return originalString;
		}
		#endregion

		static string getDataPath() {
			return Application.persistentDataPath;
		}
	}
}
