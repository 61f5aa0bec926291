using System;
using UnityEngine;


/**
 * Implement and add this type of script to any object with a colider 2D.
 * Have to implement the variable and create an OnClick method.
 */
public abstract class iOnClick : MonoBehaviour
{
	/// <summary>
	/// Static, so setting it true blocks clicks on every iOnClick at once.
	/// </summary>
	public static bool inactiveAll = false;

	[Tooltip("Object which to send message (if tag set, object is optional)")]
	public GameObject receiverObject;

	[Tooltip("Object that have the tag (if object set, tag is optional)")]
    public string receiverTag = string.Empty;

    protected GameObject Controller;
	protected ButtonReaction btnR;

	// Use this for initialization
	virtual protected void Start ()
	{
		// receiverObject wins, and the tag is only searched when it is unset, taking the first
		// match.
		if(receiverObject == null)
		{            
			this.Controller = GameObject.FindGameObjectWithTag(receiverTag);
		}
		else
		{
            this.Controller = receiverObject;
		}
		btnR = GetComponent<ButtonReaction>();
    }

    /**
     * Implement your specific behaviour in this method.
     */
    public abstract void OnClick();

	// Update is called once per frame
	virtual protected void Update ()
	{
		if(inactiveAll == true)
			return;
		
		// A ButtonReaction, if present, replaces the plain click test.
		if(btnR != null)
		{
			if(btnR.Reaction())
				OnClick();
		}
		else
		{
			if (MouseUtils2D.CheckClick(gameObject))
			{
				OnClick();
			}
		}
	}
}
