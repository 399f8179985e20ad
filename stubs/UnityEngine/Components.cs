// Stand-in for Unity's built-in components and small types (UnityEngine): no drawing, sound or real
// physics; each keeps what the scripts set and answers what they ask.
using System;

namespace UnityEngine
{
	/// <summary>Perspective, vertical field of view, looking along its transform's rotation.</summary>
	public class Camera : Component
	{
		public float fieldOfView = 60;

		/// <summary>The active camera on an object tagged "MainCamera".</summary>
		public static Camera main => (Camera)GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent(typeof(Camera));

		float HalfHeight => (float)Math.Tan(fieldOfView * Math.PI / 360);
		float Aspect => (float)Screen.width / Screen.height;

		public Ray ScreenPointToRay(Vector3 position)
		{
			var view = new Vector3((2 * position.x / Screen.width - 1) * HalfHeight * Aspect, (2 * position.y / Screen.height - 1) * HalfHeight, 1);
			return new Ray(transform.position, transform.rotation * view.normalized);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 view = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((view.x / view.z / (HalfHeight * Aspect) + 1) * Screen.width / 2, (view.y / view.z / HalfHeight + 1) * Screen.height / 2, view.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin; this.direction = direction;
		}
	}

	public class AudioSource : Component
	{
		public float pitch = 1;
		public bool isPlaying;

		public void Play() => isPlaying = true;
	}

	public class ParticleSystem : Component
	{
		public float duration = 5;
		public bool enableEmission = true;
		public int particleCount;

		public void Emit(int count) => particleCount += count;
	}

	public class TrailRenderer : Component
	{
		public float time = 5;
	}

	public class LineRenderer : Component
	{
		public Vector3[] positions = new Vector3[0];

		public void SetVertexCount(int count) => Array.Resize(ref positions, count);

		public void SetPosition(int index, Vector3 position) => positions[index] = position;
	}

	/// <summary>What touches or is pointed at: a sphere around the object's position.</summary>
	public class SphereCollider : Component
	{
		public float radius = 0.5f;
	}

	/// <summary>With one on either object, two overlapping colliders send OnTriggerEnter.</summary>
	public class Rigidbody : Component
	{
	}

	public class Texture2D : Object
	{
	}

	public static class Cursor
	{
		public static Texture2D texture;

		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Cursor.texture = texture;
	}

	public enum CursorMode { Auto, ForceSoftware }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum Space { World, Self }

	public class ExecuteInEditModeAttribute : Attribute
	{
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
