// Stand-in for UnityEngine (Unity engine): the art assets the scripts hold: Texture, Texture2D,
// Material, Font and Sprite. Nothing is drawn: they keep their sizes, colours and names.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		// A blank texture is 64 x 64 pixels.
		internal int pixelWidth = 64;
		internal int pixelHeight = 64;

		public virtual int width
		{
			get { return pixelWidth; }
			set { pixelWidth = value; }
		}

		public virtual int height
		{
			get { return pixelHeight; }
			set { pixelHeight = value; }
		}
	}

	public class Texture2D : Texture
	{
		public Texture2D() : this(64, 64)
		{
		}

		public Texture2D(int width, int height)
		{
			if (width < 0 || height < 0)
				throw new ArgumentException("Texture dimensions can't be negative.");
			pixelWidth = width;
			pixelHeight = height;
		}
	}

	public class Material : Object
	{
		Color materialColor = Color.white;
		Texture texture;

		public Material()
		{
		}

		// A copy of source: same colour and texture, same name.
		public Material(Material source)
		{
			if (source == null)
				throw new ArgumentNullException("source");
			materialColor = source.materialColor;
			texture = source.texture;
			name = source.name;
		}

		// The main colour (the shader's _Color).
		public Color color
		{
			get { return materialColor; }
			set { materialColor = value; }
		}

		public Texture mainTexture
		{
			get { return texture; }
			set { texture = value; }
		}
	}

	public class Font : Object
	{
		int defaultSize = 16;
		Material fontMaterial;

		public Font()
		{
		}

		public Font(string name)
		{
			this.name = name;
		}

		// The size text is drawn at when a GUIText or Text asks for size 0.
		public int fontSize
		{
			get { return defaultSize; }
			set { defaultSize = value > 0 ? value : 16; }
		}

		public Material material
		{
			get { return fontMaterial; }
			set { fontMaterial = value; }
		}
	}

	// A rectangle of a texture drawn as a 2D image. A blank sprite is 100 x 100 pixels at 100 pixels
	// per unit (one world unit square) with its pivot in the middle.
	public class Sprite : Object
	{
		Texture2D spriteTexture;
		Rect pixelRect = new Rect(0, 0, 100, 100);
		Vector2 normalizedPivot = new Vector2(0.5f, 0.5f);
		float unitPixels = 100;

		Sprite()
		{
		}

		// pivot is relative to the rect: (0,0) bottom left, (1,1) top right.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			if (pixelsPerUnit <= 0)
				throw new ArgumentException("pixelsPerUnit must be set to a positive non-zero value.");
			Sprite s = new Sprite();
			s.spriteTexture = texture;
			s.pixelRect = rect;
			s.normalizedPivot = pivot;
			s.unitPixels = pixelsPerUnit;
			if (texture != null)
				s.name = texture.name;
			return s;
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100);
		}

		public Texture2D texture
		{
			get { return spriteTexture; }
		}

		// Where in the texture the sprite is, in pixels.
		public Rect rect
		{
			get { return pixelRect; }
		}

		public Rect textureRect
		{
			get { return pixelRect; }
		}

		// The pivot in pixels from the rect's bottom left corner.
		public Vector2 pivot
		{
			get { return new Vector2(normalizedPivot.x * pixelRect.width, normalizedPivot.y * pixelRect.height); }
		}

		public float pixelsPerUnit
		{
			get { return unitPixels; }
		}

		// The sprite's box in its own space (world units, the pivot at the origin).
		public Bounds bounds
		{
			get
			{
				float w = pixelRect.width / unitPixels, h = pixelRect.height / unitPixels;
				Vector3 center = new Vector3((0.5f - normalizedPivot.x) * w, (0.5f - normalizedPivot.y) * h, 0);
				return new Bounds(center, new Vector3(w, h, 0));
			}
		}
	}
}
