// Stand-in for UnityEngine (Unity engine): Camera. Nothing is drawn; a camera maps between world,
// viewport and screen space from its transform (orthographic or perspective), and the renderers
// ask it what it sees.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// Every camera made, in the order they were made (Camera.main is the first live one).
		static readonly List<Camera> cameras = new List<Camera>();

		bool isOrthographic = true;
		float halfHeight = 5;
		float verticalFieldOfView = 60;
		float near = 0.3f;
		float far = 1000;
		float fixedAspect;
		bool hasFixedAspect;
		Rect viewportRect = new Rect(0, 0, 1, 1);
		Color background = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0);
		float drawOrder;

		public Camera()
		{
			cameras.Add(this);
		}

		// The first enabled camera on an active object tagged "MainCamera"; null when there is none.
		public static Camera main
		{
			get
			{
				cameras.RemoveAll(c => c.destroyed);
				foreach (Camera c in cameras)
					if (c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy && c.gameObject.CompareTag("MainCamera"))
						return c;
				return null;
			}
		}

		// Every enabled camera on an active object.
		public static Camera[] allCameras
		{
			get
			{
				cameras.RemoveAll(c => c.destroyed);
				List<Camera> live = new List<Camera>();
				foreach (Camera c in cameras)
					if (c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy)
						live.Add(c);
				return live.ToArray();
			}
		}

		public bool orthographic
		{
			get { return isOrthographic; }
			set { isOrthographic = value; }
		}

		// Half the height of the view in world units (orthographic).
		public float orthographicSize
		{
			get { return halfHeight; }
			set { halfHeight = value; }
		}

		// Vertical field of view in degrees (perspective).
		public float fieldOfView
		{
			get { return verticalFieldOfView; }
			set { verticalFieldOfView = Mathf.Clamp(value, 0.00001f, 179f); }
		}

		public float nearClipPlane
		{
			get { return near; }
			set { near = value; }
		}

		public float farClipPlane
		{
			get { return far; }
			set { far = value; }
		}

		public float depth
		{
			get { return drawOrder; }
			set { drawOrder = value; }
		}

		public Color backgroundColor
		{
			get { return background; }
			set { background = value; }
		}

		// Width over height of the camera's part of the screen, unless set.
		public float aspect
		{
			get
			{
				if (hasFixedAspect)
					return fixedAspect;
				float h = pixelHeight;
				return h > 0 ? pixelWidth / h : 1;
			}
			set
			{
				fixedAspect = value;
				hasFixedAspect = true;
			}
		}

		public void ResetAspect()
		{
			hasFixedAspect = false;
		}

		// The part of the screen the camera draws into, in viewport units (0..1).
		public Rect rect
		{
			get { return viewportRect; }
			set { viewportRect = value; }
		}

		// The same in pixels.
		public Rect pixelRect
		{
			get
			{
				return new Rect(viewportRect.x * Screen.width, viewportRect.y * Screen.height,
					viewportRect.width * Screen.width, viewportRect.height * Screen.height);
			}
		}

		public int pixelWidth
		{
			get { return (int)Math.Round(viewportRect.width * Screen.width); }
		}

		public int pixelHeight
		{
			get { return (int)Math.Round(viewportRect.height * Screen.height); }
		}

		// Half the view's width and height at a distance in front of the camera.
		Vector2 HalfView(float distance)
		{
			float h = isOrthographic ? halfHeight : distance * (float)Math.Tan(verticalFieldOfView * 0.5f * Math.PI / 180);
			return new Vector2(h * aspect, h);
		}

		// Viewport: (0,0) bottom left and (1,1) top right of the view, z the distance in front of
		// the camera in world units.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
			Vector2 half = HalfView(local.z);
			float vx = half.x == 0 ? 0.5f : local.x / (2 * half.x) + 0.5f;
			float vy = half.y == 0 ? 0.5f : local.y / (2 * half.y) + 0.5f;
			return new Vector3(vx, vy, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Transform t = transform;
			Vector2 half = HalfView(position.z);
			Vector3 local = new Vector3((position.x - 0.5f) * 2 * half.x, (position.y - 0.5f) * 2 * half.y, position.z);
			return t.position + t.rotation * local;
		}

		// Screen: pixels from the bottom left of the screen, z the distance in front of the camera.
		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect p = pixelRect;
			float vx = p.width == 0 ? 0 : (position.x - p.x) / p.width;
			float vy = p.height == 0 ? 0 : (position.y - p.y) / p.height;
			return new Vector3(vx, vy, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		// True when the box overlaps the view: its corners, seen from the camera, cover part of the
		// viewport. An orthographic camera sees at every depth (2D); a perspective one only in front
		// of its near plane.
		internal bool Sees(Bounds box)
		{
			if (transform == null)
				return false;
			Vector3 lo = box.min, hi = box.max;
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			bool inFront = false;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z);
				Vector3 v = WorldToViewportPoint(corner);
				if (!isOrthographic && v.z < near)
					continue;
				inFront = true;
				minX = Math.Min(minX, v.x);
				minY = Math.Min(minY, v.y);
				maxX = Math.Max(maxX, v.x);
				maxY = Math.Max(maxY, v.y);
			}
			return inFront && minX <= 1 && maxX >= 0 && minY <= 1 && maxY >= 0;
		}
	}
}
