// Stand-in for the engine's built-in components and assets (renderers, sprites, materials, animators,
// audio, text, particles, colliders, camera), written for this project from the calls in src/. They keep
// what is set and read it back; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }

		/// <summary>A blank sprite: one unit square scaled by the transform, centred on it.</summary>
		public Bounds bounds { get { return Engine.UnitBounds(go.tr); } }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = new Color(1, 1, 1, 1);
		public Sprite sprite { get; set; }
	}

	public class MeshRenderer : Renderer { }

	public sealed class Sprite : Object { }

	public class Texture : Object { }

	public sealed class Texture2D : Texture { }

	public sealed class Shader : Object
	{
		/// <summary>
		/// Always gives a new shader with that name, unlike Unity, which gives null when no shader
		/// of that name exists.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Material(Shader shader) { this.shader = shader; }
		public Shader shader { get; set; }
		public void SetFloat(string name, float value) { floats[name] = value; }
	}

	public class Animator : Behaviour
	{
		internal Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed { get; set; } = 1;
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }

		/// <summary>Kept as a set bool: there are no state machines here to consume it.</summary>
		public void SetTrigger(string name) { parameters[name] = true; }
	}

	public sealed class AnimationState
	{
		public float speed { get; set; } = 1;
	}

	public sealed class Animation : Behaviour
	{
		internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public bool isPlaying { get; private set; }
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		public bool Play() { return isPlaying = true; }
		/// <summary>
		/// The clip name is ignored and true is always returned; Unity returns false when the clip
		/// is missing.
		/// </summary>
		public bool Play(string animation) { return isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public sealed class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public float time { get; set; }
		public void Play() { isPlaying = true; }
		public void PlayDelayed(float delay) { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; time = 0; }
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = new Color(1, 1, 1, 1);
	}

	public sealed class ParticleSystem : Component
	{
		public struct Particle { }

		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// The particles are ignored here, unlike Unity, which sets them on the system.
		/// </summary>
		public void SetParticles(Particle[] particles, int size) { }
	}

	public class Collider2D : Behaviour
	{
		public Bounds bounds { get { return Engine.UnitBounds(go.tr); } }
	}

	public sealed class BoxCollider2D : Collider2D { }

	public sealed class CircleCollider2D : Collider2D { }

	public sealed class Camera : Behaviour
	{
		float? fixedAspect;
		public float orthographicSize { get; set; } = 5;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

		/// <summary>Width over height of the camera's part of the screen unless set.</summary>
		public float aspect
		{
			get { return fixedAspect ?? rect.width * Screen.width / (rect.height * Screen.height); }
			set { fixedAspect = value; }
		}

		/// <summary>The first live camera; an orthographic "Main Camera" at the origin when the scene has none.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects)
					foreach (Component c in g.components)
						if (c is Camera cam && !cam.destroyed) return cam;
				// Unity gives null when no camera is tagged MainCamera; here an object of that
				// name is found or made and given a Camera.
				return GameObject.Find("Main Camera").GetComponent<Camera>();
			}
		}

		/// <summary>
		/// The camera's rotation is ignored here, unlike Unity.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - go.tr.position;
			float h = rect.height * Screen.height, w = rect.width * Screen.width;
			return new Vector3(rect.x * Screen.width + w / 2 + d.x * w / (2 * orthographicSize * aspect),
				rect.y * Screen.height + h / 2 + d.y * h / (2 * orthographicSize), d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = rect.height * Screen.height, w = rect.width * Screen.width;
			return go.tr.position + new Vector3((position.x - rect.x * Screen.width - w / 2) * 2 * orthographicSize * aspect / w,
				(position.y - rect.y * Screen.height - h / 2) * 2 * orthographicSize / h, position.z);
		}
	}
}
