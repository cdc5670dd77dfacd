// Stand-in for UnityEngine.UI (Unity's UI library): Graphic, Text and Image. Nothing is drawn: a
// graphic keeps its colour, a Text its string and type settings, an Image its sprite and fill.
using System;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		Color tint = Color.white;
		Material graphicMaterial;
		bool hitByRaycasts = true;

		public Color color
		{
			get { return tint; }
			set { tint = value; }
		}

		public virtual Material material
		{
			get { return graphicMaterial; }
			set { graphicMaterial = value; }
		}

		public bool raycastTarget
		{
			get { return hitByRaycasts; }
			set { hitByRaycasts = value; }
		}

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}

	public class Text : Graphic
	{
		string shownText = "";
		Font textFont;
		int size = 14;
		FontStyle style = FontStyle.Normal;
		float spacing = 1;
		TextAnchor textAlignment = TextAnchor.UpperLeft;
		bool rich = true;

		// The string as set (rich-text tags and all).
		public virtual string text
		{
			get { return shownText; }
			set { shownText = value ?? ""; }
		}

		public Font font
		{
			get { return textFont; }
			set { textFont = value; }
		}

		public int fontSize
		{
			get { return size; }
			set { size = value; }
		}

		public FontStyle fontStyle
		{
			get { return style; }
			set { style = value; }
		}

		public float lineSpacing
		{
			get { return spacing; }
			set { spacing = value; }
		}

		public TextAnchor alignment
		{
			get { return textAlignment; }
			set { textAlignment = value; }
		}

		public bool supportRichText
		{
			get { return rich; }
			set { rich = value; }
		}
	}

	public class Image : Graphic
	{
		Sprite shownSprite;
		Sprite replacement;
		float fill = 1;
		bool keepAspect;

		public Sprite sprite
		{
			get { return shownSprite; }
			set { shownSprite = value; }
		}

		// Shown instead of sprite while set.
		public Sprite overrideSprite
		{
			get { return replacement != null ? replacement : shownSprite; }
			set { replacement = value; }
		}

		// How much of the image is shown, 0..1.
		public float fillAmount
		{
			get { return fill; }
			set { fill = Mathf.Clamp01(value); }
		}

		public bool preserveAspect
		{
			get { return keepAspect; }
			set { keepAspect = value; }
		}
	}
}
