// Part of a plain stand-in for the Unity engine, written for this project from what its scripts call;
// not the engine's code. Nothing is drawn: each OnGUI's textures and labels are kept in Engine.gui.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class GUI
{
	private static readonly Stack<Vector2> groups = new Stack<Vector2>();
	private static Vector2 offset;

	internal static void Begin()
	{
		groups.Clear();
		offset = Vector2.zero;
	}

	// Keeps what was drawn at its screen rect, which it returns.
	internal static Rect Record(Rect rect, Texture texture, string text)
	{
		rect.x += offset.x;
		rect.y += offset.y;
		Engine.gui.Add(new Engine.Drawn { rect = rect, texture = texture, text = text });
		return rect;
	}

	private static bool Pointed(Rect rect, Texture image, bool pressed) => Record(rect, image, null).Contains(Input.pointer) && pressed;

	public static void DrawTexture(Rect position, Texture image) => Record(position, image, null);

	// True on the frame the pointer goes down inside it.
	public static bool Button(Rect position, Texture image, GUIStyle style) => Pointed(position, image, Input.pointerDown);

	// True while the pointer is held down inside it.
	public static bool RepeatButton(Rect position, Texture image, GUIStyle style) => Pointed(position, image, Input.pointerHeld);

	public static void BeginGroup(Rect position)
	{
		groups.Push(offset);
		offset = new Vector2(offset.x + position.x, offset.y + position.y);
	}

	public static void EndGroup() => offset = groups.Pop();
}

public sealed class GUILayoutOption { }

// Labels are kept at the group's offset; no layout is computed.
public class GUILayout
{
	public static void BeginHorizontal(string style) { }

	public static void EndHorizontal() { }

	public static void Label(Texture image, params GUILayoutOption[] options) => GUI.Record(new Rect(0, 0, 0, 0), image, null);

	public static void Label(string text, GUIStyle style) => GUI.Record(new Rect(0, 0, 0, 0), null, text);

	public static GUILayoutOption Width(float width) => new GUILayoutOption();

	public static GUILayoutOption Height(float height) => new GUILayoutOption();
}

[Serializable]
public class GUIStyleState
{
	public Color textColor;
}

[Serializable]
public class GUIStyle
{
	public GUIStyleState normal = new GUIStyleState();
}
