// Stand-in for the engine's components: Component, Behaviour (enabled), MonoBehaviour (coroutines),
// Transform (positions and scales through the parents, no rotation maths), an orthographic Camera,
// AudioSource and Animation that keep time over game time and print what they play, and the plain
// ParticleSystem, Light and BoxCollider holders.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		internal Component()
		{
		}

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner == null ? null : owner.transform; } }

		public override string name
		{
			get { return owner == null ? "" : owner.name; }
			set
			{
				if (owner != null)
				{
					owner.name = value;
				}
			}
		}

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(false); }

		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		internal Behaviour()
		{
		}

		// For scripts: OnEnable / OnDisable when this changes on an awoken script of an active object.
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value)
				{
					return;
				}
				enabledFlag = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && !destroyed)
				{
					if (value)
					{
						Engine.Enable(mb);
					}
					else
					{
						Engine.Disable(mb);
					}
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool live;
		internal bool started;

		public MonoBehaviour()
		{
		}

		// Runs the first step at once; null (and an error) when the object is inactive.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				return null;
			}
			if (destroyed || owner == null || !owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(routine, this);
			Engine.coroutines.Add(co);
			Engine.Step(co);
			return co;
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public sealed class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		internal Transform()
		{
		}

		// Local values are kept; the activation of the moved tree may change.
		public Transform parent
		{
			get { return parentTransform; }
			// Unlike Unity, whose parent setter keeps the world position, rotation and scale by
			// changing the local values, this stub leaves the local values as they are, so the
			// object's world position follows the new parent.
			set
			{
				if (ReferenceEquals(value, parentTransform) || ReferenceEquals(value, this))
				{
					return;
				}
				bool was = owner.activeInHierarchy;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
					if (value.owner.asset && !owner.asset)
					{
						Engine.MarkAsset(owner);
						return;
					}
				}
				if (was != owner.activeInHierarchy)
				{
					Engine.ActivationChanged(owner, !was);
				}
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// Unlike Unity, which also applies the rotations of the transform and its parents, this
		/// stub uses only position and scale, here and in position, so any localRotation has no
		/// effect.
		/// </summary>
		public Vector3 TransformPoint(Vector3 point)
		{
			return position + Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 s = lossyScale;
			Vector3 d = point - position;
			return new Vector3(s.x != 0f ? d.x / s.x : 0f, s.y != 0f ? d.y / s.y : 0f, s.z != 0f ? d.z / s.z : 0f);
		}
	}

	// Orthographic: world = position + (screen point - centre of the camera's viewport) * units per pixel,
	// with 2 * orthographicSize world units over pixelHeight pixels.
	public sealed class Camera : Behaviour
	{
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		/// <summary>
		/// Unity's default orthographic size is 5; this stub starts at 384.
		/// </summary>
		public float orthographicSize { get; set; } = 384f;

		internal Camera()
		{
		}

		public int pixelWidth { get { return (int)Math.Round(rect.width * Screen.width); } }
		public int pixelHeight { get { return (int)Math.Round(rect.height * Screen.height); } }

		float UnitsPerPixel { get { return pixelHeight > 0 ? 2f * orthographicSize / pixelHeight : 0f; } }
		Vector2 Centre { get { return new Vector2(rect.x * Screen.width + pixelWidth / 2f, rect.y * Screen.height + pixelHeight / 2f); } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float k = UnitsPerPixel;
			Vector2 c = Centre;
			Vector3 pos = transform.position;
			return new Vector3(pos.x + (p.x - c.x) * k, pos.y + (p.y - c.y) * k, pos.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			float k = UnitsPerPixel;
			Vector2 c = Centre;
			Vector3 pos = transform.position;
			if (k == 0f)
			{
				return new Vector3(c.x, c.y, w.z - pos.z);
			}
			return new Vector3((w.x - pos.x) / k + c.x, (w.y - pos.y) / k + c.y, w.z - pos.z);
		}

		// The first enabled camera on an active object, in creation order.
		public static Camera main
		{
			// Unlike Unity, where Camera.main returns only a camera tagged MainCamera, this stub
			// checks no tag and returns the first enabled camera it finds.
			get
			{
				foreach (GameObject go in Engine.scene)
				{
					if (!go.destroyed && go.activeInHierarchy)
					{
						foreach (Component c in go.components)
						{
							Camera cam = c as Camera;
							if (cam != null && cam.enabled)
							{
								return cam;
							}
						}
					}
				}
				return null;
			}
		}
	}

	// Plays nothing: Play prints "Sound: <clip name>", isPlaying holds for the clip's length.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		bool playing;
		double playStart;

		internal AudioSource()
		{
		}

		public void Play()
		{
			if (Object.IsNull(clip))
			{
				return;
			}
			if (!enabled || !owner.activeInHierarchy)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			Console.WriteLine("Sound: " + clip.name);
			playing = true;
			playStart = Engine.gameTime;
		}

		public void Stop()
		{
			playing = false;
		}

		public bool isPlaying
		{
			get
			{
				if (!playing || Object.IsNull(clip))
				{
					return false;
				}
				float p = Math.Abs(pitch);
				return p < 1e-6f || Engine.gameTime - playStart + 1e-6 < clip.length / p;
			}
		}
	}

	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public sealed class AnimationState
	{
		internal AnimationClip clip;
		internal bool playing;

		public string name { get; set; }
		public float length { get { return Object.IsNull(clip) ? 0f : clip.length; } }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
	}

	// Named states over clips; a playing state's time moves by deltaTime * speed each frame and it
	// stops at its length going forward or at 0 going back. Disabled: no advance, not playing.
	public sealed class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();
		AnimationClip defaultClip;

		internal Animation()
		{
		}

		public AnimationClip clip
		{
			get { return defaultClip; }
			set { defaultClip = value; }
		}

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			if (Object.IsNull(clip))
			{
				return;
			}
			AnimationState state = this[newName];
			if (state == null)
			{
				state = new AnimationState();
				states.Add(state);
			}
			state.name = newName;
			state.clip = clip;
			state.speed = 1f;
			state.time = 0f;
			if (Object.IsNull(defaultClip))
			{
				defaultClip = clip;
			}
		}

		public bool Play()
		{
			if (Object.IsNull(defaultClip))
			{
				return false;
			}
			AnimationState state = states.Find(s => s.clip == defaultClip);
			if (state == null)
			{
				AddClip(defaultClip, defaultClip.name);
				state = this[defaultClip.name];
			}
			return Play(state);
		}

		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			return Play(state);
		}

		// Other states stop; a state that has run out in its direction starts again from its start.
		bool Play(AnimationState state)
		{
			foreach (AnimationState s in states)
			{
				s.playing = false;
			}
			if (state.speed >= 0f && state.time >= state.length)
			{
				state.time = 0f;
			}
			else if (state.speed < 0f && state.time <= 0f)
			{
				state.time = state.length;
			}
			state.playing = true;
			return true;
		}

		public bool isPlaying
		{
			get { return enabled && owner.activeInHierarchy && states.Exists(s => s.playing); }
		}

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState s in states)
			{
				if (!s.playing)
				{
					continue;
				}
				s.time += deltaTime * s.speed;
				if (s.speed >= 0f && s.time >= s.length)
				{
					s.time = s.length;
					s.playing = false;
				}
				else if (s.speed < 0f && s.time <= 0f)
				{
					s.time = 0f;
					s.playing = false;
				}
			}
		}
	}

	public sealed class ParticleSystem : Component
	{
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public float gravityModifier { get; set; }
		public float duration { get; set; } = 5f;

		internal ParticleSystem()
		{
		}
	}

	public sealed class Light : Behaviour
	{
		public float range { get; set; } = 10f;

		internal Light()
		{
		}
	}

	public sealed class BoxCollider : Component
	{
		public Vector3 size { get; set; } = Vector3.one;

		internal BoxCollider()
		{
		}
	}
}
