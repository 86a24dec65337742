/*
 * Base class for every test: it writes a three-game list and two images into a new temporary
 * folder and starts a host that reads that list. Console output is captured from before the host
 * starts, so tests can assert on the game's log lines, and two static flags are reset. Dispose
 * restores the console and deletes the folder. The helpers find scene objects by name and count
 * text in the captured output.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host program does, with its own game list of three games in a temporary
/// folder: this game (id 1) first, the newest (id 3) last.
/// </summary>
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Base64 PNG data, written to portrait.png and landscape.png by the constructor so image URLs
	/// point at local files.
	/// </summary>
	const string Portrait = "iVBORw0KGgoAAAANSUhEUgAAAAkAAAAQCAYAAADESFVDAAAAD0lEQVR4nGNgGAWjgHoAAAJQAAEmwDdJAAAAAElFTkSuQmCC";
	const string Landscape = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAJCAYAAAA7KqwyAAAAD0lEQVR4nGNgGAWjgAoAAAJJAAHZX3+dAAAAAElFTkSuQmCC";
	/// <summary>
	/// Collects everything the game writes to Console during one test.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	/// <summary>
	/// A unique folder per test instance, removed again in Dispose.
	/// </summary>
	protected readonly string folder = Directory.CreateTempSubdirectory().FullName;
	protected Host host;

	protected GameTest()
	{
		// Done before the host is created so that start-up messages are captured too.
		Console.SetOut(output);
		// Static flags outlive a test, so they are reset to keep one test from changing the next.
		CrossPromotion.showCrossPromotionPanel = false;
		SuccessMenu.showLevelSelection = false;
		File.WriteAllBytes(Path.Combine(folder, "portrait.png"), Convert.FromBase64String(Portrait));
		File.WriteAllBytes(Path.Combine(folder, "landscape.png"), Convert.FromBase64String(Landscape));
		WriteList("{\"games\": [" + Game(1, "FREE", "#404040") + ", " + Game(2, "$0.99", "#0000FF") + ", " + Game(3, "$1.99", "#FF0000") + "]}");
		host = new Host(Url("games.json"));
	}

	/// <summary>
	/// Builds one game entry with two images: the landscape one with portrait 0 and frame #FFFF00,
	/// and the portrait one with portrait 1 in the given colour; for example, Game(2, "$0.99",
	/// "#0000FF") gives game 2 a blue portrait frame.
	/// </summary>
	string Game(int id, string price, string color) =>
		"{\"id\": " + id + ", \"name\": \"Game " + id + "\", \"playStoreID\": \"com.example.game" + id + "\", \"appStoreID\": \"" + id + "\", \"price\": \"" + price +
		"\", \"images\": [{\"url\": \"" + Url("landscape.png") + "\", \"frameColor\": \"#FFFF00\", \"portrait\": 0}, {\"url\": \"" + Url("portrait.png") +
		"\", \"frameColor\": \"" + color + "\", \"portrait\": 1}]}";

	protected void WriteList(string json) => File.WriteAllText(Path.Combine(folder, "games.json"), json);
	/// <summary>
	/// An absolute file URI, so the host loads local files the same way it loads web URLs.
	/// </summary>
	protected string Url(string file) => new Uri(Path.Combine(folder, file)).AbsoluteUri;

	protected void Run(params string[] lines)
	{
		foreach (var line in lines)
			host.Run(line);
	}

	protected string Output => output.ToString();
	/// <summary>
	/// Regex.Escape makes characters such as "$" and "." match literally; the result counts
	/// non-overlapping occurrences.
	/// </summary>
	protected int Count(string text) => Regex.Matches(Output, Regex.Escape(text)).Count;
	protected int Interstitials => Count("Unity Ads shows Interstitial");
	/// <summary>
	/// GameObject.Find returns only active objects, so an inactive one counts as not shown.
	/// </summary>
	protected static bool Shown(string name) => GameObject.Find(name) != null;
	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	protected static string Label(string name) => Get<Text>(name).text;
	/// <summary>
	/// Walks child indexes from the named object; for example, Child("7", 1) is the second child of
	/// the object named 7.
	/// </summary>
	protected static Transform Child(string name, params int[] path) => path.Aggregate(GameObject.Find(name).transform, (t, i) => t.GetChild(i));

	public void Dispose()
	{
		// Restores the real console so later output is not captured into a disposed writer.
		Console.SetOut(console);
		Directory.Delete(folder, true);
	}
}
