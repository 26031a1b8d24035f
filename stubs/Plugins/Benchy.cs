// Stand-in for the profiler: Begin and End time a named section and log how long it took.
using System.Collections.Generic;
using System.Diagnostics;

public static class Benchy
{
	static readonly Dictionary<string, Stopwatch> running = new Dictionary<string, Stopwatch>();

	public static void Begin(string section) { running[section] = Stopwatch.StartNew(); }

	public static void End(string section)
	{
		Stopwatch watch;
		if (!running.TryGetValue(section, out watch)) return;
		running.Remove(section);
		UnityEngine.Debug.Log("Benchy " + (section.Length > 0 ? section : "(frame)") + ": " + watch.Elapsed.TotalMilliseconds.ToString("F3") + " ms");
	}
}
