using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the start does, on a prefs file of its own, and keeps what it prints.
public abstract class Session : IDisposable {
	protected readonly string prefs = Path.GetTempFileName();
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected void Start(string savedPrefs = "", params string[] args) {
		File.WriteAllText(prefs, savedPrefs);
		Console.SetOut(output);
		Program.Boot(args.Concat(new[] { "--prefs", prefs }).ToArray());
	}
	protected void OpenLevelSelection(string savedPrefs = "", params string[] args) {
		Start(savedPrefs, args);
		Run("click Play", "wait 0.02");
	}
	protected static void Run(params string[] lines) {
		foreach (string line in lines) Program.Command(line);
	}
	// What was printed since the last call.
	protected string Printed() {
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}
	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }
	protected static string[] Shown(string prefix) {
		return Engine.objects.Where(o => o.activeInHierarchy && o.name.StartsWith(prefix)).Select(o => o.name).ToArray();
	}

	public void Dispose() {
		Console.SetOut(console);
		File.Delete(prefs);
	}
}
