/*
 * Sets up one leaderboard row's profile picture and text colour. LoadProfilePicture first shows a
 * default sprite chosen from the player ID. If a Facebook ID is given, it then asks
 * FacebookManager.LoadAvatar for an avatar. When a non-null sprite comes back, the picture is
 * moved to zero offset and scaled to 1.1.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using MelleVel;
using MelleVel.Facebook;

public class TournamentLeaderboardRow : MonoBehaviour
{
	public Image Background;

	public Image ProfilePicture;

	public Sprite[] DefaultProfilePictures;

	public TextMeshProUGUI RankLabel;

	public TextMeshProUGUI NameLabel;

	public TextMeshProUGUI ScoreLabel;



	public void LoadProfilePicture(FacebookManager FacebookManager, string playerId, string facebookId)
	{
		if (ProfilePicture == null)
		{
			return;
		}
		// An empty player ID or "-" tints the picture black, and all other IDs show it in white.
		ProfilePicture.color = ((string.IsNullOrEmpty(playerId) || playerId == "-") ? Color.black : Color.white);
		// The absolute hash of the player ID modulo the sprite count picks the default picture, so
		// one ID maps to the same sprite each time.
		ProfilePicture.sprite = DefaultProfilePictures[Mathf.Abs((playerId ?? string.Empty).GetHashCode()) % DefaultProfilePictures.Length];
		// Position and scale are reset on every call, so the offset and scale set by an earlier
		// avatar callback do not carry over.
		ProfilePicture.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -7f);
		ProfilePicture.transform.localScale = new Vector3(1f, 1f, 1f);
		if (!string.IsNullOrEmpty(facebookId))
		{
			FacebookManager.LoadAvatar(facebookId, ProfilePicture, null, delegate (Sprite s)
			{
				if (s != null)
				{
					ProfilePicture.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
					ProfilePicture.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
				}
			});
		}
	}

	public void SetTextColor(Color c)
	{
		// Also covers a text component on this object itself; inactive children are skipped.
		foreach (TextMeshProUGUI textMeshProUGUI in GetComponentsInChildren<TextMeshProUGUI>())
		{
			textMeshProUGUI.color = c;
		}
	}
}
