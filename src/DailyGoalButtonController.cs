/*
 * Every frame, the badge image is shown only while at least one completed daily goal waits to be
 * claimed.
 */
using MelleVel.DailyGoal;
using UnityEngine;
using UnityEngine.UI;

public class DailyGoalButtonController : MonoBehaviour {
    public Image NotificationBadge;

    private void Update() {
        NotificationBadge.enabled = DailyGoalManager.Instance.PendingClaimCount > 0;
    }
}
