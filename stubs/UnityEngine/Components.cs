// Stand-in for the Unity engine (which can't be had here): the built-in components the game's
// scripts call. Rendering and animation only keep their values; sounds print the clip's name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material
	{
		public Color color = Color.white;
		public readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		internal Material Copy()
		{
			Material m = new Material();
			m.color = color;
			foreach (KeyValuePair<string, Texture> kv in textures) m.textures[kv.Key] = kv.Value;
			return m;
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override Component Copy()
		{
			Renderer r = (Renderer)base.Copy();
			r.material = material.Copy();
			return r;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool freezeRotation;
		public float drag;

		// Moves by the velocity under gravity and drag, and comes to rest on the pitch (y 0).
		internal void Step(Collider own)
		{
			float dt = Time.deltaTime;
			Vector3 v = velocity;
			if (useGravity) v.y -= 9.81f * dt;
			v = v / (1 + drag * dt);
			Vector3 p = transform.position + v * dt;
			float rest = own is SphereCollider ? ((SphereCollider)own).radius : 0;
			// Only this floor at the body's resting height stops it; unlike Unity, a rigidbody
			// here passes through other colliders and never bounces.
			if (p.y < rest)
			{
				p.y = rest;
				if (v.y < 0) v.y = 0;
			}
			velocity = v;
			transform.position = p;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center;

		internal Vector3 worldCenter { get { return transform.position + transform.rotation * center; } }

		// Boxes stay axis-aligned; a sphere is tested against a box by its nearest point.
		internal bool Overlaps(Collider other)
		{
			if (this is BoxCollider && other is SphereCollider) return other.Overlaps(this);
			if (this is SphereCollider && other is SphereCollider)
				return (worldCenter - other.worldCenter).magnitude < ((SphereCollider)this).radius + ((SphereCollider)other).radius;
			Vector3 min, max;
			((BoxCollider)other).Bounds(out min, out max);
			if (this is SphereCollider)
			{
				Vector3 c = worldCenter;
				Vector3 nearest = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
				return (c - nearest).magnitude < ((SphereCollider)this).radius;
			}
			Vector3 min2, max2;
			((BoxCollider)this).Bounds(out min2, out max2);
			return min.x < max2.x && min2.x < max.x && min.y < max2.y && min2.y < max.y && min.z < max2.z && min2.z < max.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			min = worldCenter - size / 2;
			max = worldCenter + size / 2;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class CharacterController : Collider
	{
		public Vector3 velocity;

		public void Move(Vector3 motion)
		{
			// Moves straight through colliders, whereas Unity's CharacterController stops at them.
			transform.position = transform.position + motion;
			velocity = motion / Time.deltaTime;
		}

		// Moves along the ground at the given speed per second.
		public bool SimpleMove(Vector3 speed)
		{
			// Unlike Unity, no gravity is applied, and true is always returned rather than whether
			// the controller is grounded.
			Move(new Vector3(speed.x, 0, speed.z) * Time.deltaTime);
			return true;
		}
	}

	public class Animation : Behaviour
	{
		public string playing;

		public bool Play(string animation)
		{
			// Always returns true, even for a clip the object lacks, whereas Unity's Play returns
			// false.
			playing = animation;
			return true;
		}
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetFloat(string name, float value) { floats[name] = value; }
		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;

		public void PlayOneShot(AudioClip clip) { Debug.Log("sound: " + clip.name); }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}
}
