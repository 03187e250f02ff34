/*
 * Loads the game's data tables from per-language XML text assets into public arrays on a
 * singleton, then restores saved player data. Start calls Init, which deserializes each listed
 * table with Load. A table with no asset gets a sample file of two default rows written by Create
 * and stays null. After the tables, Init either constructs a fresh PData when StorageManager reads
 * no save, or restores item data and the apple timer and credits items regenerated since the last
 * saved time. LoadAsync does the same loading over frames and stores the result in the field whose
 * type matches.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System;

namespace FenbeNia
{
	public class XMLTableManager : PrinoToSingletonGameObject<XMLTableManager>
	{
		public const string tableNamespace = "XMLTable";

		public XMLTable.DialogTable[] dialogTable;
		public XMLTable.ItemTable[] itemTable;
		public XMLTable.HairTable[] hairTable;
		public XMLTable.FaceTable[] faceTable;
		public XMLTable.StyleTable[] styleTable;
		public XMLTable.HairCardTable[] hairCardTable;
		public XMLTable.FaceCardTable[] faceCardTable;
		public XMLTable.StyleCardTable[] styleCardTable;
		public XMLTable.LvTable[] lvTable;
		public XMLTable.EndingTable[] endingTable;
		public XMLTable.AdjustCodeTable[] adjustCodeTable;

		protected override void Awake()
		{
			base.Awake();
		}

		void Start()
		{
			Init();
		}

		void Init()
		{
			// Types are matched on a namespace of exactly "XMLTable", compared case-sensitively.
			// An empty result is only logged, and loading goes on.
			Type[] myTypes = GetTypesInNamespace(Assembly.GetExecutingAssembly(), tableNamespace);

			if (myTypes.Length <= 0)
			{
				Debug.Log("no data class in 'XMLTable' NameSpace.");
			}

			itemTable = Load<XMLTable.ItemTable>();
			hairTable = Load<XMLTable.HairTable>();
			faceTable = Load<XMLTable.FaceTable>();
			styleTable = Load<XMLTable.StyleTable>();
			hairCardTable = Load<XMLTable.HairCardTable>();
			faceCardTable = Load<XMLTable.FaceCardTable>();
			styleCardTable = Load<XMLTable.StyleCardTable>();
			lvTable = Load<XMLTable.LvTable>();
			endingTable = Load<XMLTable.EndingTable>();
			adjustCodeTable = Load<XMLTable.AdjustCodeTable>();
			
			// When Load(false) returns false, no save was read, so a new PData is constructed
			// instead of restoring.
			if (StorageManager.Instance.Load(false) == false)
			{
				new PData();
			}
			else
			{
				// Saved item data replaces PData.itemData only when something was stored.
				object savedItemData = StorageManager.GetSerializePData(PData.itemData);

				if (savedItemData != null)
				{
					PData.itemData = (GameData.ItemData[])savedItemData;
				}

				// PlayerPrefs.GetInt returns 0 when the key is missing.
				PData.appleTimer = PlayerPrefs.GetInt("appleTimer");

				print(PlayerPrefs.GetInt("appleTimer"));

				// GetString returns an empty string for a missing key, so the regeneration step is
				// skipped.
				if (PlayerPrefs.GetString("itemRegenTime") != string.Empty)
				{
					DateTime dt = DateTime.Parse(PlayerPrefs.GetString("itemRegenTime"));
					print(dt);
					TimeSpan ts = DateTime.Now - dt;

					print(ts.TotalSeconds);

					// The level's regen interval is read as milliseconds in text and divided by
					// 1000 to get seconds, and the item count is truncated. Example: an interval
					// of 60000 ms and 150 s elapsed give 2 items.
					int itemCount = (int)(ts.TotalSeconds / (float.Parse(Constants.itemRegenTable[PData.ItemRegenLv][0]) / 1000f));
					print(itemCount);

					for (int i = 0; i < PData.itemData.Length; i++)
					{
						// Every item type gets the same count added, capped at ItemMaxCnt.
						PData.itemData[i].Count = Math.Min(PData.itemData[i].Count + itemCount, Constants.ItemMaxCnt);
					}
				}
			}
		}

		static Type[] GetTypesInNamespace(Assembly assembly, string nameSpace)
		{
			return assembly.GetTypes().
					Where(t => String.Equals(t.Namespace, nameSpace, StringComparison.Ordinal)).
					ToArray();
		}

		public static void Create<T>(string s = null) where T : new()
		{
			// The path is relative to the working directory and points into Assets/Resources,
			// where Load later finds the file as a text asset.
			string filePath = "./Assets/Resources/localization/" + Localization.language + "/xml/";

			// s, when given, is the whole file name, as Load looks for it. Else "XMLTable." is stripped
			// from the type name, so XMLTable.ItemTable becomes ItemTable.
			string fileName = s != null ? s : typeof(T).ToString().Remove(0, tableNamespace.Length + 1);

			XmlSerializer serializer = null;
			FileStream fs = null;
			T[] data = { new T(), new T() };     //샘플 입니다. 배열 데이터로 하나 만들어 둡니다.

			DirectoryInfo di = new DirectoryInfo(filePath);
			// Creates the language folder if it is missing, since FileStream cannot create
			// directories.
			if (di.Exists == false)
			{
				di.Create();
			}

			try
			{
				//Serializer 형을 지정 해야합니다. 배열형으로 넣어 줍니다.
				serializer = new XmlSerializer(typeof(T[]));
				// FileMode.Create overwrites an existing file of the same name.
				fs = new FileStream(filePath + fileName + ".xml", FileMode.Create, FileAccess.Write);
				serializer.Serialize(fs, data);

				Debug.Log("XMLTableManager : " + fs.Name + " was created.");
			}
			finally
			{
				// The stream is closed even when serialization throws; the exception still
				// propagates.
				if (fs != null)
					fs.Close();
			}
		}

		/// <summary>
		/// Load XML Table from /Resources/Localization/Language/XML
		/// </summary>
		public static T[] Load<T>(string s = null) where T : new()
		{
			// Derives the name the same way as Create, so the file written there is the one looked
			// up here.
			string fileName = s != null ? s : typeof(T).ToString().Remove(0, tableNamespace.Length + 1);

			XmlSerializer serializer = null;

			// Resources paths leave out the .xml extension.
			TextAsset ta = Resources.Load("localization/" + Localization.language + "/xml/" + fileName) as TextAsset;

			// With no asset, a sample file is written and null is returned, so the caller's table
			// stays null.
			if (ta == null)
			{
				Create<T>(s);

				return null;
			}

			// Deserializes the root as an array of T, the same shape Create writes.
			MemoryStream ms = new MemoryStream(ta.bytes);
			serializer = new XmlSerializer(typeof(T[]));
			T[] data = (T[])serializer.Deserialize(ms);

			Debug.Log("[ PrinoTo F/W Log ] " + MethodBase.GetCurrentMethod().DeclaringType + " "
										 + MethodBase.GetCurrentMethod().Name + " : " + fileName + ".xml");

			return data;
		}

		/// <summary>
		/// Load XML Table from /Resources/Localization/Language/XML async
		/// </summary>
		public void LoadAsync<T>(T[] table, string fileName = null) where T : new()
		{
			// Runs as a coroutine on this manager, so it needs an active instance.
			StartCoroutine(_LoadAsync<T>(table, fileName));
		}

		IEnumerator _LoadAsync<T>(T[] table, string fileName) where T : new()
		{
			// Without a file name the table's own name is used, as in Load.
			if (fileName == null) fileName = typeof(T).ToString().Remove(0, tableNamespace.Length + 1);
			ResourceRequest rr = Resources.LoadAsync<TextAsset>("localization/" + Localization.language + "/xml/" + fileName);

			Debug.Log(rr.progress);

			// Yielding the request resumes the coroutine once the asset has loaded.
			yield return rr;
			TextAsset ta = rr.asset as TextAsset;

			// With no asset, the sample file is written and the coroutine ends without touching
			// any field.
			if (ta == null)
			{
				Create<T>(fileName);

				yield break;
			}

			MemoryStream ms = new MemoryStream(ta.bytes);
			XmlSerializer serializer = new XmlSerializer(typeof(T[]));
			T[] data = (T[])serializer.Deserialize(ms);

			Debug.Log("[ PrinoTo F/W Log ] " + MethodBase.GetCurrentMethod().DeclaringType + " "
										 + MethodBase.GetCurrentMethod().Name + " : " + fileName + ".xml");

			// table is only a copy of the field's reference: the manager's field of this table type
			// takes the data.
			foreach (FieldInfo field in GetType().GetFields())
				if (field.FieldType == typeof(T[])) field.SetValue(this, data);
		}
	}
}
