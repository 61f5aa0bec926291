// The start program: does Unity's part. This file plays the game as a player would: it starts it
// from the loading scene, turns action lines into input, and describes what is on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public class Player
{
	// Frames run after each action, so its effects land before the screen is described.
	public const int FramesAfterAction = 10;
	// The GUI line of the loading texture, before its alpha.
	const string LoadingAlpha = "texture Loading alpha ";

	int logSeen;
	int urlSeen;
	readonly List<string> notes = new List<string>();
	readonly Dictionary<AudioSource, int> played = new Dictionary<AudioSource, int>();

	/// The loading screen as the player sees it: its first frame, then one frame while it fades.
	public readonly List<string> Loading = new List<string>();

	public static Player Start(string saveFolder, int seed = 0)
	{
		Host.Reset(saveFolder, seed);
		Host.RegisterScene(GameScene.Name, GameScene.BuildGame);
		GameScene.BuildLoading();
		Player player = new Player();
		Host.Frame();
		player.Loading.Add(player.Describe());
		for (int i = 0; i < 600 && Host.Find("LevelLoader") != null; i++)
		{
			Host.Frame();
			string fade = Host.Gui.FirstOrDefault(g => g.StartsWith(LoadingAlpha));
			float alpha = fade == null ? 0 : float.Parse(fade.Substring(LoadingAlpha.Length), CultureInfo.InvariantCulture);
			if (player.Loading.Count == 1 && alpha > 0 && alpha <= 0.5f)
				player.Loading.Add(player.Describe());
		}
		if (Host.Find("LevelLoader") != null)
			player.notes.Add("the loading screen is still there");
		return player;
	}

	// One action: click NAME, click X Y, tap left|right, swipe left|right, wait SECONDS, key K, type TEXT.
	public void Do(string line)
	{
		string[] words = line.Trim().Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string action = words[0].ToLowerInvariant();
		string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
		float x, y, seconds;
		switch (action)
		{
		case "click":
			string[] xy = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				&& float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
			{
				Host.Click(new Vector2(x, y));
			}
			else
			{
				GameObject go = Host.Find(rest);
				if (!OnScreen(go))
				{
					notes.Add("nothing to click named " + rest);
					return;
				}
				Host.Click(Host.ScreenPointOf(go));
			}
			break;
		case "tap":
			if (!Side(rest, out x))
				return;
			Host.Touch(new Vector2(x, Screen.height / 2f));
			break;
		case "swipe":
			// The finger goes the named way; ChangeControl reads presses above Screen.width / 3.
			if (!Side(rest, out x))
				return;
			float height = Screen.height * 0.35f;
			float from = rest == "left" ? Screen.width * 0.8f : Screen.width * 0.2f;
			float to = rest == "left" ? Screen.width * 0.2f : Screen.width * 0.8f;
			Host.MouseDown(new Vector2(from, height));
			Host.MouseUp(new Vector2(to, height));
			break;
		case "wait":
			if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			{
				notes.Add("wait needs seconds: " + rest);
				return;
			}
			Host.Wait(seconds);
			return;
		case "key":
			KeyCode key;
			if (!Enum.TryParse(rest, true, out key))
			{
				notes.Add("no key " + rest);
				return;
			}
			Host.Key(key);
			break;
		case "type":
			Host.Type(rest);
			break;
		default:
			notes.Add("unknown action " + action);
			return;
		}
		Host.Frames(FramesAfterAction);
	}

	// x of the left or right quarter of the screen.
	bool Side(string side, out float x)
	{
		x = 0;
		if (side == "left")
			x = Screen.width * 0.25f;
		else if (side == "right")
			x = Screen.width * 0.75f;
		else
		{
			notes.Add("left or right, not " + side);
			return false;
		}
		return true;
	}

	// What the player sees now, then what the game logged since the last call.
	public string Describe()
	{
		StringBuilder sb = new StringBuilder();
		string line = "blocks " + TextOf("BlockText") + " | crystals " + TextOf("CrystalText");
		GameObject timer = Host.Find("TimerBar");
		if (timer != null && timer.activeInHierarchy)
			line += " | timer " + Math.Round(timer.transform.localScale.x / GameScene.TimerWidth * 100) + "%";
		GameObject characterController = Host.Find("CharacterController");
		if (characterController != null && characterController.activeInHierarchy)
		{
			ReSkinAnimation skin = characterController.GetComponentInChildren<ReSkinAnimation>();
			if (skin != null)
			{
				CharacterControl cc = characterController.GetComponent<CharacterControl>();
				line += " | hero " + skin.spriteSheetName + (cc.faceRight ? " right" : " left") + (cc.furyBonus ? " | fury" : "");
			}
		}
		if (Host.Find("BlockText") != null)
			sb.AppendLine(line);

		// The stack from the bottom up: each block, its hits left, the side a danger block faces, its bonus.
		List<string> stack = Stack().Select(Block).ToList();
		if (stack.Count > 0)
			sb.AppendLine("stack: " + string.Join(" | ", stack));

		List<string> shown = new List<string>();
		foreach (string screen in new string[] { "MainMenu", "TouchHint", "PauseMenu", "GameOver", "TimeUpScreen", "DiedScreen" })
			if (Active(screen))
				shown.Add(screen);
		sb.AppendLine(("shown: " + string.Join(" ", shown)).TrimEnd());

		List<string> buttons = Host.Objects
			.Where(go => go.GetComponent<iOnClick>() != null && OnScreen(go))
			.Select(go => go.name).Distinct().OrderBy(n => n, StringComparer.Ordinal).ToList();
		sb.AppendLine(("buttons: " + string.Join(" ", buttons)).TrimEnd());

		// The clips playing now or played since the last screen, with their volume where it is not full.
		List<string> sounds = new List<string>();
		foreach (AudioSource a in Host.Objects.Where(go => go.transform.parent == null).SelectMany(go => go.GetComponentsInChildren<AudioSource>()))
		{
			int count;
			played.TryGetValue(a, out count);
			played[a] = a.playCount;
			string sound = a.clip.name + (a.volume != 1 ? " (volume " + a.volume.ToString("0.##", CultureInfo.InvariantCulture) + ")" : "");
			if ((a.isPlaying || a.playCount > count) && !sounds.Contains(sound))
				sounds.Add(sound);
		}
		sb.AppendLine(("sounds: " + string.Join(", ", sounds)).TrimEnd());

		if (OnScreen(Host.Find("PanelText")))
			sb.AppendLine("panel: " + Flat(TextOf("PanelText")));
		if (OnScreen(Host.Find("LockButton")))
			sb.AppendLine("locked");
		else if (OnScreen(Host.Find("OkButton")))
			sb.AppendLine("ok: " + TextOf("OkText"));
		if (Active("GameOver"))
			sb.AppendLine("game over: " + (Active("DiedScreen") ? "died" : "time up") + " | score " + TextOf("ScoreText") + " | best " + TextOf("BestText"));
		if (Host.Gui.Count > 0)
			sb.AppendLine("gui: " + string.Join("; ", Host.Gui));

		for (; logSeen < Host.Log.Count; logSeen++)
			sb.AppendLine("log: " + Flat(Host.Log[logSeen]));
		for (; urlSeen < Host.OpenedURLs.Count; urlSeen++)
			sb.AppendLine("opened: " + Host.OpenedURLs[urlSeen]);
		foreach (string note in notes)
			sb.AppendLine("! " + note);
		notes.Clear();
		return sb.ToString().TrimEnd('\n');
	}

	static string Block(BlockState bs)
	{
		string text = bs.name.Replace("(Clone)", "");
		if (bs.pdv > 1)
			text += " " + bs.pdv + "hp";
		if (bs.inst != null)
			text += " +" + bs.inst.GetComponent<BonusAction>().bonusType.ToString().Replace("_MODE", "").ToLowerInvariant() + (bs.bonusFaceRight ? " right" : " left");
		return text;
	}

	/// The blocks in play, lowest first.
	public static List<BlockState> Stack()
	{
		return Host.Objects.Select(go => go.GetComponent<BlockState>())
			.Where(bs => bs != null && bs.gameObject.activeInHierarchy)
			.OrderBy(bs => bs.transform.position.y).ToList();
	}

	public static bool Active(string name)
	{
		GameObject go = Host.Find(name);
		return go != null && go.activeInHierarchy;
	}

	// Active, and in the camera's view.
	static bool OnScreen(GameObject go)
	{
		if (go == null || !go.activeInHierarchy || Camera.main == null)
			return false;
		Vector2 p = Host.ScreenPointOf(go);
		return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}

	static string TextOf(string name)
	{
		GameObject go = Host.Find(name);
		TextMesh text = go != null ? go.GetComponent<TextMesh>() : null;
		return text != null ? text.text : "?";
	}

	static string Flat(string text)
	{
		return (text ?? string.Empty).Replace("\r", "").Replace("\n", " / ");
	}
}
