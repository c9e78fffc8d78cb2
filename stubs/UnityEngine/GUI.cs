// Stand-in for Unity's immediate-mode GUI: each call adds a line to the text player's screen,
// and a control gives back the input that the player aimed at its number.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine {

public class GUIStyleState {
  public Color textColor;
  public Texture2D background;
}

public class GUIStyle {
  public int fontSize;
  public TextAnchor alignment;
  public bool wordWrap, richText;
  public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
}

public class GUIContent {
  public string text;
  public Texture image;
  public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
}

/// <summary>A blank skin: plain styles, and custom styles each with a blank background.</summary>
public class GUISkin : Object {
  public GUIStyle button = new GUIStyle(), textField = new GUIStyle(), toggle = new GUIStyle(), label = new GUIStyle();
  public GUIStyle[] customStyles = Enumerable.Range(0, 6)
    .Select(i => new GUIStyle { normal = { background = new Texture2D(1, 1) { name = "customStyle" + i } } }).ToArray();
}

public enum EventType { MouseDown = 0, MouseUp = 1, KeyDown = 4, keyDown = 4, KeyUp = 5, Repaint = 7, Layout = 8 }

public enum KeyCode { None = 0, Return = 13, Alpha1 = 49, Alpha2, Alpha3, Alpha4, Keypad1 = 257, Keypad2, Keypad3, Keypad4, F10 = 291 }

public class Event {
  public EventType type;
  public KeyCode keyCode;
  public bool command, control;
  public static Event current { get; internal set; } = new Event { type = EventType.Repaint };
}

public static class GUIUtility {
  // Positions are not drawn in text mode, so the scale has nothing to act on.
  public static void ScaleAroundPivot(Vector2 guiScale, Vector2 pivotPoint) { }
}

public static class GUI {
  static GUISkin current = new GUISkin();
  public static GUISkin skin { get => current; set => current = value ?? new GUISkin(); }

  public static void Label(Rect position, string text, GUIStyle style) {
    if (!string.IsNullOrEmpty(text))
      Player.Draw(text);
  }

  /// <summary>
  /// Neither DrawTexture overload draws anything, whereas Unity paints the texture; only labels and
  /// controls reach the text screen.
  /// </summary>
  public static void DrawTexture(Rect position, Texture image) { }
  public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }

  public static bool Button(Rect position, string text) => Player.Control("button: " + text)?.verb == "click";
  public static bool Button(Rect position, string text, GUIStyle style) => Button(position, text);
  public static bool Button(Rect position, Texture image) => Button(position, "(" + image?.name + ")");
  public static bool Button(Rect position, Texture image, GUIStyle style) => Button(position, image);
  public static bool Button(Rect position, GUIContent content) => Button(position, content.text);

  public static string TextField(Rect position, string text, GUIStyle style) {
    Player.Input input = Player.Control("field: " + text);
    return input?.verb == "type" ? input.value : text;
  }

  public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style) {
    Player.Input input = Player.Control("password: " + new string(maskChar, password.Length));
    if (input?.verb != "type")
      return password;
    return input.value.Length > maxLength ? input.value.Substring(0, maxLength) : input.value;
  }

  public static bool Toggle(Rect position, bool value, string text, GUIStyle style) {
    Player.Input input = Player.Control("toggle [" + (value ? "x" : " ") + "] " + text);
    return input?.verb == "click" ? !value : value;
  }

  /// <summary>The value runs from leftValue to rightValue less the thumb's size.</summary>
  public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue) {
    float max = Math.Max(leftValue, rightValue - size);
    value = Math.Clamp(value, leftValue, max);
    Player.Input input = Player.Control(string.Format(CultureInfo.InvariantCulture, "scrollbar {0:0.##} ({1:0.##}..{2:0.##})", value, leftValue, max));
    if (input?.verb == "set" && float.TryParse(input.value, NumberStyles.Float, CultureInfo.InvariantCulture, out float chosen))
      value = Math.Clamp(chosen, leftValue, max);
    return value;
  }
}

}
