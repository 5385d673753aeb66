// Stand-in for the Playtomic analytics client: it sends nothing over the network and keeps each
// event in memory, one line an event, in the order logged.
using System.Collections.Generic;

public static class Playtomic
{
	public static List<string> events = new List<string>();

	public static void Initialize(long gameId, string guid, string apiKey)
	{
		events.Add("Initialize " + gameId);
	}

	public static class Log
	{
		public static void View() { events.Add("View"); }

		public static void CustomMetric(string name) { events.Add("CustomMetric " + name); }

		public static void LevelCounterMetric(string name, int level) { events.Add("LevelCounterMetric " + name + " " + level); }

		public static void LevelAverageMetric(string name, int level, int value) { events.Add("LevelAverageMetric " + name + " " + level + " " + value); }

		public static void Heatmap(string name, string mapName, long x, long y) { events.Add("Heatmap " + name + " " + mapName + " " + x + " " + y); }
	}
}
