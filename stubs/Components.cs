// Stand-in for the Unity engine (a host that is not rebuilt here): the built-in components that
// the scripts in src/ use. Plain state and arithmetic; no renderer, no contact solver.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag = 0.05f, maxAngularVelocity = 7;
		public bool useGravity = true, isKinematic;
		/// <summary>
		/// Never read by Step in this stub, so FreezeRotation does not keep the body from turning,
		/// unlike Unity.
		/// </summary>
		public RigidbodyConstraints constraints;

		Vector3 Change(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: return f / mass * Time.deltaTime;
				case ForceMode.Acceleration: return f * Time.deltaTime;
				case ForceMode.Impulse: return f / mass;
				default: return f;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.rotation * force, mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { angularVelocity += Change(torque, mode); }
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - transform.position, force), mode);
		}

		// The rigidbody step: gravity, drag, the angular clamp, then motion.
		internal void Step(float dt)
		{
			if (isKinematic)
				return;
			if (useGravity)
				velocity += new Vector3(0, -9.81f, 0) * dt;
			velocity = velocity * Mathf.Clamp01(1 - drag * dt);
			angularVelocity = angularVelocity * Mathf.Clamp01(1 - angularDrag * dt);
			if (angularVelocity.magnitude > maxAngularVelocity)
				angularVelocity = angularVelocity.normalized * maxAngularVelocity;
			transform.position += velocity * dt;
			float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (angle > 0)
				transform.rotation = Quaternion.AngleAxis(angle, angularVelocity) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	// An axis-aligned box from its object's position and scale.
	public class BoxCollider : Collider { }

	public class Material
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override Component Clone()
		{
			Renderer copy = (Renderer)base.Clone();
			copy.material = new Material { color = material.color, mainTextureOffset = material.mainTextureOffset };
			return copy;
		}
	}

	public class LineRenderer : Renderer
	{
		List<Vector3> points = new List<Vector3>();
		public void SetPosition(int index, Vector3 position)
		{
			while (points.Count <= index)
				points.Add(Vector3.zero);
			points[index] = position;
		}
		public Vector3 GetPosition(int index) { return points[index]; }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
	}

	public class Animation : Behaviour
	{
		// The clip last asked for.
		public string clip;
		/// <summary>
		/// Only records the name; nothing is animated, unlike Unity, which plays the clip.
		/// </summary>
		public void Play(string animation, PlayMode mode) { clip = animation; }
	}

	[RequireComponent(typeof(Rigidbody))]
	public class HingeJoint : Component
	{
		/// <summary>
		/// Only stored; the stub joins nothing, whereas Unity's joint holds the two bodies
		/// together.
		/// </summary>
		public Rigidbody connectedBody;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.scene.Find(o => o.live && o.tag == "MainCamera" && o.GetComponent<Camera>() != null);
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
		public static Camera mainCamera { get { return main; } }

		// A point at distance p.z in front of the camera, through the screen point, for a 60 degree view.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// The view is fixed at 60 degrees here; Unity uses the camera's fieldOfView.
			float half = p.z * 0.57735f / (Screen.height / 2f);
			return transform.position + transform.rotation * new Vector3((p.x - Screen.width / 2f) * half, (p.y - Screen.height / 2f) * half, p.z);
		}
	}

	public class Light : Behaviour { }
	public class Texture : Object { }
	public class Texture2D : Texture { }

	public struct ContactPoint
	{
		public Vector3 point;
	}

	// Built by the host, which sends it with OnCollisionEnter.
	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public Collision(Collider collider, Vector3 point)
		{
			this.collider = collider;
			contacts = new[] { new ContactPoint { point = point } };
		}
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}
}
