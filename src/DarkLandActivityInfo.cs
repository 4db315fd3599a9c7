/*
 * Displays a panel with a timer row and a magic crystal count. Awake fills the static labels,
 * shows the current crystal count and wires the time button to a confirmation dialog. When the
 * player confirms, a "DarkLandAddTime" message is sent to the server. SetData replaces the time
 * and count labels with values supplied by the caller.
 */
using UnityEngine;
using Network;
using Locale;

public class DarkLandActivityInfo : MonoBehaviour
{
	private Transform m_buyBtn;
	void Awake ()
	{
		transform.Find ("Time/Desc").GetComponent<UILabel> ().text = TextManager.GetText_S ((TextDef)378799);
		transform.Find ("Num/Desc").GetComponent<UILabel> ().text = TextManager.GetText_S ((TextDef)487191);
		// This is only the starting value, read from persistent role data; SetData overwrites this
		// same label.
		transform.Find ("Num/Value/Label").GetComponent<UILabel> ().text = GwScene.LPersistentData.props.GetBaseProp<int> (RolebaseAttribute.MagicCrystal).ToString ();
		m_buyBtn = transform.Find ("Time/Button");
		UIEventListener.Get (m_buyBtn.gameObject).onClick += OnClick_AddTime;
		SetTimevisual ();
	}

	private void SetTimevisual()
	{
		var bg = transform.Find ("Bg").GetComponent<UISprite> ();
		var time = transform.Find ("Time");
		// The background shrinks from 120 to 75 when the time row is hidden, so the panel has no
		// empty gap.
		if (DarkLandLogic.IsTiming) {
			time.gameObject.SetActive (true);
			bg.height = 120;
		} else {
			time.gameObject.SetActive (false);
			bg.height = 75;
		}
	}
		
	void OnClick_AddTime (GameObject go)
	{
		var info = new ButtonInformation ();
		info.buttonName = Singleton<TextManager>.Instance.GetTextConfirm ();
		// Only the confirm button sends the add-time message; the cancel button has no callback.
		info.buttonFunc = SendAddTimeMsg;

		var info1 = new ButtonInformation ();
		info1.buttonName = Singleton<TextManager>.Instance.GetTextCancel ();
		info1.buttonFunc = null;

		Singleton<SinglePanelMgr>.Instance.MessagePanel (MsgType.SystemMsg, string.Format (TextManager.GetText_S ((TextDef)292927)), info, info1, 0, MsgPriority.Low, true);

	}

	void SendAddTimeMsg ()
	{
		Connection.Send ("DarkLandAddTime");
	}

	void SetBuyTimeAvailable (bool value)
	{
		m_buyBtn.gameObject.SetActive (value);

	}

	public void SetData (int time, int num)
	{
		int min = 0;
		int sec = 0;
		int newTime = 0;
		// The minutes and seconds from this call fill the format's first two slots, in that order.
		GameTime.TransSecondsToTime (time, out min, out sec, out newTime);
		transform.Find ("Time/Value/Label").GetComponent<UILabel> ().text = string.Format (TextManager.GetText_S ((TextDef)171461), min, sec);
		transform.Find ("Num/Value/Label").GetComponent<UILabel> ().text = num.ToString ();
	}

}
