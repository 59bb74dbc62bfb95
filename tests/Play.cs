/*
 * Helpers that start the host with a fresh save folder, cleared prefs and a fixed random seed.
 * Each test calls Boot or Game first, because every later helper reads the singletons and objects
 * that the boot creates. Parallel test runs are turned off because PlayerPrefs, Console.Out and
 * the singletons are shared process-wide.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UObject = UnityEngine.Object;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host's own managers and scene with a fresh save and prefs.</summary>
static class Play
{
	public static void Boot(params object[] prefs)
	{
		// A new GUID folder for each boot keeps save files from one test out of the next.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "dungeon-tests", Guid.NewGuid().ToString());
		PlayerPrefs.DeleteAll();
		// Prefs come as key/value pairs, so a string must be followed by an int; an odd count
		// makes prefs[i + 1] run past the end.
		for (int i = 0; i < prefs.Length; i += 2) PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
		UnityEngine.Random.InitState(7);
		Host.Boot();
	}

	/// <summary>
	/// Boots, loads the game scene and runs one frame so that GameScript.instance is set before it
	/// is returned.
	/// </summary>
	public static GameScript Game(params object[] prefs)
	{
		Boot(prefs);
		Host.LoadGame();
		Host.Run(1);
		return GameScript.instance;
	}

	public static PlayerMoveScript Player { get { return PlayerMoveScript.instance; } }
	/// <summary>
	/// Reloads from disk first, so it returns what was last saved rather than the in-memory data.
	/// </summary>
	public static GameData Saved { get { Singleton<DataManager>.Instance.LoadData(); return Singleton<DataManager>.Instance.gameData; } }
	public static void Send(string target, string method) { GameObject.Find(target).SendMessage(method); }
	public static T[] All<T>() where T : UObject { return UObject.FindObjectsOfType<T>(); }
	/// <summary>
	/// Sorted by x so that index 0 is always the leftmost enemy.
	/// </summary>
	public static Enemy_Normal[] Enemies { get { return All<Enemy_Normal>().OrderBy(e => e.transform.position.x).ToArray(); } }
	public static GameObject Spawn(GameObject prefab, float x, float y) { return UObject.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity); }

	public static void Tap(GameObject g)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(g.transform.position);
		Input.Press(p.x, p.y, true);
	}

	/// <summary>
	/// Captures what play writes to Console; the finally block puts the old writer back even if
	/// play throws.
	/// </summary>
	public static string Log(Action play)
	{
		TextWriter old = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { play(); }
		finally { Console.SetOut(old); }
		return log.ToString();
	}
}
