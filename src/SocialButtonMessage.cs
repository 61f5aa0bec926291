using UnityEngine;

/// <summary>
/// Button that forwards its chosen message to the GameService found on Controller.
/// </summary>
public class SocialButtonMessage : iOnClick {
	public GameService.e_message socialMessage;
	
	
	private GameService service;
	
	// Use this for initialization
	void Start () {
		// base.Start and base.Update are called explicitly so the iOnClick setup still runs.
		base.Start();
		service = Controller.GetComponent<GameService>();
		
	}
	
	// Update is called once per frame
	void Update () {
		base.Update();
	}
	
	public override void OnClick ()
	{
		service.MessageReceiver(socialMessage);
	}
}
