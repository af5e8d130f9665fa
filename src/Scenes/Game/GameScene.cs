using MelleVel.Scenes.Game.Elements;
using UniRx;
using UnityEngine;

namespace MelleVel.Scenes.Game
{
	/// <summary>
	/// The game scene: its controllers, layout and art references, and the interface mode shown.
	/// </summary>
	public partial class GameScene : MonoBehaviour
	{
		public ControllerSettings ControllerSettings = new ControllerSettings();

		public GameSceneLayoutReferences LayoutReferences = new GameSceneLayoutReferences();

		public GameSceneResourcesSettings ResourcesSettings = new GameSceneResourcesSettings
		{
			CurrencyIcons = new Sprite[0],
			BoostIcons = new Sprite[0],
			BusinessIcons = new Sprite[0],
			GemsIcons = new Sprite[0],
			DailyGoalIcons = new Sprite[0],
			CrateIcons = new Sprite[0],
		};

		public ReactiveProperty<GameInterfaceType> GameInterface = new ReactiveProperty<GameInterfaceType>(GameInterfaceType.Gameplay);

		/// <summary>
		/// Every visibility container in the scene follows the interface mode.
		/// </summary>
		public void Start()
		{
			GameInterface.Subscribe(type =>
			{
				foreach (GameInterfaceBasedVisibilityContainer container in GetComponentsInChildren<GameInterfaceBasedVisibilityContainer>(true))
				{
					container.SwitchInterface(type);
				}
			}).AddTo(this);
		}
	}
}
