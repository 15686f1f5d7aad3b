// Stand-in for the engine's small services: Debug and print to standard output, Input as the
// example's commands hold it, Application, Screen, Time, and the attributes scripts carry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		// Where log lines go; standard output unless a test listens.
		public static System.IO.TextWriter Output = Console.Out;
		public static void Log(object message) => Output.WriteLine(message?.ToString() ?? "Null");
	}

	public enum KeyCode { None, Escape, LeftShift, RightShift, Space, Return, Tab, Mouse0, Mouse1, Mouse2 }

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> heldnext = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		// The example's commands: a key or button held for the coming frame (down in it).
		public static void Press(KeyCode k) { held.Add(k); pressed.Add(k); }
		internal static void Clear() { held.Clear(); pressed.Clear(); heldnext.Clear(); mousePosition = Vector3.zero; }
		internal static void EndFrame() { held.Clear(); pressed.Clear(); }

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
		public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => pressed.Contains(KeyCode.Mouse0 + button);
	}

	public static class Application
	{
		public static bool isPlaying => World.running;
		public static void Quit() { Debug.Log("Application.Quit"); EngineLoop.QuitRequested = true; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Time
	{
		// The simulated clock's fixed frame step.
		public static float deltaTime => World.deltatime;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponentAttribute : Attribute
	{
		public RequireComponentAttribute(Type t) { }
	}
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenuAttribute : Attribute
	{
		public readonly string menuItem;
		public ContextMenuAttribute(string name) { menuItem = name; }
	}
	public sealed class ExecuteInEditModeAttribute : Attribute { }
	public sealed class HideInInspector : Attribute { }
	public sealed class SerializeField : Attribute { }
}

// The namespace scripts import for the engine's UI types; they use none of them.
namespace UnityEngine.UI
{
	internal static class UINamespace { }
}
