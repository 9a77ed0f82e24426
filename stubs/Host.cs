// Stand-in for the Unity engine (a host that is not rebuilt here): time, input, GUI, saved
// settings, the display, plain box raycasts, and the small player loop that does the host's part.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, realtimeSinceStartup, timeScale = 1;
	}

	public enum KeyCode { Escape = 27, Space = 32 }

	public static class Input
	{
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		// Host side: an axis value, and a key pressed (down this frame, then held) or released.
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (!pressed)
				held.Remove(key);
			else if (held.Add(key))
				down.Add(key);
		}
	}

	public static class GUI
	{
		// The labels drawn in the last frame, for the host to read.
		public static List<string> labels = new List<string>();
		internal static Vector2? click;
		public static void Label(Rect position, string text) { labels.Add(text); }
		public static bool Button(Rect position, string text) { return click.HasValue && position.Contains(click.Value); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
	}

	public static class Application
	{
		public static int loadedLevel;
		public static bool quit;
		internal static int pendingLevel = -1;
		public static void LoadLevel(int index) { pendingLevel = index; }
		public static void Quit() { quit = true; }
	}

	// The stand-in display: a resolution asked for takes effect when the frame is finished.
	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool fullScreen;
		public static Resolution currentResolution = new Resolution { width = 1024, height = 768 };
		public static Resolution[] resolutions = new[] { R(640, 480), R(800, 600), R(1024, 768), R(1280, 720), R(1920, 1080) };
		static Resolution R(int w, int h) { return new Resolution { width = w, height = h }; }
		static Resolution? asked;
		static bool askedFull;
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			if (width <= 0 || height <= 0)
				return;
			asked = R(width, height);
			askedFull = fullscreen;
		}

		internal static void Apply()
		{
			if (asked == null)
				return;
			currentResolution = asked.Value;
			width = currentResolution.width;
			height = currentResolution.height;
			fullScreen = askedFull;
			asked = null;
		}
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		static int level = 3;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Mathf.Clamp(index, 0, 5); }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~4;
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance, layerMask);
		}

		// The nearest box of an active object on the mask within distance; a box the ray starts in is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach (GameObject g in GameObject.scene.Where(o => o.live && (layerMask & (1 << o.layer)) != 0))
				foreach (BoxCollider box in g.components.OfType<BoxCollider>())
				{
					Vector3 c = g.transform.position, s = g.transform.lossyScale;
					float near = float.NegativeInfinity, far = float.PositiveInfinity;
					for (int i = 0; i < 3; i++)
					{
						float lo = c[i] - System.Math.Abs(s[i]) / 2, hi = c[i] + System.Math.Abs(s[i]) / 2;
						if (d[i] == 0)
						{
							if (origin[i] < lo || origin[i] > hi)
								near = float.PositiveInfinity;
							continue;
						}
						float t1 = (lo - origin[i]) / d[i], t2 = (hi - origin[i]) / d[i];
						near = System.Math.Max(near, System.Math.Min(t1, t2));
						far = System.Math.Min(far, System.Math.Max(t1, t2));
					}
					if (near > 0 && near <= far && near <= distance && (hitInfo.collider == null || near < hitInfo.distance))
						hitInfo = new RaycastHit { collider = box, point = origin + d * near, distance = near };
				}
			return hitInfo.collider != null;
		}

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
		{
			return Raycast(start, end - start, (end - start).magnitude, layerMask);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// The host's part: one frame at a time, in the engine's order.
	public static class Host
	{
		internal class Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			int frame;
			float resumeAt;
			public bool Ready { get { return frame < frameCount && Time.time >= resumeAt; } }
			public bool Step()
			{
				if (owner.destroyed || !routine.MoveNext())
					return false;
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				resumeAt = wait == null ? 0 : Time.time + wait.seconds;
				frame = frameCount;
				return true;
			}
		}

		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
		static int frameCount;

		// A snapshot of the scene's components of one kind, so that scripts may add and destroy objects meanwhile.
		static T[] All<T>()
		{
			return GameObject.scene.SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		static bool Runs(MonoBehaviour s) { return !s.destroyed && s.enabled && s.gameObject.live; }

		static void Each(string method)
		{
			foreach (MonoBehaviour s in All<MonoBehaviour>())
				if (s.started && Runs(s))
					s.Call(method, null);
		}

		// Runs one frame of the given real time.
		public static void Frame(float seconds)
		{
			frameCount++;
			Time.realtimeSinceStartup += seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour s in All<MonoBehaviour>())
				if (!s.started && Runs(s))
				{
					s.started = true;
					IEnumerator routine = s.Call("Start", null) as IEnumerator;
					if (routine != null)
						s.StartCoroutine(routine);
				}
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate");
				foreach (Rigidbody body in All<Rigidbody>())
					if (body.gameObject.live)
						body.Step(Time.deltaTime);
			}
			Each("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (c.Ready && !c.Step())
					coroutines.Remove(c);
			GUI.labels.Clear();
			Each("OnGUI");
			GUI.click = null;
			Input.down.Clear();
			Screen.Apply();
			foreach (KeyValuePair<Object, float> d in timedDestroys.ToArray())
				if (Time.time >= d.Value)
				{
					Object.Destroy(d.Key);
					timedDestroys.Remove(d);
				}
			if (Application.pendingLevel >= 0)
			{
				Application.loadedLevel = Application.pendingLevel;
				Application.pendingLevel = -1;
				Clear();
			}
		}

		// Frames of step seconds for the given time, until the game quits.
		public static void Run(float seconds, float step = 0.02f)
		{
			for (float t = step / 2; t < seconds && !Application.quit; t += step)
				Frame(step);
		}

		// A mouse click at (x, y) on the GUI in the next frame.
		public static void ClickGUI(float x, float y) { GUI.click = new Vector2(x, y); }

		static void Clear()
		{
			foreach (GameObject g in GameObject.scene.ToArray())
				g.Drop();
			coroutines.Clear();
			timedDestroys.Clear();
		}

		// A new run: empty scene, time, input, saved settings, display and console as at start.
		public static void Reset()
		{
			Clear();
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Input.axes.Clear();
			Input.held.Clear();
			Input.down.Clear();
			Input.mousePosition = Vector3.zero;
			GUI.labels.Clear();
			PlayerPrefs.values.Clear();
			Application.loadedLevel = 0;
			Application.pendingLevel = -1;
			Application.quit = false;
			Screen.SetResolution(1024, 768, false);
			Screen.Apply();
			QualitySettings.SetQualityLevel(3, true);
			DebugConsole.Clear();
		}
	}
}
