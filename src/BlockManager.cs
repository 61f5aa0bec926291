/*
 * Builds each new block and may attach a pooled bonus to it. One registered instance backs all the
 * static methods, and static counters persist across calls: multiWaitCount spaces out multi-hit
 * blocks, bonusWaitCount delays coins, furyWaitCount spaces fury bonuses, and latence holds the
 * facing of the current run of danger blocks. getNextBloc calls GenerateBlock, which picks a
 * normal or danger prefab and instantiates it through getMultiBlock. It then resets the counters
 * if reload is set, and GenerateBonus supplies a pooled bonus or null. Start must run before any
 * static call, since they all dereference _instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class BlockManager : MonoBehaviour
{
	/// <summary>
	/// NULL only seeds the local in getDangerBlock, NONE means no facing constraint, and RIGHT or
	/// LEFT is the facing the next danger block must repeat.
	/// </summary>
	private enum e_state
	{
		NULL,
		NONE,
		RIGHT,
		LEFT
	}
	private static BlockManager _instance;
	private static bool _initialized;
	public List<GameObject> blocks = new List<GameObject>();
	public List<GameObject> dangerBlocks = new List<GameObject>();
	public List<GameObject> Bonus = new List<GameObject>();
	private static int bonusWaitCount = 3;
	private static int multiWaitCount = 20;
	[HideInInspector]
	public bool reload = true;
	[Tooltip("Nombre de bloc d'attente min et max avant le prochain bonus fury")]
	public Enums.t_range furyRange;
	[Tooltip("Nombre de bloc d'attente avant le prochain block multi frappe")]
	public int multiWait = 10;
	[Tooltip("Nombre de bloc d'attente avant les prochain bonus (seulement au demarrage)")]
	public int startBonusWait = 3;
	private static int furyWaitCount;
	[Tooltip("CoinRate a 1 = 1 chance sur 2 de coin, 1.5 = 2 chance sur 3")]
	public float coinRate = 1f;
	[Tooltip("NormalRate a 1 = 1 chance sur 2 de block agressif, 1.5 = 2 chance sur 3")]
	public float normalRate = 1f;
	[Tooltip("Nombre de bonus par type de bonus preInstancie")]
	public int bonusPreInstance = 10;
	private GameObject[][] bonusList;
	private int[] indexBonus;
	/// <summary>
	/// Cleared to NONE whenever a normal block is chosen, so every danger block in an unbroken run
	/// faces the same side as the first one.
	/// </summary>
	private static BlockManager.e_state latence = BlockManager.e_state.NONE;
	public static int count = 0;
	private BurstEffect be;
	private EmitParticles pe;
	private SoundEffect se;
	private void Start()
	{
		// Only one live instance initialises; a later copy keeps the static _instance pointing
		// at the first one until that one is destroyed.
		if (BlockManager._initialized)
		{
			return;
		}
		BlockManager._initialized = true;
		BlockManager._instance = this;
		BlockManager.multiWaitCount = this.multiWait;
		BlockManager.bonusWaitCount = this.startBonusWait;
		BlockManager.furyWaitCount = (int)UnityEngine.Random.Range(this.furyRange.min, this.furyRange.max);
		// Pools are built once here, so each Bonus prefab must carry a BonusAction component.
		this.bonusList = new GameObject[this.Bonus.Count][];
		this.indexBonus = new int[this.Bonus.Count];
		for (int i = 0; i < this.Bonus.Count; i++)
		{
			this.indexBonus[i] = 0;
			if (this.Bonus[i].GetComponent<BonusAction>().bonusType == Enums.e_type.FURY_MODE)
			{
				// Fury bonuses get a single pooled object; every other type gets bonusPreInstance
				// copies, all instantiated up front.
				this.bonusList[i] = new GameObject[1];
			}
			else
			{
				this.bonusList[i] = new GameObject[this.bonusPreInstance];
			}
			for (int j = 0; j < this.bonusList[i].Length; j++)
			{
				this.bonusList[i][j] = (GameObject)UnityEngine.Object.Instantiate(this.Bonus[i]);
			}
		}
	}
	private void OnDestroy()
	{
		// Only the registered instance clears the flag and destroys the pool, so destroying a
		// duplicate leaves the singleton intact.
		if (BlockManager._instance != this)
		{
			return;
		}
		BlockManager._initialized = false;
		for (int i = 0; i < this.bonusList.Length; i++)
		{
			for (int j = 0; j < this.bonusList[i].Length; j++)
			{
				UnityEngine.Object.Destroy(this.bonusList[i][j]);
			}
		}
	}
	public static void ShowSplash(Enums.e_pos direction)
	{
		// The component is looked up on first use and cached on the instance.
		if (BlockManager._instance.be == null)
		{
			BlockManager._instance.be = BlockManager._instance.GetComponent<BurstEffect>();
		}
		BlockManager._instance.be.EmitEffect(direction, Enums.e_soundCategory.NONE);
	}
	public static void BlockParticle(Enums.e_pos direction)
	{
		if (BlockManager._instance.pe == null)
		{
			BlockManager._instance.pe = BlockManager._instance.GetComponent<EmitParticles>();
		}
		BlockManager._instance.pe.EmitEffect(direction, Enums.e_soundCategory.NONE);
	}
	public static void PlaySoundEffects(Enums.e_soundCategory category)
	{
		if (BlockManager._instance.se == null)
		{
			BlockManager._instance.se = BlockManager._instance.GetComponent<SoundEffect>();
		}
		BlockManager._instance.se.PlaySoundEffects(category);
	}
	public static GameObject getNextBloc(bool simpleOnly = false)
	{
		// The block is generated before the reload check, so while reload is set GenerateBlock
		// forces a normal block. The bonus counters then restart from startBonusWait and a fresh
		// fury roll.
		GameObject block = BlockManager.GenerateBlock(simpleOnly);
		if (BlockManager._instance.reload)
		{
			BlockManager.bonusWaitCount = BlockManager._instance.startBonusWait;
			BlockManager.furyWaitCount = (int)UnityEngine.Random.Range(BlockManager._instance.furyRange.min, BlockManager._instance.furyRange.max);
			BlockManager._instance.reload = false;
		}
		// SetBonus ignores null, so most blocks get no bonus.
		block.GetComponent<BlockState>().SetBonus(BlockManager.GenerateBonus());
		return block;
	}
	private static GameObject GenerateBonus()
	{
		// The counter counts down once per call and fires at zero, then re-rolls. From 2, the
		// calls go to 1, then to 0, and the third call returns fury. Fury calls skip the coin roll
		// and leave bonusWaitCount unchanged.
		if (BlockManager.furyWaitCount == 0)
		{
			BlockManager.furyWaitCount = (int)UnityEngine.Random.Range(BlockManager._instance.furyRange.min, BlockManager._instance.furyRange.max);
			return BlockManager.GetBonusType(Enums.e_type.FURY_MODE);
		}
		BlockManager.furyWaitCount--;
		// With coinRate 1 the roll falls in 0..199, and only 101..199 pass, about half. A coin is
		// given only after bonusWaitCount has reached 0. It is never reset by a coin, so after the
		// start-up wait every block can roll one.
		int roll = (int)UnityEngine.Random.Range(0f, BlockManager._instance.coinRate * 100f + 100f);
		if (roll > 100 && BlockManager.bonusWaitCount == 0)
		{
			return BlockManager.GetBonusType(Enums.e_type.COIN_MODE);
		}
		if (BlockManager.bonusWaitCount > 0)
		{
			BlockManager.bonusWaitCount--;
		}
		return null;
	}
	private static GameObject GetBonusType(Enums.e_type type)
	{
		for (int i = 0; i < BlockManager._instance.Bonus.Count; i++)
		{
			if (BlockManager._instance.Bonus[i].GetComponent<BonusAction>().bonusType == type)
			{
				// The pool is handed out round-robin. With 10 copies, the 11th coin reuses the
				// first object, and Reattrib clears its leftover move flag.
				GameObject bonus = BlockManager._instance.bonusList[i][BlockManager._instance.indexBonus[i]];
				BlockManager._instance.indexBonus[i] = (BlockManager._instance.indexBonus[i] + 1) % BlockManager._instance.bonusList[i].Length;
				bonus.GetComponent<BonusAction>().Reattrib();
				return bonus;
			}
		}
		// Reached only when no Bonus prefab has the requested type.
		return null;
	}
	private static GameObject GenerateBlock(bool simpleOnly)
	{
		GameObject result_block = null;
		// With normalRate 1 about half of the rolls pick a danger block. This is never done while
		// reload is set or for simpleOnly requests.
		int roll = (int)UnityEngine.Random.Range(0f, BlockManager._instance.normalRate * 100f + 100f);
		if (roll > 100 && !BlockManager._instance.reload && !simpleOnly)
		{
			result_block = BlockManager.getDangerBlock();
		}
		else
		{
			BlockManager.latence = BlockManager.e_state.NONE;
			result_block = BlockManager.getNormalBlock();
		}
		if (BlockManager.multiWaitCount > 0 && !simpleOnly)
		{
			BlockManager.multiWaitCount--;
		}
		return result_block;
	}
	private static GameObject getMultiBlock(GameObject obj)
	{
		// A prefab with pdv above 1 is a multi-hit block and is refused with null while the
		// counter is positive. Accepting one resets the counter to multiWait. With multiWait 10,
		// the counter is decremented to 9 right after, so at least nine non-simpleOnly blocks
		// separate two multi-hit blocks.
		if (obj.GetComponent<BlockState>().pdv > 1 && BlockManager.multiWaitCount > 0)
		{
			return null;
		}
		if (obj.GetComponent<BlockState>().pdv > 1)
		{
			BlockManager.multiWaitCount = BlockManager._instance.multiWait;
		}
		// A new copy is made at the prefab's own position and rotation.
		return (GameObject)UnityEngine.Object.Instantiate(obj, obj.transform.position, obj.transform.rotation);
	}
	private static GameObject getNormalBlock()
	{
		GameObject block = null;
		// Random picks repeat until one is accepted, which requires a prefab with pdv of 1 in
		// blocks whenever multiWaitCount is positive.
		while (!block)
		{
			int index = UnityEngine.Random.Range(0, BlockManager._instance.blocks.Count);
			block = BlockManager.getMultiBlock(BlockManager._instance.blocks[index]);
		}
		return block;
	}
	private static GameObject getDangerBlock()
	{
		int index = 0;
		GameObject block = null;
		BlockManager.e_state facing = BlockManager.e_state.NULL;
		while (!block)
		{
			// Re-picks until the prefab's facing matches latence, unless latence is NONE.
			do
			{
				index = UnityEngine.Random.Range(0, BlockManager._instance.dangerBlocks.Count);
				if (BlockManager._instance.dangerBlocks[index].GetComponent<BlockState>().faceRight)
				{
					facing = BlockManager.e_state.RIGHT;
				}
				else
				{
					facing = BlockManager.e_state.LEFT;
				}
			}
			while (facing != BlockManager.latence && BlockManager.latence != BlockManager.e_state.NONE);
			block = BlockManager.getMultiBlock(BlockManager._instance.dangerBlocks[index]);
		}
		// Records the facing so the next danger block in this run must match it.
		BlockManager.latence = facing;
		return block;
	}
}
