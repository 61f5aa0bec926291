using UnityEngine;

public class EmitParticles : iEffects {

	void Start ()
	{
		base.Start();
		ContEffects.name += "_particlesEffects";
		// Every pooled system is stopped and cleared so nothing plays at spawn.
		for (int max = 0; max < effects.Count; ++max)
			for (int n = 0; n < effects[max].instNb; ++n)
			{
				inst[max][n].obj.particleSystem.Stop();
				inst[max][n].obj.particleSystem.Clear();
			}
	}

	void	OnDestroy()
	{
		base.OnDestroy();
	}

	public override void EmitEffect(Enums.e_pos direction = Enums.e_pos.NONE
	                                , Enums.e_soundCategory category = Enums.e_soundCategory.NONE)
	{
		for (int max = 0; max < inst.Length; ++max)
		{
			if (effects[max].category != category)
				continue ;
			// Skipping empty pools also avoids a modulo by zero below.
			if (effects[max].instNb <= 0)
				continue ;
			// When the requested side equals the instance's recorded side, it is turned 180
			// degrees and recorded as the other side.
			if (direction == inst[max][index[max]].direction) 
			{
				if (direction == Enums.e_pos.LEFT || direction == Enums.e_pos.RIGHT)
				{
					inst[max][index[max]].direction = (direction == Enums.e_pos.LEFT) 
						? Enums.e_pos.RIGHT : Enums.e_pos.LEFT;
					inst[max][index[max]].obj.transform.Rotate(0, 180, 0);
				}
			}
			inst[max][index[max]].obj.particleSystem.Play();
			// Round-robin through the pool: with instNb 3, plays 0, 1, 2, 0.
			index[max] = (index[max] + 1) % effects[max].instNb;
		}
	}
}
