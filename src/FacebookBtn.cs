using UnityEngine;

/// <summary>
/// Button that forwards its message, with its post, to the FacebookManager found on Controller.
/// </summary>
public class FacebookBtn : iOnClick
{
	private FacebookManager manager;

	public FacebookManager.e_message message;

	public FacebookManager.s_Feed post;

	void Start ()
	{
		base.Start ();

		manager = this.Controller.GetComponent<FacebookManager>();
	}

	void Update ()
	{
		base.Update ();
	}

	public override void OnClick ()
	{
		manager.MessageReceiver (message, post);
	}
}
