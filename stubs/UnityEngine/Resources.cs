// Stand-in for Unity's Resources and asset types: text assets are read from Assets/Resources under
// the working folder; art and sound (Texture, Sprite, AudioClip, fonts) are blank placeholders named
// after the path, since the project ships no art.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
		public string text { get { return new StreamReader(new MemoryStream(bytes), Encoding.UTF8).ReadToEnd(); } }
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Sprite : Object { }

	public class AudioClip : Object
	{
		public float length { get { return 0; } }
	}

	public static class Resources
	{
		static readonly string[] textExtensions = { ".txt", ".xml", ".csv", ".json", ".bytes" };

		/// <summary>The text asset at the path; where there is none, a blank Texture2D named after the path, as art.</summary>
		public static Object Load(string path)
		{
			string dir = Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources", Path.GetDirectoryName(path));
			string file = !Directory.Exists(dir) ? null : Directory.GetFiles(dir, Path.GetFileName(path) + ".*")
				.FirstOrDefault(f => textExtensions.Contains(Path.GetExtension(f)));
			if (file == null) return Load<Texture2D>(path);
			return new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file) };
		}

		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T).IsAssignableFrom(typeof(TextAsset))) return Load(path) as T;
			T placeholder = (T)Activator.CreateInstance(typeof(T), true);
			placeholder.name = Path.GetFileName(path);
			return placeholder;
		}

		/// <summary>Done by the next frame.</summary>
		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			return new ResourceRequest { asset = Load<T>(path), isDone = true };
		}
	}
}
