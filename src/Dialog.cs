/*
 * Shared pause, win and game-over popup: Show picks the title, button and snail sprites for the
 * type and activates the dialog, and each button click becomes a result code for the one
 * registered listener. In the GameScreen shown, code 0 resumes, 1 and 2 reload the game scene and
 * 3 loads the main menu.
 */
using UnityEngine;
using EvmeTo;

public class Dialog : MonoBehaviour, PKButton.IPKButtonListener
{
	public enum DialogType
	{
		PAUSE,GAMEOVER, WIN
	}

	public Sprite[] titleSprites;
	public Sprite[] buttonSprites;
	public Sprite[] snailSprites;

	public GameObject title;
	public PKButton[] pkButtons;
	public GameObject snail;

	private DialogType dialogType;

	private IDialogListener dialogListener;

	public interface IDialogListener
	{
		void Dialog_ButtonClicked(int buttonIndex);
	}

	public void addDialogListener(IDialogListener dialogListener)
	{
		this.dialogListener = dialogListener;
	}

	// Use this for initialization
	void Start () {
		// Button indices come from array order, so pkButtons needs at least three entries to match
		// the fixed indices 0 to 2 used by Show and PKButton_Clicked.
		for(int i=0;i<pkButtons.Length;i++)
		{
			pkButtons[i].addPKButtonListener(this);
			pkButtons[i].buttonIndex = i;
		}
	}

	public void Show(DialogType dialogType)
	{
		// The stored type decides later how clicks are mapped, so it is set before the dialog
		// becomes visible.
		this.dialogType = dialogType;
		switch(dialogType)
		{
		case DialogType.PAUSE:showPauseDialog();break;
		case DialogType.WIN:showWinDialog();break;
		case DialogType.GAMEOVER:showLoseDialog();break;
		}
		gameObject.SetActive(true);
	}

	private void showPauseDialog()
	{
		// titleSprites needs three entries and buttonSprites four, indexed by the fixed positions
		// used in these three methods.
		title.GetComponent<SpriteRenderer>().sprite = titleSprites[0];
		pkButtons[0].gameObject.GetComponent<SpriteRenderer>().sprite = buttonSprites[2];
		pkButtons[1].gameObject.GetComponent<SpriteRenderer>().sprite = buttonSprites[0];
		pkButtons[2].gameObject.GetComponent<SpriteRenderer>().sprite = buttonSprites[3];

		snail.GetComponent<SpriteRenderer>().sprite = snailSprites[0];
	}

	private void showWinDialog()
	{
		title.GetComponent<SpriteRenderer>().sprite = titleSprites[1];
		pkButtons[0].gameObject.GetComponent<SpriteRenderer>().sprite = buttonSprites[1];
		pkButtons[1].gameObject.GetComponent<SpriteRenderer>().sprite = buttonSprites[0];
		pkButtons[2].gameObject.GetComponent<SpriteRenderer>().sprite = buttonSprites[3];
		snail.GetComponent<SpriteRenderer>().sprite = snailSprites[0];
	}

	private void showLoseDialog()
	{
		title.GetComponent<SpriteRenderer>().sprite = titleSprites[2];
		// Game over has no first button; it is hidden, and a click on index 0 matches no case
		// below and sends nothing.
		pkButtons[0].gameObject.SetActive(false);
		pkButtons[1].gameObject.GetComponent<SpriteRenderer>().sprite = buttonSprites[0];
		pkButtons[2].gameObject.GetComponent<SpriteRenderer>().sprite = buttonSprites[3];
		snail.GetComponent<SpriteRenderer>().sprite = snailSprites[0];
	}

	/// <summary>
	/// Maps by type: pause sends 0, 1, 3 for buttons 0, 1, 2; win sends 2, 1, 3; game over sends 1
	/// and 3 for buttons 1 and 2.
	/// </summary>
	public void PKButton_Clicked(int buttonIndex)
	{
		switch(dialogType)
		{
		case DialogType.PAUSE:
			switch(buttonIndex)
			{
			case 0:
				if(dialogListener!=null)
				{
					dialogListener.Dialog_ButtonClicked(0);
				}
				break;
			case 1:
				if(dialogListener!=null)
				{
					dialogListener.Dialog_ButtonClicked(1);
				}
				break;
			case 2:
				if(dialogListener!=null)
				{
					dialogListener.Dialog_ButtonClicked(3);
				}
				break;
			}
			break;
			
		case DialogType.WIN:
			switch(buttonIndex)
			{
			case 0:
				if(dialogListener!=null)
				{
					dialogListener.Dialog_ButtonClicked(2);
				}
				break;
			case 1:
				if(dialogListener!=null)
				{
					dialogListener.Dialog_ButtonClicked(1);
				}
				break;
			case 2:
				if(dialogListener!=null)
				{
					dialogListener.Dialog_ButtonClicked(3);
				}
				break;
			}
			break;
			
		case DialogType.GAMEOVER:
			switch(buttonIndex)
			{
			case 1:
				if(dialogListener!=null)
				{
					dialogListener.Dialog_ButtonClicked(1);
				}
				break;
			case 2:
				if(dialogListener!=null)
				{
					dialogListener.Dialog_ButtonClicked(3);
				}
				break;
			}
			break;
		}
	}
	
}
