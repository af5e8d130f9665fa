/*
 * Keeps a countdown button in step with the manager's active special offer. Zenject passes the
 * manager in through Construct, and the first OnEnable subscribes to its offer stream. Each offer
 * change drops the previous timer, then hides the button when there is no offer, or shows it and
 * feeds the offer's remaining seconds into the label.
 */
using System;
using MelleVel;
using MelleVel.Extensions;
using MelleVel.Localization;
using MelleVel.SpecialOffers;
using TMPro;
using UnityEngine;
using UniRx;
using Random = UnityEngine.Random;

public class SpecialOfferButtonController : MonoBehaviour
{
    public TextMeshProUGUI countdownLabel;

    protected IDisposable OfferTimerSubscriber;
    protected IDisposable OfferSubscriber;
    protected SpecialOffersManager SpecialOffersManager;

    public void OnEnable()
    {
        // Construct must inject the manager before this runs. The first enable subscribes, and
        // AddTo ends the subscription when this object is destroyed, so a hidden button still
        // hears of a new offer.
        if (OfferSubscriber == null)
        {
            OfferSubscriber = SpecialOffersManager.ActiveSpecialOffer.Subscribe(OnSpecialOfferChanged).AddTo(this);
        }
    }

    protected void OnSpecialOfferChanged(SpecialOffer Offer)
    {
        // Disposing first stops an old offer's timer from writing to the label after the offer
        // changes.
        if (OfferTimerSubscriber != null)
        {
            OfferTimerSubscriber.Dispose();
        }
        // A non-null offer with no time left only loses its old timer; the button's visibility
        // stays as it was.
        if (Offer == null)
        {
            gameObject.SetActiveOptimized(false);
        }
        else if (Offer.OfferTimeLeft.Value > 0)
        {
            gameObject.SetActiveOptimized(true);
            countdownLabel.enabled = true;
            OfferTimerSubscriber = Offer.OfferTimeLeft.SubscribeWithState(Offer, OnSpecialOfferTimeChanged).AddTo(this);
        }
    }

    protected void OnSpecialOfferTimeChanged(float SecondsLeft, SpecialOffer Offer)
    {
        countdownLabel.SetLocalText(TimeSpan.FromSeconds(SecondsLeft).ToReadableString(true));
    }

    [Zenject.Inject]
    public void Construct(SpecialOffersManager specialOffersManager)
    {
        this.SpecialOffersManager = specialOffersManager;
    }
}
