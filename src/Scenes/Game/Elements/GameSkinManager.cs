using System.Collections.Generic;
using UnityEngine;

namespace MelleVel.Scenes.Game.Elements
{
	/// <summary>
	/// The skin the game is dressed in; popups take their skinned sprites from the current one.
	/// </summary>
	public class GameSkinManager
	{
		public static GameSkinManager Instance { get; private set; }

		public GameSkin CurrentSkin { get; set; } = new GameSkin();

		public GameSkinManager()
		{
			Instance = this;
		}
	}

	/// <summary>
	/// A skin's sprites by name. The art is not part of this build, so each sprite is a blank one
	/// named as asked, made on the first request and the same one after.
	/// </summary>
	public class GameSkin
	{
		protected readonly Dictionary<string, Sprite> Sprites = new Dictionary<string, Sprite>();

		public Sprite FindSprite(string name)
		{
			Sprite sprite;
			if (!Sprites.TryGetValue(name, out sprite))
			{
				Sprites[name] = sprite = new Sprite { name = name };
			}
			return sprite;
		}
	}
}
