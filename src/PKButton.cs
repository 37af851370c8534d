/*
 * Tracks whether the button is held between mouse down and up, and reports a completed click by
 * its index to its one listener, if any.
 */
using UnityEngine;

public class PKButton : MonoBehaviour {
	public interface IPKButtonListener{
		void PKButton_Clicked(int buttonIndex);
	}

	public int buttonIndex;
	public bool IsPressed{get;private set;}
	IPKButtonListener pkButtonListener;

	public void addPKButtonListener(IPKButtonListener pkButtonListener){
		this.pkButtonListener = pkButtonListener;
	}

	void OnMouseDown(){
		IsPressed = true;
	}

	void OnMouseUp(){
		IsPressed = false;
	}

	void OnMouseUpAsButton(){
		if(pkButtonListener != null){
			pkButtonListener.PKButton_Clicked(buttonIndex);
		}
	}
}
