// Stands in for UnityEngine.UI: Graphic (colour), Image, Button and the ILayoutElement interface.
using UnityEngine;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }

		public float fillAmount { get; set; } = 1;

		/// <summary>Without art there is no native size: nothing changes.</summary>
		public void SetNativeSize()
		{
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class Button : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public interface ILayoutElement
	{
		float minWidth { get; }
		float preferredWidth { get; }
		float flexibleWidth { get; }
		float minHeight { get; }
		float preferredHeight { get; }
		float flexibleHeight { get; }
		int layoutPriority { get; }
		void CalculateLayoutInputHorizontal();
		void CalculateLayoutInputVertical();
	}
}
