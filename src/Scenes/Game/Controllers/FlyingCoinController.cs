using DG.Tweening;
using UnityEngine;

namespace MelleVel.Scenes.Game.Controllers
{
	/// <summary>
	/// Flies currency icons across the screen: each element is a clone of the currency's icon, tweened from the
	/// start to the end position by its own DOTween sequence and destroyed when its sequence ends.
	/// </summary>
	public class FlyingCoinController : MonoBehaviour
	{
		public GameObject Coin, Gem, Cash, Jar, GoldJar, GoldBar;
		public Transform CoinTarget, GemTarget, CashTarget, JarTarget, GoldBarTarget;

		/// <summary>
		/// The icons are templates and the targets mark positions: none of them shows.
		/// </summary>
		public void Awake()
		{
			foreach (Component Part in new Component[] { Coin.transform, Gem.transform, Cash.transform, Jar.transform, GoldJar.transform, GoldBar.transform, CoinTarget, GemTarget, CashTarget, JarTarget, GoldBarTarget })
			{
				Part.gameObject.SetActive(false);
			}
		}

		public void DOAnimateCoin(DooperParameters Parameters)
		{
			DOAnimate(Coin, CoinTarget, Parameters);
		}

		public void DOAnimateGem(DooperParameters Parameters)
		{
			DOAnimate(Gem, GemTarget, Parameters);
		}

		public void DOAnimateCash(DooperParameters Parameters)
		{
			DOAnimate(Cash, CashTarget, Parameters);
		}

		public void DOAnimateJarDrop(Vector3 StartPosition)
		{
			DOAnimateJarDrop(new DooperParameters() { StartPosition = StartPosition });
		}

		public void DOAnimateJarDrop(DooperParameters Parameters)
		{
			DOAnimate(Jar, JarTarget, Parameters);
		}

		public void DOAnimateGoldJarDrop(DooperParameters Parameters)
		{
			DOAnimate(GoldJar, JarTarget, Parameters);
		}

		public void DOAnimateGoldBar(DooperParameters Parameters)
		{
			DOAnimate(GoldBar, GoldBarTarget, Parameters);
		}

		protected void DOAnimate(GameObject Icon, Transform Target, DooperParameters Parameters)
		{
			Vector3 Start = Parameters.StartPosition;
			Vector3 End = Parameters.EndPosition ?? Target.position;

			for (int Index = 0; Index < Parameters.Count; Index++)
			{
				GameObject Element = Instantiate(Icon, transform);
				Element.transform.position = Start;
				Element.SetActive(Parameters.ShowBefore);

				Sequence ElementFlight = DOTween.Sequence()
					.AppendInterval(Parameters.Delay * Index)
					.AppendCallback(() => Element.SetActive(true))
					.Append(DOTween.To(() => 0f, Progress => Element.transform.position = Start + (End - Start) * Progress, 1f, Parameters.Speed).SetEase(Parameters.Easing));
				if (Parameters.ProcessCompiledAnimation != null)
				{
					Parameters.ProcessCompiledAnimation(ElementFlight, Element.transform);
				}
				ElementFlight.AppendCallback(() => Destroy(Element));
				ElementFlight.Play();
			}
		}
	}
}
