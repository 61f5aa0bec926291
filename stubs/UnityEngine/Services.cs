// Stand-in for the Unity engine: time, input, screen, GUI, application, web and resources, as the
// host sets them; nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; private set; }
		internal static float fixedTime;

		internal static void Reset()
		{
			time = deltaTime = timeSinceLevelLoad = fixedTime = 0;
			timeScale = 1;
			frameCount = 0;
		}

		internal static void Advance(float step)
		{
			deltaTime = step * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			frameCount++;
		}
	}

	public static class Random
	{
		internal static System.Random generator = new System.Random(0);

		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned, while Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { None, Space, Return, Escape, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public static class Input
	{
		static bool down, held, up;
		internal static List<Touch> touchList = new List<Touch>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }
		public static string inputString { get; internal set; }
		/// <summary>
		/// A touch here lasts one frame in phase Began, because Input.Clear drops it at the next
		/// frame. Unity reports a held finger each frame through Moved or Stationary until Ended.
		/// </summary>
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static int touchCount { get { return touchList.Count; } }

		/// <summary>
		/// Only the left button (0) is ever pressed here; Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		/// What lasts one frame goes; the mouse stays where it is and stays held.
		internal static void Clear()
		{
			down = up = false;
			touchList.Clear();
			keys.Clear();
			inputString = string.Empty;
		}

		internal static void SetMouse(Vector2 position, bool press, bool release)
		{
			mousePosition = position;
			down = press;
			up = release;
			held = press || held && !release;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string persistentDataPath { get; internal set; }
		public static int targetFrameRate { get; set; }
		public static NetworkReachability internetReachability { get; set; }

		public static void OpenURL(string url)
		{
			Host.OpenedURLs.Add(url);
			Debug.Log("OpenURL " + url);
		}

		public static void LoadLevelAdditive(string name) { Host.LoadScene(name); }
	}

	public static class Debug
	{
		/// <summary>
		/// Fixed true here; Unity gives false in a release build.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message)
		{
			Host.Log.Add("" + message);
			Console.WriteLine(message);
		}
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public enum EventType { Layout, Repaint }

	/// The GUI event OnGUI is called for: the stand-in calls it once a frame, as the repaint.
	public sealed class Event
	{
		public static readonly Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	public static class GUI
	{
		public static Color color { get; set; }

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill, true, 0); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			Host.Gui.Add(string.Format("texture {0} alpha {1:0.00}", image.name, color.a));
		}

		public static string TextField(Rect position, string text)
		{
			if (Input.inputString != string.Empty)
				text = Input.inputString;
			Host.Gui.Add("textfield " + text);
			return text;
		}

		/// True when the mouse is released inside the button; GUI rows count from the top.
		public static bool Button(Rect position, string text)
		{
			Host.Gui.Add(string.Format("button {0} at {1:0} {2:0}", text, position.x + position.width / 2, Screen.height - position.y - position.height / 2));
			// Unity also requires the press to begin on the button; here a release inside counts
			// after a press anywhere.
			return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// Reads file addresses at once and web addresses with .NET's own client.
	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<string> download;

		public WWW(string url)
		{
			Uri uri = new Uri(url);
			if (!uri.IsFile)
				download = client.GetStringAsync(uri);
			else if (File.Exists(uri.LocalPath))
				download = Task.FromResult(File.ReadAllText(uri.LocalPath));
			else
				download = Task.FromException<string>(new FileNotFoundException("Couldn't open file " + uri.LocalPath));
		}

		public bool isDone { get { return download.IsCompleted; } }
		public string text { get { return download.Status == TaskStatus.RanToCompletion ? download.Result : string.Empty; } }
		public string error { get { return download.IsFaulted ? download.Exception.InnerException.Message : null; } }
	}

	public static class Resources
	{
		/// A blank placeholder named by its path: the art is not shipped here.
		public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		/// The front-most active box on the ray, the one met first.
		public static RaycastHit2D GetRayIntersection(Ray ray)
		{
			RaycastHit2D hit = new RaycastHit2D();
			float nearest = float.MaxValue;
			foreach (GameObject go in Host.objects)
			{
				BoxCollider2D box = go.GetComponent<BoxCollider2D>();
				if (!box || !box.enabled || !go.activeInHierarchy)
					continue;
				Vector3 center = go.transform.TransformPoint(box.center);
				float t = (center.z - ray.origin.z) / ray.direction.z;
				Vector3 p = ray.origin + ray.direction * t;
				Vector3 half = Vector3.Scale(go.transform.lossyScale, box.size) / 2;
				if (t >= 0 && t < nearest && Mathf.Abs(p.x - center.x) <= Mathf.Abs(half.x) && Mathf.Abs(p.y - center.y) <= Mathf.Abs(half.y))
				{
					nearest = t;
					hit.collider = box;
				}
			}
			return hit;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}
}
