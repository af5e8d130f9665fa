using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace MelleVel.Common
{
	/// <summary>
	/// Fades the graphics under it together: the opacity scales each graphic's alpha as it was when
	/// Initialize collected them.
	/// </summary>
	public class OpacityContainer : MonoBehaviour
	{
		protected Graphic[] Graphics = new Graphic[0];
		protected float[] Alphas = new float[0];

		public float Opacity { get; protected set; } = 1f;

		/// <summary>
		/// Collects the graphics under it, inactive ones too, with their alpha.
		/// </summary>
		public void Initialize()
		{
			Graphics = GetComponentsInChildren<Graphic>(true);
			Alphas = new float[Graphics.Length];
			for (int i = 0; i < Graphics.Length; i++)
			{
				Alphas[i] = Graphics[i].color.a;
			}
		}

		public float SetOpacity
		{
			set
			{
				Opacity = value;
				for (int i = 0; i < Graphics.Length; i++)
				{
					if (Graphics[i] != null)
					{
						Color color = Graphics[i].color;
						color.a = Alphas[i] * value;
						Graphics[i].color = color;
					}
				}
			}
		}

		public Tweener DOOpacity(float to, float duration)
		{
			return DOTween.To(() => Opacity, value => SetOpacity = value, to, duration);
		}
	}
}
