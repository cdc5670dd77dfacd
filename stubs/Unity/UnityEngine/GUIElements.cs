// Stand-in for UnityEngine (Unity engine): the legacy GUI elements GUIText and GUITexture, and the
// text enums (TextAnchor, TextAlignment, FontStyle). Nothing is drawn: an element knows its text or
// texture, its colour, and the screen rectangle it would cover, placed from its object's position
// in viewport units (0..1 of the screen) plus its pixel offset or inset.
using System;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	public enum TextAlignment
	{
		Left = 0,
		Center = 1,
		Right = 2
	}

	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3
	}

	// Text measured without drawing it: each character is about half the font size wide, each line
	// 1.15 font sizes high (times the line spacing). Rich-text tags take no room.
	static class TextMeasure
	{
		static readonly Regex tags = new Regex("</?(b|i|color|size|material|quad)(=[^>]*)?>", RegexOptions.Compiled);

		public static string Plain(string text, bool richText)
		{
			if (text == null)
				return "";
			return richText ? tags.Replace(text, "") : text;
		}

		public static Vector2 Size(string text, bool richText, int fontSize, float lineSpacing)
		{
			string[] lines = Plain(text, richText).Split('\n');
			int longest = 0;
			foreach (string line in lines)
				longest = Math.Max(longest, line.TrimEnd('\r').Length);
			float width = longest * fontSize * 0.5f;
			float height = text == null || text.Length == 0 ? 0 : lines.Length * fontSize * 1.15f * lineSpacing;
			return new Vector2(width, height);
		}

		// The bottom-left corner of a box of the given size whose anchor point is at point.
		public static Vector2 Place(Vector2 point, Vector2 size, TextAnchor anchor)
		{
			int column = (int)anchor % 3, row = (int)anchor / 3;
			float x = point.x - size.x * column * 0.5f;
			float y = point.y - size.y * (2 - row) * 0.5f;
			return new Vector2(x, y);
		}
	}

	public class GUIElement : Behaviour
	{
		// Where the object's position puts the element on the screen, in pixels from the bottom left.
		internal Vector2 ScreenAnchor()
		{
			Vector3 p = transform == null ? Vector3.zero : transform.position;
			return new Vector2(p.x * Screen.width, p.y * Screen.height);
		}

		internal virtual Rect ScreenRect()
		{
			Vector2 p = ScreenAnchor();
			return new Rect(p.x, p.y, 0, 0);
		}

		// The rectangle the element covers, in pixels from the bottom left of the screen.
		public Rect GetScreenRect()
		{
			return ScreenRect();
		}

		/// <summary>
		/// The camera is ignored in this stub. In Unity, the given camera decides the screen area
		/// the rectangle is placed in.
		/// </summary>
		public Rect GetScreenRect(Camera camera)
		{
			return ScreenRect();
		}

		// True when the screen point falls on the element.
		public bool HitTest(Vector3 screenPosition)
		{
			return isActiveAndEnabled && ScreenRect().Contains(screenPosition);
		}

		/// <summary>
		/// The camera is ignored here too. Unity tests against the element as that camera shows it.
		/// </summary>
		public bool HitTest(Vector3 screenPosition, Camera camera)
		{
			return HitTest(screenPosition);
		}
	}

	public class GUIText : GUIElement
	{
		string shownText = "";
		Color tint = Color.white;
		int size;
		Font textFont;
		Material textMaterial;
		Vector2 offset;
		float spacing = 1;
		TextAnchor textAnchor = TextAnchor.UpperLeft;
		TextAlignment textAlignment = TextAlignment.Left;
		FontStyle style = FontStyle.Normal;
		bool rich = true;
		float tab = 4;

		public string text
		{
			get { return shownText; }
			set { shownText = value ?? ""; }
		}

		public Color color
		{
			get { return tint; }
			set { tint = value; }
		}

		// 0 means the font's own size.
		public int fontSize
		{
			get { return size; }
			set { size = Math.Max(0, value); }
		}

		public Font font
		{
			get { return textFont; }
			set { textFont = value; }
		}

		public Material material
		{
			get { return textMaterial; }
			set { textMaterial = value; }
		}

		// Pixels added to the position the object's viewport position gives.
		public Vector2 pixelOffset
		{
			get { return offset; }
			set { offset = value; }
		}

		public float lineSpacing
		{
			get { return spacing; }
			set { spacing = value; }
		}

		public TextAnchor anchor
		{
			get { return textAnchor; }
			set { textAnchor = value; }
		}

		public TextAlignment alignment
		{
			get { return textAlignment; }
			set { textAlignment = value; }
		}

		public FontStyle fontStyle
		{
			get { return style; }
			set { style = value; }
		}

		public bool richText
		{
			get { return rich; }
			set { rich = value; }
		}

		public float tabSize
		{
			get { return tab; }
			set { tab = value; }
		}

		// The size the text is drawn at.
		internal int EffectiveFontSize()
		{
			if (size > 0)
				return size;
			return textFont != null ? textFont.fontSize : 16;
		}

		// The text's box: its size estimated from the text and font size, its anchor point at the
		// object's viewport position plus the pixel offset.
		internal override Rect ScreenRect()
		{
			// Only the character count and the line count size the box here. Style, alignment and
			// tab size change nothing, unlike Unity, which measures the font's glyphs.
			Vector2 box = TextMeasure.Size(shownText, rich, EffectiveFontSize(), spacing);
			Vector2 corner = TextMeasure.Place(ScreenAnchor() + offset, box, textAnchor);
			return new Rect(corner.x, corner.y, box.x, box.y);
		}
	}

	public class GUITexture : GUIElement
	{
		Texture shownTexture;
		// Unity's neutral GUITexture colour: half grey and half alpha draw the texture as it is.
		Color tint = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		Rect inset;

		public Texture texture
		{
			get { return shownTexture; }
			set { shownTexture = value; }
		}

		public Color color
		{
			get { return tint; }
			set { tint = value; }
		}

		// Pixels added to the box the object's position and scale give.
		public Rect pixelInset
		{
			get { return inset; }
			set { inset = value; }
		}

		// As in Unity: the object's scale gives a size in screen fractions, centred on its viewport
		// position; the pixel inset moves and grows that box (a GUI texture object has scale 0 when
		// only the inset sizes it).
		internal override Rect ScreenRect()
		{
			Vector2 p = ScreenAnchor();
			Vector3 scale = transform == null ? Vector3.zero : transform.localScale;
			float w = scale.x * Screen.width, h = scale.y * Screen.height;
			return new Rect(p.x - w * 0.5f + inset.x, p.y - h * 0.5f + inset.y, w + inset.width, h + inset.height);
		}
	}
}
