using UnityEngine;

namespace MelleVel.Scenes.Game.Menu.Buttons
{
	/// <summary>
	/// One tab of a popup: an active tab shows its content.
	/// </summary>
	public class Tab : MonoBehaviour
	{
		public GameObject Content;

		public bool Active
		{
			get { return Content.activeSelf; }
			set { Content.SetActive(value); }
		}
	}
}
