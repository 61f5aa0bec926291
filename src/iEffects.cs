/*
 * Base for components that create pooled copies of each configured effect prefab under one
 * container object and leave EmitEffect to subclasses. Start builds inst with one array of instNb
 * copies per effects entry and sets the matching index entry to zero. OnDestroy destroys the
 * container and the copies under it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * Should add an iEffects component to your cannon.
 */
public abstract class iEffects : MonoBehaviour
{
	[Serializable]
	public struct s_effects
	{		
		public GameObject obj;
		public Vector3 pos;
		public Enums.e_pos direction;
		public Enums.e_soundCategory category;
		public int instNb;
	}

	public List<s_effects> effects = new List<s_effects>();

	protected GameObject ContEffects;
	protected s_effects[][] inst;
	protected int[] index;

	public abstract void EmitEffect(Enums.e_pos direction = Enums.e_pos.NONE, Enums.e_soundCategory category = Enums.e_soundCategory.NONE);

	protected void OnDestroy()
	{
		Destroy(ContEffects);
	}

	protected void Start()
	{
		int i,j;

		ContEffects = new GameObject();
		ContEffects.name = this.gameObject.name + "_contEffects";
		index = new int[this.effects.Count];
		inst = new s_effects[this.effects.Count][];

		for(i = 0 ; i < effects.Count ; i ++)
		{
			inst[i] = new s_effects[effects[i].instNb];
			this.index[i] = 0;

			for(j = 0 ; j < effects[i].instNb ; j ++)
			{
				// Each copy is placed at the entry's pos with the prefab's own rotation. Only obj
				// and direction are set, so category and instNb keep their default values.
				inst[i][j].obj = (GameObject)Instantiate(effects[i].obj, effects[i].pos, effects[i].obj.transform.rotation);
				inst[i][j].obj.transform.parent = this.ContEffects.transform;
				inst[i][j].direction = effects[i].direction;
			}
		}
	}
}
