// Stands in for UnityEngine's assets and scene helpers: Sprite, Texture2D, Material, AudioClip, TextAsset,
// ScriptableObject, SpriteRenderer, Camera and Resources (Load<TextAsset> reads the Resources folder
// copied beside the program).
using System.IO;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		/// <summary>
		/// The rect and pivot are ignored here, unlike Unity, whose sprite keeps both.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture };
		}
	}

	public class Texture2D : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Material : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class TextAsset : Object
	{
		public TextAsset() : this("")
		{
		}

		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	public class ScriptableObject : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite { get; set; }
	}

	public class Camera : Behaviour
	{
		static Camera mainCamera;

		public float orthographicSize = 5;
		public float aspect = 9 / 16f;

		/// <summary>
		/// A camera is created here when none exists, whereas Unity returns null when no camera is
		/// tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				if (mainCamera == null)
				{
					mainCamera = new GameObject("Main Camera").AddComponent<Camera>();
				}
				return mainCamera;
			}
		}

		/// <summary>An orthographic camera: viewport (0..1) to world units around the camera's position.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			var p = transform.position;
			return new Vector3(p.x + (position.x - 0.5f) * 2 * orthographicSize * aspect, p.y + (position.y - 0.5f) * 2 * orthographicSize, position.z);
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Only TextAsset loads here; any other type gives null, whereas Unity loads any asset
		/// type.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) != typeof(TextAsset))
			{
				return null;
			}
			var baseName = Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
			foreach (var ending in new[] { "", ".json", ".txt", ".bytes" })
			{
				if (File.Exists(baseName + ending))
				{
					return (T)(Object)new TextAsset(File.ReadAllText(baseName + ending)) { name = Path.GetFileName(path) };
				}
			}
			return null;
		}
	}
}
