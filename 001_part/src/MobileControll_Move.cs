/*
 * Draws two on-screen buttons. Each frame that the player is not auto-moving and Game_State is 0,
 * a held press over the right or left button sets state 1 or 2 (otherwise 0). That state picks
 * which PlayerMoveScript call runs.
 */
using UnityEngine;

public class MobileControll_Move : MonoBehaviour {
	private Rect rectright;
	private Rect rectleft;

	public Texture2D IMG_RIGHT;
	public Texture2D IMG_LEFT;

	bool ontouch;

	//0 idle 1 right 2 left

	public int state;
	void Start () {
		state = 0;
		// Each button is a square 0.7 of half the screen width, with its top at 29/40 of the
		// height. On an 800-wide screen it is 280 wide: the left button spans 120–400 and the
		// right spans 400–680, so they meet at the centre.
		float widthsize = (Screen.width / 2 )* 0.7f;

		float plus = (Screen.width / 2) - widthsize;
		rectright = new Rect (Screen.width / 2, (int)(Screen.height /40f* 29f), widthsize, widthsize);
		rectleft = new Rect (plus, (int)(Screen.height /40f* 29f), widthsize, widthsize);
		ontouch = false;

	}
	
	void Update () {

		if (!PlayerMoveScript.instance.AutoMove) {
			if (GameScript.Game_State == 0) {
				InPutMove ();

				switch (state) {
				case 0:
					PlayerMoveScript.instance.moveout ();
					break;
				case 1:
					PlayerMoveScript.instance.rightmove ();
					break;
				case 2:
					PlayerMoveScript.instance.leftmove ();
					break;
				}
			}
		}
	}

	void InPutMove()
	{
		if(Input.GetMouseButtonDown (0)) {

			ontouch = true; 
		}
		if(Input.GetMouseButtonUp (0)) {

			ontouch = false; 
		}

		// Mouse y counts from the bottom and GUI rects from the top, so y is flipped before the
		// test. A press that slides off both buttons yields 0.
		if (rectright.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && ontouch) {
			state = 1;
			
		} else if (rectleft.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && ontouch) {
			state = 2;
			
			
		} else {
			state =0;			
		}
	}


	void OnGUI()
	{

		if (!PlayerMoveScript.instance.AutoMove) {
			if (GameScript.Game_State == 0) {
				GUI.DrawTexture (rectright, IMG_RIGHT);
				GUI.DrawTexture (rectleft, IMG_LEFT);
			}
		}
	}
}
