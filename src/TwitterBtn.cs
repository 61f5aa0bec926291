using UnityEngine;

public class TwitterBtn : iOnClick
{
	private TwitterManager manager;

	public TwitterManager.e_message message;

	public string additionalText = string.Empty;

	// Use this for initialization
	void Start ()
	{
		base.Start ();

		// Needs a TwitterManager on the same object as Controller; otherwise manager stays null
		// and OnClick throws.
		manager = this.Controller.GetComponent<TwitterManager>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		base.Update ();
	}

	public override void OnClick ()
	{
		manager.MessageReceiver (message, additionalText);
	}
}
