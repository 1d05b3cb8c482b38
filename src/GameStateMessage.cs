/*
 * Shows a plain text message dialog. SetText must store the text before the state is entered,
 * because OnEnter hands it to the dialog; OnExit hides the dialog again.
 */
using UnityEngine;

/*
主菜单-信息状态

只显示文字
*/

public class GameStateMessage : FSMGameState
{
	private string text = string.Empty;
	public string comeFrom = string.Empty;

	public GameStateMessage()
	{
		stateType = GAMESTATETYPE.GameStateMessage;
	}

	public override void OnEnter()
	{
		UIManager.Instance.ShowMessageDialog(text);
	}

	public override void OnExit()
	{
		UIManager.Instance.HideMessageDialog();
	}

	public override void Update()
	{
	}

	public void SetText(string _text)
	{
		text = _text;
	}
}
