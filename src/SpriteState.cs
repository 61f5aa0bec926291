/*
 * Sets the child MeshRenderer's material to match a boolean read from Saves under the saveData
 * key. Start applies it once, and each FixedUpdate polls the value and changes the material only
 * when it differs from the last one applied.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/**
 * Change Material of a gameObject regarding one 
 * specific boolean value stored in the saves.
 */
public class SpriteState : MonoBehaviour {

    [Serializable]
	protected struct s_states {
		public Material mat;
		public bool state;
	}

	[SerializeField]
	protected List<s_states> states = new List<s_states>();

	public string saveData;

	protected bool newState;
	protected bool lastState;
	protected MeshRenderer sr;

	// Use this for initialization
	void Start () {
		this.lastState = Saves.GetValue(saveData, false);
		ChangeState (this.lastState);
	}
	
	void FixedUpdate () {
		this.newState = Saves.GetValue(saveData, false);
		if(lastState != newState)
		{
			ChangeState(this.newState);
			this.lastState = newState;
		}
	}

    public void ChangeState(bool newState)
    {
        foreach (s_states st in this.states)
        {
            // The first entry whose state matches is used, and if no entry matches the material is
            // left unchanged.
            if (st.state == newState)
            {
				if(!sr)
                	sr = GetComponentInChildren<MeshRenderer>();
				if(sr)
					sr.material = st.mat;
                break;
            }
        }
    }
}
