// The start: registers the game's two scenes, loads the main menu as Unity loads the first scene,
// then reads one command a line from standard input and does what a player's touches would.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

public static class Game
{
	static readonly Dictionary<int, Vector2> last_touch = new Dictionary<int, Vector2>();

	public static void Boot()
	{
		Host.Reset();
		Host.RegisterScene("main_menu", MainMenuScene.Build);
		Host.RegisterScene("1", LevelScene.Build);
		Host.LoadScene("main_menu");
	}

	public static void Main()
	{
		Boot();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string output = Run(line);
			if (output.Length > 0)
				Console.WriteLine(output);
		}
		PlayerPrefs.Save();
	}

	// Runs one command and returns what it prints.
	public static string Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return "";
		switch (w[0])
		{
			case "frames":
				Host.RunFrames(int.Parse(w[1]));
				return "";
			case "press":
				return Press(Host.Find(w[1]), w[2], w.Length > 3 ? w[3] : null, w[1]);
			case "touch":
				int finger = int.Parse(w[1]);
				Vector2 pos = new Vector2(float.Parse(w[3], CultureInfo.InvariantCulture), float.Parse(w[4], CultureInfo.InvariantCulture));
				TouchPhase phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[2], true);
				Vector2 last;
				Vector2 delta = phase != TouchPhase.Began && last_touch.TryGetValue(finger, out last) ? pos - last : Vector2.zero;
				last_touch[finger] = pos;
				Host.SetTouches(new Touch { fingerId = finger, phase = phase, position = pos, deltaPosition = delta });
				return "";
			case "aim":
				// In the tank, its camera turns; its yaw is the one the tank package keeps.
				RTCCamera tank = (RTCCamera)UnityEngine.Object.FindObjectOfType(typeof(RTCCamera));
				GameObject player = GameObject.FindGameObjectWithTag("first_person");
				if (player == null && tank == null || Host.Find(w[1]) == null)
					return "nothing to aim with at " + w[1];
				(tank != null ? tank.transform : player.transform).LookAt(Host.Find(w[1]).transform.position);
				if (tank != null)
					tank.value_to_add = tank.transform.eulerAngles.y;
				return "";
			case "drag":
				return Drag(Host.Find(w[1]), float.Parse(w[2], CultureInfo.InvariantCulture), w[1]);
			case "key":
				Host.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), w[2] == "down");
				return "";
			case "gui":
				Host.ClickGui(line.Trim().Substring(4));
				return "";
			case "show":
				return Show(Host.Find(w[1]), w[1]);
			case "prefs":
				return string.Join("\n", Host.Prefs().Select(p => p.Key + " = " + Format(p.Value)));
			default:
				return "unknown command: " + w[0];
		}
	}

	// What a button's OnClick does: SendMessage to the object, with the argument converted to the
	// receiver's parameter type; "@NAME" is that object's component of the parameter's type.
	static string Press(GameObject target, string method, string arg, string name)
	{
		if (target == null)
			return "no object " + name;
		if (arg == null)
		{
			target.SendMessage(method);
			return "";
		}
		MethodInfo m = target.GetComponents<MonoBehaviour>()
			.Select(b => b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			.FirstOrDefault(x => x != null && x.GetParameters().Length == 1);
		Type type = m != null ? m.GetParameters()[0].ParameterType : typeof(string);
		object value = null;
		if (arg.StartsWith("@"))
			value = Host.Find(arg.Substring(1))?.GetComponent(type);
		else if (type == typeof(string))
			value = arg;
		else
			try
			{
				value = Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				// value stays null: the line below says so
			}
		if (value == null)
			return "can't pass " + arg + " to " + method + " (" + type.Name + ")";
		target.SendMessage(method, value);
		return "";
	}

	// What the scroll view does with a finger's drag: its event trigger's StartDrag, the content (its first
	// child) moved by dy for a frame, then EndDrag.
	static string Drag(GameObject view, float dy, string name)
	{
		if (view == null)
			return "no object " + name;
		RectTransform content = (RectTransform)view.transform.GetChild(0);
		view.SendMessage("StartDrag");
		content.anchoredPosition = new Vector2(content.anchoredPosition.x, content.anchoredPosition.y + dy);
		Host.RunFrames(1);
		view.SendMessage("EndDrag");
		return "";
	}

	static string Show(GameObject go, string name)
	{
		if (go == null)
			return "no object " + name;
		List<string> lines = new List<string> { go.name + (go.activeInHierarchy ? " (active)" : " (inactive)") };
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is UnityEngine.UI.Text)
				lines.Add("  Text.text = " + ((UnityEngine.UI.Text)c).text);
			else if (c is UnityEngine.UI.Image)
				lines.Add("  Image.fillAmount = " + Format(((UnityEngine.UI.Image)c).fillAmount));
			if (!(c is MonoBehaviour) || c.GetType().Assembly != typeof(main_menu_1).Assembly)
				continue;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				lines.Add("  " + c.GetType().Name + "." + f.Name + " = " + Format(f.GetValue(c)));
		}
		return string.Join("\n", lines);
	}

	static string Format(object v)
	{
		if (v is UnityEngine.Object)
			return (UnityEngine.Object)v ? ((UnityEngine.Object)v).name : "null";
		if (v is Array)
			return "[" + string.Join(", ", ((Array)v).Cast<object>().Select(Format)) + "]";
		if (v is float)
			return ((float)v).ToString(CultureInfo.InvariantCulture);
		return v == null ? "null" : v.ToString();
	}
}
