// Each test starts the game as the start program does, in a fresh play with its own save folder,
// and plays it through the player's actions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class PlayTest : IDisposable
{
	protected readonly string save = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	protected Player player;

	protected PlayTest()
	{
		player = Player.Start(save);
	}

	/// A new start of the game on the same saves, as after closing the app.
	protected void Restart()
	{
		player = Player.Start(save);
	}

	public void Dispose()
	{
		Directory.Delete(save, true);
		Assert.Empty(Host.Exceptions);
	}

	protected void Do(params string[] lines)
	{
		foreach (string line in lines)
			player.Do(line);
	}

	protected static T Get<T>(string name)
	{
		return Host.Find(name).GetComponent<T>();
	}

	protected static bool Shown(string name)
	{
		return Player.Active(name);
	}

	protected static string Text(string name)
	{
		return Get<TextMesh>(name).text;
	}

	protected static GameControl Game { get { return Get<GameControl>("GameController"); } }
	protected static CharacterControl Hero { get { return Get<CharacterControl>("CharacterController"); } }
	protected static InterfaceControl Interface { get { return Get<InterfaceControl>("Interface"); } }

	protected static List<BlockState> Stack()
	{
		return Player.Stack();
	}

	/// A side is safe when neither the block struck nor the one that falls in its place faces it.
	protected static bool Safe(bool right)
	{
		return !Stack().Take(2).Any(b => b.isDanger && b.faceRight == right);
	}

	/// A safe side where no fury bonus waits on the block struck or the next one.
	protected static bool Plain(bool right)
	{
		return Safe(right) && !Stack().Take(2).Any(b => b.inst != null && b.bonusFaceRight == right
			&& b.inst.GetComponent<BonusAction>().bonusType == Enums.e_type.FURY_MODE);
	}

	protected static string Side(bool right)
	{
		return right ? "tap right" : "tap left";
	}

	/// Strikes on a plain side if there is one, else on a safe one.
	protected void Strike()
	{
		Do(Side(Plain(true) || !Plain(false) && Safe(true)));
	}

	/// Strikes until the condition holds, waiting while a fury strikes by itself.
	protected void StrikeUntil(Func<bool> done, int most = 80)
	{
		for (int i = 0; i < most && !done(); i++)
			if (Hero.furyBonus)
				Do("wait 0.5");
			else
				Strike();
		Assert.True(done());
	}

	/// The lowest block holds a bonus of that type on a side that is safe to strike, and the next
	/// block none on that side.
	protected static bool BonusReady(Enums.e_type type)
	{
		BlockState bottom = Stack()[0], next = Stack()[1];
		return !Hero.furyBonus && bottom.inst != null && bottom.inst.GetComponent<BonusAction>().bonusType == type && Safe(bottom.bonusFaceRight)
			&& !(next.inst != null && next.bonusFaceRight == bottom.bonusFaceRight);
	}

	/// Strikes until the lowest block faces a side, then strikes there.
	protected void Die()
	{
		StrikeUntil(() => Stack()[0].isDanger && !Hero.furyBonus);
		Do(Side(Stack()[0].faceRight));
	}
}
