using System.Collections.Generic;
using UnityEngine;
using MelleVel.Scenes.Game.Menu.Buttons;

namespace MelleVel.Scenes.Game.Popups.Gift
{
	/// <summary>
	/// What the gift popup's prefab holds, for the game's start to build: an Inbox and a Send tab,
	/// each with its loader, content list, empty note and an inactive row preset, and the
	/// received-gift overlay.
	/// </summary>
	public static class GiftPopupLayout
	{
		public const float RowHeight = 120f;

		public static void Build(GiftPopup popup)
		{
			popup.Tabs = new List<Tab>();
			popup.Inbox = CreateList<ReceiveGiftItem>(popup, "Inbox");
			popup.Send = CreateList<SendGiftItem>(popup, "Send");
			popup.GiftReceivedPopupSettings = new GiftReceievedPopupSetting { Container = CreateChild(popup.transform, "GiftReceived") };
		}

		static ListElements CreateList<T>(GiftPopup popup, string name) where T : GiftItem
		{
			// A tab's blank Content placeholder is the tab's page.
			Tab tab = CreateChild(popup.transform, name + "Tab").AddComponent<Tab>();
			popup.Tabs.Add(tab);
			Transform page = tab.Content.transform;
			GameObject content = CreateChild(page, "ContainerContent");
			GameObject preset = CreateChild(page, name + "Item");
			preset.SetActive(false);
			preset.AddComponent<RectTransform>().sizeDelta = new Vector2(0, RowHeight);
			// A send row's buttons belong to its primary content, which a delete hides.
			if (preset.AddComponent<T>() is SendGiftItem send)
			{
				foreach (Component part in new Component[] { send.SendButton, send.SendButtonDisabled, send.SendButtonDisabledTimeLeft })
				{
					part.transform.SetParent(send.PrimaryContent.transform, false);
				}
			}
			ListElements list = new ListElements
			{
				Preset = preset,
				Loader = CreateChild(page, "Loader"),
				ContainerContent = content,
				ContainerNoContent = CreateChild(page, "ContainerNoContent"),
				List = CreateChild(content.transform, "List").AddComponent<RectTransform>(),
				ItemsCollection = new List<GiftItem>()
			};
			list.Loader.SetActive(false);
			return list;
		}

		static GameObject CreateChild(Transform parent, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent(parent, false);
			return child;
		}
	}
}
