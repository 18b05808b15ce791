using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the scene, runs frames, and passes taps, presses, touches, tilt
/// and pause on, one command a line; each command is followed by one frame unless it says otherwise.
/// </summary>
public class Host
{
	Vector2 lastTouch;

	/// <summary>A mini-game is reached from the main scene, as the player reaches it, so that the kept objects are there.</summary>
	public Host(string scene, int? seed)
	{
		Engine.Reset();
		Screen.width = 640;
		Screen.height = 1136;
		if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
		Scenes.Register();
		Engine.Load("main");
		Engine.Frame();
		if (scene != "main")
		{
			Engine.Load(scene);
			Engine.Frame();
		}
	}

	public void Do(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "frames":
				Frames(int.Parse(w[1]));
				return;
			case "click":
				GameObject button = Button(w[1]);
				if (button != null) Engine.SendMessage(button, "OnClick");
				break;
			case "press":
				GameObject pressed = Button(w[1]);
				if (pressed != null)
				{
					Touch(TouchPhase.Began, pressed.transform.position);
					Engine.SendMessage(pressed, "OnPress", true);
				}
				break;
			case "release":
				GameObject released = Find(w[1]);
				if (released != null)
				{
					Engine.touches = new[] { new Touch { phase = TouchPhase.Ended, position = lastTouch } };
					Engine.SendMessage(released, "OnPress", false);
				}
				break;
			case "touch":
				TouchPhase phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[1], true);
				if (w.Length > 3) Touch(phase, new Vector3(Number(w[2]), Number(w[3]), 0f));
				else
				{
					GameObject target = Find(w[2]);
					if (target != null) Touch(phase, target.transform.position);
				}
				break;
			case "tilt":
				Engine.acceleration = new Vector3(Number(w[1]), 0f, 0f);
				break;
			case "show":
				Engine.output(Show());
				break;
			case "list":
				foreach (GameObject go in Engine.objects)
					if (go.activeInHierarchy && go.name.Contains(w[1])) Engine.output(go.name + " " + go.transform.position);
				break;
			case "pause":
				Engine.Broadcast("OnApplicationPause", true);
				break;
			case "resume":
				Engine.Broadcast("OnApplicationPause", false);
				break;
			default:
				Engine.output("unknown command: " + line);
				return;
		}
		Frames(1);
	}

	public void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Engine.Frame();
			Engine.touches = new Touch[0];
		}
	}

	/// <summary>The end of input: the phone pauses the game, then it quits; non-zero when a script threw.</summary>
	public int Quit()
	{
		Do("pause");
		Engine.Broadcast("OnApplicationQuit");
		return Engine.exceptions > 0 ? 1 : 0;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static GameObject Find(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go == null) Engine.output("not found: " + path);
		return go;
	}

	/// <summary>The UI camera passes a tap only to a button that can be seen and whose collider is enabled.</summary>
	static GameObject Button(string path)
	{
		GameObject go = Find(path);
		if (go == null) return null;
		if (!Visible(go))
		{
			Engine.output("hidden: " + path);
			return null;
		}
		Collider col = go.GetComponent<Collider>();
		if (col == null || !col.enabled)
		{
			Engine.output("disabled: " + path);
			return null;
		}
		return go;
	}

	/// <summary>One touch for the coming frame at the world point, through the main camera.</summary>
	void Touch(TouchPhase phase, Vector3 world)
	{
		Camera cam = Camera.main;
		if (cam == null)
		{
			Engine.output("no camera");
			return;
		}
		lastTouch = cam.WorldToScreenPoint(world);
		Engine.touches = new[] { new Touch { phase = phase, position = lastTouch } };
	}

	/// <summary>What the screen shows: the panels with alpha above 0, and in them each active label that is not empty and each slider.</summary>
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject go in Engine.objects)
		{
			if (!Visible(go)) continue;
			UIPanel panel = go.GetComponent<UIPanel>();
			if (panel != null && panel.alpha > 0f) sb.AppendLine("panel " + go.name);
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.text != "") sb.AppendLine("label " + go.name + ": " + label.text.Replace("\n", " "));
			UISliderAdv slider = go.GetComponent<UISliderAdv>();
			if (slider != null) sb.AppendLine("slider " + go.name + ": " + slider.sliderValue.ToString("0.000", CultureInfo.InvariantCulture));
		}
		return sb.ToString().TrimEnd();
	}

	static bool Visible(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			UIPanel panel = t.GetComponent<UIPanel>();
			if (!t.gameObject.activeInHierarchy || (panel != null && panel.alpha <= 0f)) return false;
		}
		return true;
	}
}
