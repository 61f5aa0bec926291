/*
 * Plays pooled particle systems held by the iEffects base, cycling through each effect's instances
 * in turn. Start stops and clears every pooled system, so nothing plays until EmitEffect is
 * called.
 */
using UnityEngine;

public class EmitParticles : iEffects {

	void Start ()
	{
		base.Start();
		ContEffects.name += "_particlesEffects";
		for (int i = 0; i < effects.Count; ++i)
			for (int n = 0; n < effects[i].instNb; ++n)
			{
				inst[i][n].obj.particleSystem.Stop();
				inst[i][n].obj.particleSystem.Clear();
			}
	}

	void	OnDestroy()
	{
		base.OnDestroy();
	}

	public override void EmitEffect(Enums.e_pos direction = Enums.e_pos.NONE
	                                , Enums.e_soundCategory category = Enums.e_soundCategory.NONE)
	{
		for (int i = 0; i < inst.Length; ++i)
		{
			// Only effects of the requested category that have a pool take part.
			if (effects[i].category != category)
				continue ;
			if (effects[i].instNb <= 0)
				continue ;
			if (direction == inst[i][index[i]].direction) 
			{
				if (direction == Enums.e_pos.LEFT || direction == Enums.e_pos.RIGHT)
				{
					inst[i][index[i]].direction = (direction == Enums.e_pos.LEFT) 
						? Enums.e_pos.RIGHT : Enums.e_pos.LEFT;
					inst[i][index[i]].obj.transform.Rotate(0, 180, 0);
				}
			}
			inst[i][index[i]].obj.particleSystem.Play();
			// The pool cursor wraps, so with instNb 3 it goes 0, 1, 2, 0.
			index[i] = (index[i] + 1) % effects[i].instNb;
		}
	}
}
