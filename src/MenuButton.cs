using UnityEngine;

/// <summary>
/// Button that forwards its chosen message to the MenuControl found on Controller.
/// </summary>
public class MenuButton : iOnClick {
	public MenuControl.e_message message;

	private MenuControl menu;

	// Use this for initialization
	void Start () {
		base.Start();
		menu = Controller.GetComponent<MenuControl>();
	}

	// Update is called once per frame
	void Update () {
		base.Update();
	}

	public override void OnClick ()
	{
		menu.MessageReceiver(message);
	}
}
