// Stand-in for the Unity engine: time, input, logging, the application, and the rendering,
// sound and animation types the game names. No pixels are drawn and no sound is played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at 0.05 in this stub. In Unity it is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.05f; } }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { None, Tab, S }

	public static class Input
	{
		internal static HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> s_previous = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_held.Contains(key) && !s_previous.Contains(key); }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Application.Report(message, LogType.Log); }
		public static void LogWarning(object message) { Application.Report(message, LogType.Warning); }
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		internal static bool s_quit;

		public static bool isEditor { get { return false; } }
		/// <summary>Stand-in only: set when the game has called Quit; the host then stops.</summary>
		public static bool hasQuit { get { return s_quit; } }
		public static string persistentDataPath { get; set; } = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "UnityQuestGame");

		public static void Quit() { s_quit = true; }

		internal static void Report(object message, LogType type)
		{
			logMessageReceived?.Invoke(message == null ? "Null" : message.ToString(), string.Empty, type);
		}
	}

	public static class SystemInfo
	{
		public static bool supportsImageEffects { get { return true; } }
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public int pixelWidth = 1920;
		public int pixelHeight = 1080;
		public RenderTexture targetTexture;

		public float aspect { get { return pixelWidth / (float)pixelHeight; } }

		public static Camera main
		{
			get
			{
				// Returns the first enabled camera on an active object. Unity returns the enabled
				// camera tagged MainCamera.
				foreach (var obj in Engine.s_objects)
				{
					var camera = obj.GetComponent<Camera>();
					if (camera != null && camera.enabled && obj.activeInHierarchy)
					{
						return camera;
					}
				}
				return null;
			}
		}

		public Vector3 ViewportToWorldPoint(Vector3 point)
		{
			return transform.position + new Vector3((point.x - 0.5f) * 2f * orthographicSize * aspect, (point.y - 0.5f) * 2f * orthographicSize, point.z);
		}
	}

	public class Renderer : Component
	{
		/// <summary>Stand-in: what the scene's art would give, set by whoever builds the scene.</summary>
		public Bounds bounds { get; set; }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
		public FilterMode filterMode { get; set; }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }

	public class RenderTexture : Texture
	{
		/// <summary>Stand-in only: what was last blitted into this texture, and through which material.</summary>
		public RenderTexture blitSource;
		public Material blitMaterial;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			filterMode = FilterMode.Bilinear;
		}

		/// <summary>
		/// Always a new texture, and releasing does nothing. Unity pools temporary textures for
		/// reuse.
		/// </summary>
		public static RenderTexture GetTemporary(int width, int height, int depth) { return new RenderTexture(width, height, depth); }
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	public static class Graphics
	{
		public static void Blit(RenderTexture source, RenderTexture dest) { Blit(source, dest, null); }

		public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
		{
			if (dest != null)
			{
				dest.blitSource = source;
				dest.blitMaterial = mat;
			}
		}
	}

	public class Shader : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();

		public Material(Shader shader) { this.shader = shader; }

		public Shader shader { get; set; }
		public void SetFloat(string name, float value) { m_floats[name] = value; }
		public float GetFloat(string name) { float value; m_floats.TryGetValue(name, out value); return value; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
	}

	public class Animation : Behaviour
	{
		public string clip;

		public bool Play() { return Play(clip); }
		public bool Play(string animation) { clip = animation; return true; }
	}

	public class PropertyAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}
}

namespace UnityEngine.UI { }

namespace UnityEngine.Events { }
