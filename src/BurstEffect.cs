/*
 * Emits pooled effects built on iEffects. Start hides every pooled instance, and EmitEffect
 * activates the next instance of each effect whose category matches, cycling round-robin. An
 * instance that is still active is deactivated first so it restarts. When its stored direction
 * equals the requested one, it is turned 180 degrees about Y and its stored direction swapped.
 */
using UnityEngine;
public class BurstEffect : iEffects
{
	private void Start()
	{
		base.Start();
		this.ContEffects.name += "_burstEffects";
		for (int i = 0; i < this.effects.Count; i++)
		{
			for (int j = 0; j < this.effects[i].instNb; j++)
			{
				this.inst[i][j].obj.SetActive(false);
			}
		}
	}
	private void OnDestroy()
	{
		base.OnDestroy();
	}
	public override void EmitEffect(Enums.e_pos direction = Enums.e_pos.NONE, Enums.e_soundCategory category = Enums.e_soundCategory.NONE)
	{
		for (int i = 0; i < this.inst.Length; i++)
		{
			if (this.effects[i].category == category && this.effects[i].instNb > 0)
			{
				if (this.inst[i][this.index[i]].obj.activeSelf)
				{
					this.inst[i][this.index[i]].obj.SetActive(false);
				}
				this.inst[i][this.index[i]].obj.SetActive(true);
				if (direction == this.inst[i][this.index[i]].direction)
				{
					this.inst[i][this.index[i]].direction = ((direction != Enums.e_pos.RIGHT) ? Enums.e_pos.RIGHT : Enums.e_pos.LEFT);
					this.inst[i][this.index[i]].obj.transform.Rotate(0f, 180f, 0f);
				}
				// Wraps at instNb, so with 3 instances the order is 0, 1, 2, 0.
				this.index[i] = (this.index[i] + 1) % this.effects[i].instNb;
			}
		}
	}
}
