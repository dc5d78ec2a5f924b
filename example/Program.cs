// The engine's part: builds the scene, then runs the commands read from standard input, one a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// Sets the invariant culture for this thread and new ones, so float.Parse reads "0.5" with
		// a dot whatever the machine's settings.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Build wires the scene without waking it; Awake and OnEnable wait for the first command
		// that is not pref.
		Scene.Build();
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	public static void Run(string line)
	{
		// A name with spaces is given in double quotes: "Cinema Camera".
		var a = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
		// Blank lines and lines starting with # return before Scene.Load, so they never open the
		// scene.
		if (a.Length == 0 || a[0].StartsWith("#")) return;
		// pref lines before any other command are saved prefs, read when the scene opens.
		if (a[0] != "pref") Scene.Load();
		try
		{
			switch (a[0])
			{
				case "frames": Engine.Frames(int.Parse(a[1])); break;
				case "key":
					// Key names match KeyCode case-insensitively. For example, key space 3 holds
					// Space for three frames, with GetKeyDown true only in the first; Release then
					// also clears heldBefore, so the next key command is a fresh press.
					var key = Enum.Parse<KeyCode>(a[1], true);
					Engine.held.Add(key);
					Engine.Frames(a.Length > 2 ? int.Parse(a[2]) : 1);
					Engine.Release(key);
					break;
				// This only queues the touch: Frame moves queued touches into Input.touches for
				// one frame and then clears them, so a frames command must follow.
				case "touch": Engine.touches.Add(new Touch { fingerId = int.Parse(a[1]), phase = Enum.Parse<TouchPhase>(a[2], true), position = new Vector2(float.Parse(a[3]), float.Parse(a[4])) }); break;
				case "hit":
				// hit begins a collision and part ends it. The relative velocity is read only when
				// both a[3] and a[4] are given, else it is zero, and the messages go out at once,
				// outside any frame.
				case "part": Engine.Collide(Find(a[1]), Find(a[2]), a.Length > 4 ? new Vector2(float.Parse(a[3]), float.Parse(a[4])) : Vector2.zero, a[0] == "hit"); break;
				case "enter":
				case "exit": Engine.Trigger(Find(a[1]), Find(a[2]), a[0] == "enter"); break;
				case "send": Send(Find(a[1]), a[2], a.Skip(3).ToArray()); break;
				case "pref":
					// int is tried first, so 3 is stored as an int and 0.5 as a float.
					if (int.TryParse(a[2], out var i)) PlayerPrefs.SetInt(a[1], i);
					else if (float.TryParse(a[2], out var f)) PlayerPrefs.SetFloat(a[1], f);
					else PlayerPrefs.SetString(a[1], a[2]);
					break;
				case "set":
					// The form is Type.field, as in Mitarix_Hero.runSpeed: the type name is
					// matched without namespace, the first matching component wins, and any parts
					// after the second are ignored.
					var path = a[2].Split('.');
					var c = Find(a[1]).GetComponents(typeof(Component)).FirstOrDefault(x => x.GetType().Name == path[0]) ?? throw new ArgumentException("no component " + path[0]);
					var field = c.GetType().GetField(path[1]) ?? throw new ArgumentException("no field " + a[2]);
					field.SetValue(c, Parse(a[3], field.FieldType));
					break;
				case "show": Show(Find(a[1])); break;
				default: Console.WriteLine("unknown command " + a[0]); break;
			}
		}
		catch (Exception e)
		{
			// Errors in the command itself land here, printed after the line; exceptions thrown
			// inside called scripts are caught by Engine.Call and go to standard error instead.
			Console.WriteLine($"{line}: {e.Message}");
		}
	}

	static GameObject Find(string name) => Engine.Named(name) ?? throw new ArgumentException("no object " + name);

	// As an animation event, a UI button or another script does: each component that has the method gets it.
	static void Send(GameObject g, string method, string[] args)
	{
		bool sent = false;
		// Candidates are methods of that name, public or private, static or inherited, with
		// exactly as many parameters as arguments given.
		foreach (var c in g.GetComponents(typeof(Component)))
			foreach (var m in Engine.Methods(c.GetType(), method).Where(m => m.GetParameters().Length == args.Length))
			{
				object[] values;
				// An argument that does not parse for this overload moves on to the next overload
				// instead of failing the command.
				try { values = m.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray(); }
				catch (Exception) { continue; }
				var r = Engine.Call(c, m, values);
				if (m.ReturnType != typeof(void) && !(r is IEnumerator)) Console.WriteLine(Format(r));
				sent = true;
				break;
			}
		if (!sent) Console.WriteLine($"{g.name} has no {method} for {args.Length} argument(s)");
	}

	/// <summary>
	/// Types are checked in this order. Vector2, Vector3 and Color take comma-separated floats, so
	/// 1,2 gives a Vector3 with z 0 and 1,0,0 gives a Color with alpha 1. Anything else names an
	/// object and yields the GameObject itself or its first component of type t.
	/// </summary>
	static object Parse(string s, Type t)
	{
		if (t == typeof(string)) return s;
		if (t == typeof(int)) return int.Parse(s);
		if (t == typeof(float)) return float.Parse(s);
		if (t == typeof(bool)) return bool.Parse(s);
		if (t.IsEnum) return Enum.Parse(t, s, true);
		if (t == typeof(Sprite)) return new Sprite(s);
		if (t == typeof(AudioClip)) return new AudioClip(s, 1);
		if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color))
		{
			var f = s.Split(',').Select(float.Parse).ToArray();
			if (t == typeof(Color)) return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1);
			return t == typeof(Vector2) ? new Vector2(f[0], f[1]) : new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0);
		}
		var g = Find(s);
		if (t == typeof(GameObject)) return g;
		return g.GetComponent(t) ?? throw new ArgumentException($"{s} has no {t.Name}");
	}

	static void Show(GameObject g)
	{
		Console.WriteLine($"{g.name}: active={g.activeSelf} layer={g.layer} tag={g.tag}");
		foreach (var c in g.GetComponents(typeof(Component)))
		{
			// Members declared on Component, Object or object are left out, and indexed properties
			// and non-data members become null and are dropped. A getter that throws ends the
			// listing through Run's catch.
			var members = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
				.Where(m => m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object) && m.DeclaringType != typeof(object))
				.Select(m => m is FieldInfo f ? $"{f.Name}={Format(f.GetValue(c))}" : m is PropertyInfo p && p.GetIndexParameters().Length == 0 ? $"{p.Name}={Format(p.GetValue(c))}" : null)
				.Where(x => x != null);
			Console.WriteLine($"  {c.GetType().Name}: {string.Join(" ", members)}");
		}
	}

	static string Format(object v) =>
		v is UnityEngine.Object o ? (o == null ? "null" : o.ToString()) :
		v is IEnumerable list && !(v is string) ? "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]" :
		v == null ? "null" : Convert.ToString(v, CultureInfo.InvariantCulture);
}
