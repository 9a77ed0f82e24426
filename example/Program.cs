// The example does the host's part: it builds placeholder objects as the level select and the
// submarine scene would hold them, feeds input and events, and prints what the scripts compute.
using System;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Makes a named object, which joins the scene at once, under an optional parent; the parent
	/// setter keeps world position, so a child made here stays at the origin.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		return g;
	}

	static void Main()
	{
		// Scene 1: the level select, with levels Submarine, Robot and Jetpack.
		Application.loadedLevel = 1;
		levelSelect select = Obj("LevelSelect").AddComponent<levelSelect>();
		select.levels = new Level[4];
		string[] names = { "", "Submarine", "Robot", "Jetpack" };
		for (int i = 0; i < 4; i++)
			select.levels[i] = new Level { name = names[i] };
		select.nameText = Obj("Name").AddComponent<TextMesh>();
		select.timeText = Obj("Time").AddComponent<TextMesh>();
		select.scoreText = Obj("Score").AddComponent<TextMesh>();
		levelSelectElement[] elements = new levelSelectElement[4];
		for (int i = 1; i <= 3; i++)
		{
			// AddComponent runs Awake before the fields below are set, so only Start, run by the
			// next frame, sees them.
			elements[i] = Obj("Level" + i).AddComponent<levelSelectElement>();
			elements[i].level = i;
			elements[i].parent = select;
			elements[i].text = Obj("Locked" + i);
			elements[i].prefab = Obj("Model" + i).transform;
		}
		Host.Frame(0.02f);
		elements[1].gameObject.SendMessage("OnMouseOver");
		Host.Frame(0.02f);
		Console.WriteLine("Level select: " + select.nameText.text + " | " + select.timeText.text + " | " + select.scoreText.text);
		Console.WriteLine("Level 2 locked: " + elements[2].locked);
		elements[1].gameObject.SendMessage("OnMouseDown");
		// A level asked for during the frame is applied at its end, and every object of scene 1 is
		// then dropped, so scene 2 is built anew.
		Host.Frame(0.02f);
		Console.WriteLine("Loaded scene: " + Application.loadedLevel);

		// Scene 2: the submarine, its timer, the finish and the score table.
		GameObject sub = Obj("_Submarine");
		sub.transform.eulerAngles = new Vector3(0, 180, 0);
		sub.AddComponent<Rigidbody>().useGravity = false;
		Submarine submarine = sub.AddComponent<Submarine>();
		submarine.turbine = Obj("Turbine", sub.transform).transform;
		submarine.shield = Obj("Shield", sub.transform);
		submarine.particles = Obj("Bubbles", sub.transform).AddComponent<ParticleSystem>();
		submarine.mineExplosion = Obj("MineExplosion").transform;
		timer clock = sub.AddComponent<timer>();
		GameObject table = Obj("Table");
		clock.table = table;
		clock.timeTable = Obj("TimeTable", table.transform).AddComponent<TextMesh>();
		clock.healthTable = Obj("HealthTable", table.transform).AddComponent<TextMesh>();
		clock.scoreTable = Obj("ScoreTable", table.transform).AddComponent<TextMesh>();
		// The table and its three text children are switched off, so Find, SendMessage and the
		// frame loop pass them over while inactive.
		table.SetActiveRecursively(false);
		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<backToMenu>().table = Obj("PauseTable").transform;
		GameObject mine = Obj("Mine");
		mine.tag = "Mine";
		// The host has no contact solver, so the finish and the mine are reached only through the
		// messages sent by hand below.
		Collider finish = Obj("Finish").AddComponent<BoxCollider>();
		finish.tag = "Finish";
		finish.isTrigger = true;

		Input.SetAxis("Vertical", 1);
		// At the default 0.02 s step, t runs 0.01, 0.03 up to 2.99, so this is 150 frames with the
		// throttle axis at 1 in each.
		Host.Run(3);
		Console.WriteLine("After 3 s of throttle: position " + sub.transform.position + ", facing " + sub.transform.eulerAngles.y.ToString("F0"));
		// The key counts as down only in the first of the next 100 frames, since each frame end
		// clears that set, and as held in all of them.
		Input.SetKey(KeyCode.Space, true);
		Host.Run(2);
		Input.SetKey(KeyCode.Space, false);
		Console.WriteLine("After the flip: facing " + sub.transform.eulerAngles.y.ToString("F0") + ", particles " + submarine.particles.emissionRate);
		sub.SendMessage("OnCollisionEnter", new Collision(mine.AddComponent<BoxCollider>(), mine.transform.position));
		Host.Run(1);
		// True once the mine is destroyed or switched off, as Find skips any object that is not
		// live.
		Console.WriteLine("Mine removed: " + (GameObject.Find("Mine") == null));
		// Only the labels drawn by OnGUI in the last frame remain, as each frame clears the list
		// first.
		Console.WriteLine("GUI: " + string.Join(" | ", GUI.labels));
		sub.SendMessage("OnTriggerEnter", finish);
		Host.Run(3);
		Console.WriteLine("Table: " + clock.timeTable.text + " | " + clock.healthTable.text + " | " + clock.scoreTable.text);
		Console.WriteLine("Saved: BestTimeSubmarine " + PlayerPrefs.GetFloat("BestTimeSubmarine").ToString("F2") + ", BestScoreSubmarine " + PlayerPrefs.GetFloat("BestScoreSubmarine") + ", UnlockedLevel " + PlayerPrefs.GetInt("UnlockedLevel"));
	}
}
