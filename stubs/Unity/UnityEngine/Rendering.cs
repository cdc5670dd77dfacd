// Stand-in for UnityEngine (Unity engine): Renderer and SpriteRenderer. Nothing is drawn: a renderer
// knows its world bounds (from its transform and sprite), its sorting, material and colour, and is
// visible while those bounds overlap the main camera's view.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool isEnabled = true;
		string layerName = "Default";
		int order;
		Material shared;
		// The renderer whose own copy `shared` is (the material getter makes one per renderer).
		int materialInstanceOf;

		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; }
		}

		public string sortingLayerName
		{
			get { return layerName; }
			set { layerName = string.IsNullOrEmpty(value) ? "Default" : value; }
		}

		public int sortingOrder
		{
			get { return order; }
			set { order = value; }
		}

		public Material sharedMaterial
		{
			get { return shared; }
			set
			{
				shared = value;
				materialInstanceOf = 0;
			}
		}

		// This renderer's own copy of its material, made on first use, as in Unity.
		public Material material
		{
			get
			{
				if (materialInstanceOf != GetInstanceID())
				{
					Material copy = shared == null ? new Material() : new Material(shared);
					string baseName = shared == null ? "Default-Material" : shared.name;
					copy.name = baseName.EndsWith(" (Instance)") ? baseName : baseName + " (Instance)";
					shared = copy;
					materialInstanceOf = GetInstanceID();
				}
				return shared;
			}
			set { sharedMaterial = value; }
		}

		// The box the renderer covers in world space (its local box through the transform).
		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBounds();
				Transform t = transform;
				if (t == null)
					return local;
				Vector3 lo = local.min, hi = local.max;
				Vector3 first = t.TransformPoint(lo);
				float minX = first.x, minY = first.y, minZ = first.z, maxX = first.x, maxY = first.y, maxZ = first.z;
				for (int i = 1; i < 8; i++)
				{
					Vector3 corner = new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z);
					Vector3 p = t.TransformPoint(corner);
					minX = Math.Min(minX, p.x);
					minY = Math.Min(minY, p.y);
					minZ = Math.Min(minZ, p.z);
					maxX = Math.Max(maxX, p.x);
					maxY = Math.Max(maxY, p.y);
					maxZ = Math.Max(maxZ, p.z);
				}
				return new Bounds(new Vector3((minX + maxX) * 0.5f, (minY + maxY) * 0.5f, (minZ + maxZ) * 0.5f),
					new Vector3(maxX - minX, maxY - minY, maxZ - minZ));
			}
		}

		// The box in the object's own space; a plain renderer has no extent.
		internal virtual Bounds LocalBounds()
		{
			return new Bounds(Vector3.zero, Vector3.zero);
		}

		// True while the renderer is on, its object active, and its bounds overlap the view of
		// Camera.main.
		public bool isVisible
		{
			get
			{
				if (!isEnabled || destroyed || gameObject == null || !gameObject.activeInHierarchy)
					return false;
				Camera camera = Camera.main;
				return camera != null && camera.Sees(bounds);
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		Sprite shownSprite;
		Color tint = Color.white;
		bool mirrorX;
		bool mirrorY;

		public Sprite sprite
		{
			get { return shownSprite; }
			set { shownSprite = value; }
		}

		public Color color
		{
			get { return tint; }
			set { tint = value; }
		}

		public bool flipX
		{
			get { return mirrorX; }
			set { mirrorX = value; }
		}

		public bool flipY
		{
			get { return mirrorY; }
			set { mirrorY = value; }
		}

		// The sprite's box, mirrored when flipped; none without a sprite.
		internal override Bounds LocalBounds()
		{
			if (shownSprite == null)
				return base.LocalBounds();
			Bounds b = shownSprite.bounds;
			Vector3 c = b.center;
			if (mirrorX)
				c.x = -c.x;
			if (mirrorY)
				c.y = -c.y;
			b.center = c;
			return b;
		}
	}
}
