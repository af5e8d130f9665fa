// Stands in for TMPro.TextMeshProUGUI (TextMesh Pro's UI text): the text it shows.
using UnityEngine.UI;

namespace TMPro
{
	public class TextMeshProUGUI : Graphic
	{
		public string text { get; set; } = "";

		public void SetText(string sourceText)
		{
			text = sourceText;
		}
	}
}
