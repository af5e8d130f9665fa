/*
 * Awake creates the container and the hidden Prefabs holder, then binds every manager and
 * sub-manager. Only after the last bind does it inject them all, and then it queues the loaders;
 * Start launches RunLoaders. RunLoaders runs the loaders strictly in the order they were added and
 * writes weighted progress into ProgressText. Only after the last loader completes does it build
 * the game scene, so popups and HUD never exist while loading. The static Container and the
 * Services and SubManagers lists are the shared state: Bind feeds the container and Services, and
 * AddSubManager also feeds SubManagers. Every Add helper instantiates through Container, so
 * injection happens at creation.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MelleVel.Achievement;
using MelleVel.Assets;
using MelleVel.Common.Elements.UI;
using MelleVel.DailyGoal;
using MelleVel.Dependency;
using MelleVel.DestinationEvent;
using MelleVel.Facebook;
using MelleVel.GameTime;
using MelleVel.GoalTournament;
using MelleVel.ItemDecoration;
using MelleVel.Location;
using MelleVel.Localization;
using MelleVel.Persisting;
using MelleVel.Persisting.Base;
using MelleVel.Scenes.Bootup.Loaders;
using MelleVel.Scenes.Bootup.Loaders.Base;
using MelleVel.Scenes.Game;
using MelleVel.Scenes.Game.Elements;
using MelleVel.Scenes.Game.Popups;
using MelleVel.Scenes.Game.Popups.AdminGift;
using MelleVel.Scenes.Game.Popups.Crates;
using MelleVel.Scenes.Game.Popups.DailyGoal;
using MelleVel.Scenes.Game.Popups.Gift;
using MelleVel.Scenes.Game.Popups.ItemStore;
using MelleVel.Scenes.Game.Popups.Metacurrency;
using MelleVel.Scenes.Game.Popups.MusicComplete;
using MelleVel.Scenes.Game.Popups.MustBeOnline;
using MelleVel.Scenes.Game.Popups.NewsLetter;
using MelleVel.Scenes.Game.Popups.Newsletter;
using MelleVel.Scenes.Game.Popups.StrainUpgrade;
using MelleVel.Server;
using MelleVel.Settings;
using MelleVel.Sound;
using MelleVel.SpecialOffers;
using MelleVel.State;
using TMPro;
using UnityEngine;
using Zenject;

namespace MelleVel.Scenes.Bootup
{
	/// <summary>
	/// The game's start: binds the managers into the container, runs the bootup loaders one after
	/// the other, builds the game scene (popups and HUD injected), calls OnGameStarted on the
	/// sub-managers in EventExecutionOrder, then saves the state every second and at quit.
	/// Each part of the game adds its services, managers, loaders, popups and HUD controllers to
	/// the lists below, one line each.
	/// </summary>
	public partial class BootupScene : MonoBehaviour
	{
		/// <summary>
		/// Static so other code can resolve services; each Awake replaces it with a new container.
		/// </summary>
		public static DiContainer Container { get; private set; }

		public TextMeshProUGUI ProgressText;

		/// <summary>
		/// Every object passed to Bind, kept so Awake can inject them all in one pass.
		/// </summary>
		protected readonly List<object> Services = new List<object>();
		/// <summary>
		/// Sub-managers, which besides being bound also get OnGameStarted once the game scene is
		/// built.
		/// </summary>
		protected readonly List<BasePersistingSubManager> SubManagers = new List<BasePersistingSubManager>();
		protected readonly List<BaseLoader> Loaders = new List<BaseLoader>();
		/// <summary>
		/// Parent object for component-based managers such as ServerManager and the sub-managers.
		/// </summary>
		protected GameObject Managers;
		/// <summary>
		/// Set inactive at once, so presets placed under it, like the daily goal card, stay
		/// inactive in the hierarchy.
		/// </summary>
		protected GameObject Prefabs;
		protected GameScene GameScene;
		protected GamePopupManager PopupManager;
		protected GameObject Hud;

		public void Awake()
		{
			Container = new DiContainer();
			Managers = new GameObject("Managers");
			Prefabs = new GameObject("Prefabs");
			Prefabs.SetActive(false);

			// The bootup scene stays the active scene until BuildGameScene hands over to
			// GameScene.
			Bind(new StageManager()).ActiveScene = this;
			Bind(new GameSettingsManager());
			Bind(new LocalizationManager());
			Bind(new TimeManager());
			Bind(new FacebookManager());
			Bind(new PlayerStateManager());

			AddSubManager<DailyGoalManager>();

			// idle income and daily double
			Bind(new SoundManager());
			Bind(new AnalyticsManager());
			Bind(new AdsManager());

			// server
			Bind(Managers.AddComponent<ServerManager>());
			Bind(new GoalTournamentManager());
			Bind(new GameCenterManager());
			Bind(new FirebaseManager());

			// gifts
			Bind(new AchievementManager());
			Bind(new DownloadManager());
			AddSubManager<InternetReachabilityManager>();

			// gold bars, decorations, admin gift, special offers
			Bind(new LocationManager());
			Bind(new AssetResources());
			Bind(new GameSkinManager());
			Bind(new ItemDecorationManager());
			Bind(new DestinationEventManager());
			Bind(new DependencyManager());
			AddSubManager<SpecialOffersManager>();
			AddDecorationPurchasedAnimationPrefab();

			// Injection waits until every bind is done, so a service can receive any other bound
			// service whatever their order above.
			foreach (object service in Services.Concat(SubManagers))
			{
				Container.Inject(service);
			}

			// Loaders are created after the binds, are injected by InstantiateComponent, and later
			// run in the order they are added here.
			AddLoader<PlayerStateLoader>();
			AddLoader<BackupUserDataLoader>();
		}

		public void Start()
		{
			// Start runs after this object's Awake, so the container is complete before the first
			// loader starts.
			StartCoroutine(RunLoaders());
		}

		protected void BuildGameScene()
		{
			// GameScene and PopupManager are bound before any popup or HUD element is made, so
			// those elements can be injected with them.
			GameScene = Bind(new GameObject("GameScene").AddComponent<GameScene>());
			PopupManager = Bind(new GameObject("Popups").AddComponent<GamePopupManager>());
			PopupManager.transform.SetParent(GameScene.transform);
			// The controller settings reach the popup manager through this field, which is set
			// before the popups are added.
			GameScene.ControllerSettings.PopupManager = PopupManager;
			Hud = new GameObject("Hud");
			Hud.transform.SetParent(GameScene.transform);

			PopupManager.DailyGoalPopup = AddPopup<DailyGoalPopup>();
			PopupManager.DailyGoalPopup.DailyGoalCardPreset = AddDailyGoalCardPreset();
			PopupManager.CrateOpenPopup = AddPopup<CrateOpenPopup>();

			// idle income and daily double
			AddIdleIncome();

			// gifts
			GiftPopupLayout.Build(PopupManager.GiftPopup = AddPopup<GiftPopup>());
			PopupManager.MustBeOnlinePopup = AddPopup<MustBeOnlinePopup>();

			// gold bars, decorations, admin gift, special offers
			PopupManager.GoldBarRewardPopup = AddPopup<GoldBarRewardPopup>();
			PopupManager.MetacurrencyDescriptionPopup = AddPopup<MetacurrencyDescriptionPopup>();
			PopupManager.GoldBarTutorialPopup = AddPopup<GoldBarTutorialPopup>();
			PopupManager.ItemStorePopup = AddPopup<ItemStorePopup>();
			PopupManager.StrainUpgradePopup = AddPopup<StrainUpgradePopup>();
			PopupManager.AdminGiftPopup = AddPopup<AdminGiftPopup>();
			PopupManager.MusicCompletePopup = AddPopup<MusicCompletePopup>();
			AddItemDecorationButton();
			AddHud<SpecialOfferButtonController>();
			AdminGiftController adminGift = AddHud<AdminGiftController>();
			adminGift.GameInterfaceComponent = AddGameplayVisibility(adminGift);

			// IAP
			GameScene.ControllerSettings.MenuManager = AddMenu();

			AddHud<DailyGoalButtonController>();
			AddHud<SeedsComponent>();

			// newsletter
			PopupManager.NewsletterRewardPopup = AddPopup<NewsletterRewardPopup>();
			NewsletterHomeButtonController newsletterHome = AddHud<NewsletterHomeButtonController>();
			newsletterHome.GameInterfaceComponent = AddGameplayVisibility(newsletterHome);
			NewsletterMenuButtonController newsletterMenu = Container.InstantiateComponent<NewsletterMenuButtonController>(NewChild("NewsletterMenuButton", GameScene.ControllerSettings.MenuManager.transform, true));
			newsletterMenu.TextCaption.transform.SetParent(newsletterMenu.ContainerNewsletterButton.transform);

			// GameScene and PopupManager are injected last, after every popup field and the menu
			// have been set.
			Container.Inject(GameScene);
			Container.Inject(PopupManager);
			Container.Resolve<StageManager>().ActiveScene = GameScene;
		}

		#region Running

		protected IEnumerator RunLoaders()
		{
			// With loader weights 1 and 3, the total is 4; when the second loader reports 0.25,
			// progress is (1 + 3 × 0.25) / 4 = 0.4375, shown as Loading 44%.
			float total = Loaders.Sum(l => l.Weight);
			float done = 0;
			foreach (BaseLoader loader in Loaders)
			{
				// The lambda captures done, so it adds the current loader's share to the weight of
				// the loaders already finished.
				loader.OnProgressCallBack = l => ShowProgress((done + l.Weight * l.Progress) / total);
				loader.StartLoader();
				// Polls once per frame; a loader that never completes keeps bootup waiting here.
				while (!loader.IsCompleted)
				{
					yield return null;
				}

				done += loader.Weight;
				ShowProgress(done / total);
			}

			BuildGameScene();
			// Sub-managers start in ascending EventExecutionOrder, and equal orders keep the order
			// in which they were added.
			foreach (BasePersistingSubManager manager in SubManagers.OrderBy(m => m.EventExecutionOrder))
			{
				manager.OnGameStarted();
			}

			ProgressText.gameObject.SetActive(false);
			// Saves once right away; after that, Autosave saves every second.
			Save();
			StartCoroutine(Autosave());
		}

		protected void ShowProgress(float progress)
		{
			ProgressText.text = "Loading " + Mathf.RoundToInt(progress * 100) + "%";
			Debug.Log("Bootup " + ProgressText.text);
		}

		protected IEnumerator Autosave()
		{
			while (true)
			{
				yield return new WaitForSeconds(1);
				Save();
			}
		}

		protected void Save()
		{
			Container.Resolve<PlayerStateManager>().PlayerStateSaveManager.Save();
		}

		public void OnApplicationQuit()
		{
			// GameScene is set only by BuildGameScene, so quitting during loading saves nothing.
			if (GameScene != null)
			{
				Save();
			}
		}

		#endregion

		#region Making the parts

		/// <summary>
		/// Registers the instance under its type T and records it for the injection pass in Awake,
		/// then returns it so calls can chain.
		/// </summary>
		protected T Bind<T>(T service)
		{
			Container.BindInstance(service);
			Services.Add(service);
			return service;
		}

		protected T AddSubManager<T>() where T : BasePersistingSubManager
		{
			// Sub-managers are components on Managers; they are bound like other services and also
			// listed for OnGameStarted.
			T manager = Bind(Managers.AddComponent<T>());
			SubManagers.Add(manager);
			return manager;
		}

		protected T AddLoader<T>() where T : BaseLoader
		{
			// Loaders sit on the bootup object itself and are injected when created.
			T loader = Container.InstantiateComponent<T>(gameObject);
			Loaders.Add(loader);
			return loader;
		}

		/// <summary>
		/// A hidden popup under the popup manager, injected.
		/// </summary>
		protected T AddPopup<T>() where T : MonoBehaviour
		{
			// Named after its type and created inactive, so it stays hidden until shown.
			return Container.InstantiateComponent<T>(NewChild(typeof(T).Name, PopupManager.transform, false));
		}

		/// <summary>
		/// A HUD element, injected before it is enabled.
		/// </summary>
		protected T AddHud<T>() where T : MonoBehaviour
		{
			return Container.InstantiateComponent<T>(NewChild(typeof(T).Name, Hud.transform, true));
		}

		/// <summary>
		/// A visibility container on the HUD controller's object, shown in Gameplay mode and hidden
		/// while visiting a destination; its element is the controller's button.
		/// </summary>
		protected GameInterfaceBasedVisibilityContainer AddGameplayVisibility(MonoBehaviour controller)
		{
			// Added to the controller's own object; its single element is a new active child named
			// Button.
			GameInterfaceBasedVisibilityContainer visibility = Container.InstantiateComponent<GameInterfaceBasedVisibilityContainer>(controller.gameObject);
			visibility.GameplayMode = true;
			visibility.HideWhenVisitingDestination = true;
			visibility.Elements = new[] { NewChild("Button", controller.transform, true) };
			return visibility;
		}

		/// <summary>
		/// The card the daily goal popup clones: kept under the hidden Prefabs object, with the
		/// active goal's parts under GoalActiveRoot and the countdown under GoalCooldownRoot.
		/// </summary>
		protected DailyGoalCard AddDailyGoalCardPreset()
		{
			DailyGoalCard card = NewChild("DailyGoalCard", Prefabs.transform, true).AddComponent<DailyGoalCard>();
			// Seven parts move under GoalActiveRoot and the countdown moves under
			// GoalCooldownRoot, so toggling a root shows or hides its whole group.
			foreach (Component part in new Component[] { card.GoalIcon, card.Title, card.ClaimButton, card.SkipButton, card.ProgressFill, card.TextProgress, card.RewardIcon })
			{
				part.transform.SetParent(card.GoalActiveRoot.transform);
			}
			card.CountdownLabel.transform.SetParent(card.GoalCooldownRoot.transform);
			return card;
		}

		/// <summary>
		/// The active flag is set before parenting, so a child made inactive is never active under
		/// its new parent.
		/// </summary>
		protected static GameObject NewChild(string name, Transform parent, bool active)
		{
			GameObject child = new GameObject(name);
			child.SetActive(active);
			child.transform.SetParent(parent);
			return child;
		}

		#endregion
	}
}
