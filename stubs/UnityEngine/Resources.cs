// Stands in for the Unity engine's assets: Resources.Load from Assets/Resources, text assets, and
// blank textures, movies, audio clips, materials and asset bundles (no art is on these machines).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();
		private static readonly string[] _textExtensions = { ".txt", ".xml", ".bytes", ".json", ".csv" };

		/// <summary>
		/// `P.prefab` gives a prefab template, a text file a TextAsset; a "Prefabs/..." path with no
		/// file a blank object (missing art); any other path a blank texture.
		/// </summary>
		public static Object Load(string path)
		{
			if (_loaded.TryGetValue(path, out Object found)) return found;
			string file = Path.Combine(Application.dataPath, "Resources", path);
			if (File.Exists(file + ".prefab") || path.StartsWith("Prefabs/"))
			{
				return Prefab.Load(path, File.Exists(file + ".prefab") ? file + ".prefab" : null, root => _loaded[path] = root);
			}
			Object asset = null;
			foreach (string extension in _textExtensions)
			{
				if (File.Exists(file + extension))
				{
					asset = new TextAsset(File.ReadAllText(file + extension));
					break;
				}
			}
			asset ??= new Texture();
			asset.name = Path.GetFileName(path);
			_loaded[path] = asset;
			return asset;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}

		internal static void Forget()
		{
			_loaded.Clear();
		}
	}

	public class TextAsset : Object
	{
		private readonly string _text;

		internal TextAsset(string text)
		{
			_text = text;
		}

		public string text
		{
			get { return _text; }
		}
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	/// <summary>
	/// A blank movie: ready at once, never playing, no length.
	/// </summary>
	public class MovieTexture : Texture
	{
		public bool isReadyToPlay
		{
			get { return true; }
		}

		public bool isPlaying
		{
			get { return false; }
		}

		public float duration
		{
			get { return 0f; }
		}

		public void Play()
		{
		}

		public void Pause()
		{
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Its main texture is a blank movie until set (the intro plays a movie from its renderer).
	/// </summary>
	public class Material : Object
	{
		public Texture mainTexture { get; set; } = new MovieTexture();
	}

	public class Renderer : Component
	{
		private Material _material;

		public Material material
		{
			get { return _material ??= new Material(); }
			set { _material = value; }
		}
	}

	/// <summary>
	/// A blank bundle: Load gives a blank audio clip for music and sound bundles, else a blank texture.
	/// </summary>
	public class AssetBundle : Object
	{
		private readonly bool _audio;

		internal AssetBundle(string url)
		{
			name = url;
			_audio = url.Contains("/Music/") || url.Contains("/SndFXs/");
		}

		public Object Load(string name)
		{
			Object blank = _audio ? new AudioClip() : new Texture();
			blank.name = name;
			return blank;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone
		{
			get { return true; }
		}
	}
}
