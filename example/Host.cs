// The host program: it does the engine's part. It registers the Menu and Level scenes, loads
// Menu, runs one frame, then takes one command a line from standard input until its end.
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class Host
{
	public const string DefaultListUrl = "http://127.0.0.1:8000/games.json";

	/// <summary>The cross-promotion settings, as the Menu scene hands them to CrossPromotion.</summary>
	public readonly CrossPromotion_Database promotion = ScriptableObject.CreateInstance<CrossPromotion_Database>();

	public Host(string jsonRawURL)
	{
		Engine.Reset();
		Application.identifier = "com.example.shooter";
		promotion.gameID = 1;
		promotion.portrait = 1;
		promotion.percentage = 50;
		promotion.jsonRawURL = jsonRawURL;
		SceneManager.scenes["Menu"] = BuildMenu;
		SceneManager.scenes["Level"] = BuildLevel;
		SceneManager.LoadScene("Menu");
		Engine.Frame();
	}

	/// <summary>The list URL is the first argument, else CROSSPROMOTION_URL, else this machine's server.</summary>
	public static void Main(string[] args)
	{
		var host = new Host(args.Length > 0 ? args[0] : System.Environment.GetEnvironmentVariable("CROSSPROMOTION_URL") ?? DefaultListUrl);
		string line;
		while ((line = System.Console.ReadLine()) != null)
		{
			try
			{
				var output = host.Run(line);
				if (!string.IsNullOrEmpty(output)) System.Console.WriteLine(output);
			}
			catch (System.Exception e)
			{
				System.Console.WriteLine("error: " + e.Message);
			}
		}
	}

	/// <summary>Runs one typed command; returns what it prints.</summary>
	public string Run(string line)
	{
		var words = line.Trim().Split(' ', 2, System.StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return null;
		var rest = words.Length > 1 ? words[1] : string.Empty;
		var args = rest.Split(' ', 3, System.StringSplitOptions.RemoveEmptyEntries);
		string Arg(int i) => args.Length > i ? args[i] : null;
		switch (words[0])
		{
			case "click": Click(rest); return null;
			case "key": Key(rest); return null;
			case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); return null;
			case "send": return Send(Arg(0), Arg(1), Arg(2));
			case "text": Text(Arg(0), rest.Split(' ', 2)[1]); return null;
			case "pref": return Pref(Arg(0), args.Length > 1 ? rest.Split(' ', 2)[1] : null);
			case "scene": Scene(rest); return null;
			case "show": return Show();
			case "inspect": return Inspect(rest);
			default: return "unknown command: " + words[0];
		}
	}

	static GameObject Find(string name) => GameObject.Find(name) ?? throw new System.ArgumentException("no active object " + name);

	/// <summary>Calls OnClick(button) of the screen above the active object, then runs a frame.</summary>
	public void Click(string name)
	{
		var button = Find(name);
		for (var t = button.transform.parent; t != null; t = t.parent)
		{
			var screen = t.gameObject.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod("OnClick") != null);
			if (screen == null) continue;
			Engine.Send(screen, "OnClick", button);
			break;
		}
		Engine.Frame();
	}

	/// <summary>Holds the key for one frame.</summary>
	public void Key(string name)
	{
		Input.held.Add(System.Enum.Parse<KeyCode>(name));
		Engine.Frame();
		Input.held.Clear();
	}

	/// <summary>Runs frames for that much game time, at 60 frames a second.</summary>
	public void Wait(float seconds)
	{
		for (int i = 0; i < System.Math.Round(seconds * 60); i++)
			Engine.Frame();
	}

	/// <summary>
	/// Calls the method on the components of the active object, as SendMessage does, with the
	/// argument taken as the parameter's type; returns a returned value; then runs a frame.
	/// </summary>
	public string Send(string objectName, string method, string arg = null)
	{
		string printed = null;
		foreach (var c in Find(objectName).GetComponents<Component>().ToList())
		{
			var info = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null) continue;
			var value = Engine.Send(c, method, info.GetParameters().Select(p => Parse(arg, p.ParameterType)).ToArray());
			if (info.ReturnType != typeof(void)) printed = Format(value);
		}
		Engine.Frame();
		return printed;
	}

	static object Parse(string arg, System.Type type)
	{
		if (type == typeof(string)) return arg;
		if (type == typeof(GameObject)) return Find(arg);
		if (typeof(Component).IsAssignableFrom(type)) return Find(arg).GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
		return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	/// <summary>Sets a Text, as gameplay writes the HUD.</summary>
	public void Text(string objectName, string value) => Find(objectName).GetComponent<Text>().text = value;

	/// <summary>Prints a saved value, or saves one (whole numbers as int).</summary>
	public string Pref(string key, string value = null)
	{
		if (value == null)
			return PlayerPrefs.GetString(key, null) ?? (PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key, 0).ToString() : "(none)");
		if (int.TryParse(value, out var number))
			PlayerPrefs.SetInt(key, number);
		else
			PlayerPrefs.SetString(key, value);
		return null;
	}

	/// <summary>Loads the scene, then runs a frame.</summary>
	public void Scene(string name)
	{
		SceneManager.LoadScene(name);
		Engine.Frame();
	}

	/// <summary>The active objects, indented by depth, with what each shows.</summary>
	public string Show()
	{
		var text = new StringBuilder();
		foreach (var root in Engine.objects.Where(o => o.transform.parent == null && o.activeSelf))
			Describe(root.transform, 0, text);
		return text.ToString().TrimEnd();
	}

	static void Describe(Transform t, int depth, StringBuilder text)
	{
		text.Append(new string(' ', depth * 2)).Append(t.name);
		foreach (var c in t.gameObject.GetComponents<Component>())
			switch (c)
			{
				case Text label: text.Append(" \"" + label.text + "\""); break;
				case Image image:
					text.Append(" sprite=" + Format(image.sprite));
					if (!image.color.Equals(Color.white)) text.Append(" color=" + image.color);
					break;
				case Button button: text.Append(" interactable=" + button.interactable); break;
				case Animation animation: text.Append(" animation=" + Format(animation.lastPlayed)); break;
				case AudioSource audio: text.Append(" played=" + audio.plays + " oneShots=" + audio.oneShots); break;
				case SkinnedMeshRenderer renderer: text.Append(" material=" + Format(renderer.material)); break;
			}
		text.AppendLine();
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) Describe(t.GetChild(i), depth + 1, text);
	}

	/// <summary>The public fields of the components on the active object.</summary>
	public string Inspect(string objectName)
	{
		var text = new StringBuilder();
		foreach (var c in Find(objectName).GetComponents<Component>())
		{
			text.AppendLine(c.GetType().Name);
			foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public))
				text.AppendLine("  " + f.Name + " = " + Format(f.GetValue(c)));
		}
		return text.ToString().TrimEnd();
	}

	static string Format(object value) => value switch
	{
		null => "none",
		GameObject o => o.name,
		Component c => c.name,
		System.Array a => "[" + string.Join(", ", a.Cast<object>().Select(Format)) + "]",
		_ => value.ToString(),
	};
}
