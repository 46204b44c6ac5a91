// The host program: plays the Unity engine's part. It builds the scenes, runs frames and delivers
// the player's actions, one a line from standard input, until the input ends or the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Boots the scenes, then reads one action per line from standard input and applies it to the
/// engine: running frames, sending a message to a named object, pressing a key or button, moving an
/// object, setting a script member, printing objects, or calling OnDrawGizmos. An exception from
/// any action is printed with its line, and the loop goes on with the next line. The loop ends when
/// input runs out or a frame or message sets Engine.quit. Named, Set and Show see only active
/// objects, and Set and Show reach script members by reflection.
/// </summary>
public static class Program {
	/// <summary>
	/// DeclaredOnly keeps Show to the members each script declares itself, leaving out inherited
	/// ones such as transform, gameObject and name.
	/// </summary>
	const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;

	public static void Main() {
		Scenes.Boot();
		string line;
		// Engine.quit is tested before reading, so once the game quits no further line is
		// consumed.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			try {
				Do(line);
			}
			catch (Exception e) {
				Console.WriteLine("cannot follow \"" + line + "\": " + e.Message);
			}
		}
	}

	public static void Do(string line) {
		// Runs of spaces count as one, and a blank line gives no words, so FirstOrDefault yields
		// null and the line does nothing.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
			case null:
				break;
			case "frames":
				// A count of zero or less runs no frame, and the loop stops early if a frame quits
				// the game.
				for (int i = int.Parse(words[1]); i > 0 && !Engine.quit; i--) {
					Engine.Frame();
				}
				break;
			case "click":
				// Only the first active object of that name gets the message; a missing word
				// throws IndexOutOfRangeException, which Main prints.
				Named(words[1]).First().SendMessage(words[2]);
				break;
			case "key":
				// The name must match a KeyCode member exactly, since Enum.Parse is case-sensitive
				// here; the engine clears keys after the next frame.
				Input.keys.Add(Enum.Parse<KeyCode>(words[1]));
				break;
			case "button":
				Input.buttons.Add(words[1]);
				break;
			case "move":
				// Invariant culture makes "0.5" parse the same under any locale.
				Named(words[1]).First().transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
				break;
			case "set":
				Set(words[1], words[2], words[3]);
				break;
			case "show":
				Show(words.ElementAtOrDefault(1));
				break;
			case "gizmos":
				Engine.Call("OnDrawGizmos");
				break;
			default:
				throw new ArgumentException("no such action");
		}
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static List<GameObject> Named(string name) {
		List<GameObject> found = Engine.objects.FindAll(go => go.activeSelf && go.name == name);
		// Throwing instead of returning an empty list lets every caller take First without a
		// check.
		return found.Count > 0 ? found : throw new ArgumentException("no active object " + name);
	}

	// As the Inspector does: on every active object of that name, each script with the field.
	static void Set(string name, string field, string value) {
		bool set = false;
		foreach (Component component in Named(name).SelectMany(go => go.GetComponents<Component>())) {
			FieldInfo info = component.GetType().GetField(field);
			PropertyInfo property = component.GetType().GetProperty(field);
			// A field wins over a property of the same name, and a property without a setter
			// counts as absent.
			Type type = info?.FieldType ?? (property?.CanWrite == true ? property.PropertyType : null);
			if (type != null) {
				// For example "0.09" becomes 0.09f on a float field and "true" becomes true on a
				// bool field.
				object converted = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
				if (info != null) {
					info.SetValue(component, converted);
				}
				else {
					property.SetValue(component, converted);
				}
				set = true;
			}
		}
		// Setting fails only when no component on any of the named objects had the member.
		if (!set) {
			throw new ArgumentException("no field " + field + " on " + name);
		}
	}

	static void Show(string name) {
		if (name == null) {
			// With no name, the scene's active objects are listed through GameObject.ToString,
			// which gives their names.
			Console.WriteLine(Application.loadedLevelName + ": " + string.Join(", ", Engine.objects.Where(go => go.activeSelf)));
			return;
		}
		foreach (GameObject go in Named(name)) {
			Console.WriteLine(go.name);
			foreach (Component component in go.GetComponents<Component>()) {
				Type type = component.GetType();
				IEnumerable<string> values = type.GetFields(Members).Select(field => field.Name + " = " + Text(field.GetValue(component)))
					.Concat(type.GetProperties(Members).Select(property => property.Name + " = " + Text(property.GetValue(component))));
				Console.WriteLine("  " + type.Name + ": " + string.Join(", ", values));
			}
		}
	}

	static string Text(object value) {
		// Arrays print as bracketed, space-separated items, nested arrays in turn, e.g. [1 2 3].
		if (value is Array items) {
			return "[" + string.Join(" ", items.Cast<object>().Select(Text)) + "]";
		}
		return value == null ? "None" : Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
