/*
 * Turns button input into hero actions. Start numbers the buttons by array position and listens to
 * each one. Update polls the held left and right buttons every frame, left winning when both are
 * held, and clicks on buttons 2 to 4 jump, fire or pause.
 */
using UnityEngine;

public class MyJoystick : MonoBehaviour, PKButton.IPKButtonListener {
	public interface IMyJoystickListener{
		void MyJoystick_Pause();
	}

	// left, right, jump, fire, pause
	public PKButton[] pkButtons;
	public Character character;
	IMyJoystickListener myJoystickListener;

	public void addMyJoystickListener(IMyJoystickListener myJoystickListener){
		this.myJoystickListener = myJoystickListener;
	}

	void Start(){
		for(int i = 0; i < pkButtons.Length; i++){
			pkButtons[i].addPKButtonListener(this);
			pkButtons[i].buttonIndex = i;
		}
	}

	// The hero runs while left or right is held.
	void Update(){
		if(pkButtons[0].IsPressed){
			character.Run(-1);
		}else if(pkButtons[1].IsPressed){
			character.Run(1);
		}else{
			character.Run(0);
		}
	}

	public void PKButton_Clicked(int buttonIndex){
		switch(buttonIndex){
		case 2:
			character.Jump();
			break;
		case 3:
			character.Fire();
			break;
		case 4:
			if(myJoystickListener != null){
				myJoystickListener.MyJoystick_Pause();
			}
			break;
		}
	}

	/// <summary>
	/// Hiding stops Update, so the hero is stopped here; otherwise it would keep running in its
	/// last direction.
	/// </summary>
	public void SetActive(bool active){
		gameObject.SetActive(active);
		if(!active){
			character.Run(0);
		}
	}
}
