using UnityEngine;

public class SinglePanelMgr
{
    private const string MessageBoxPath = "UI/MessageBox";

    /// <summary>
    /// Opens a message box with the text and one or two buttons; the second is hidden when it is
    /// null. A click runs the button's buttonFunc and buttonDelegate, then closes the box. type,
    /// option, priority and flag would rank boxes that wait in a queue; one box at a time has none.
    /// </summary>
    public void MessagePanel(MsgType type, string text, ButtonInformation first, ButtonInformation second, int option, MsgPriority priority, bool flag)
    {
        GameObject box = Object.Instantiate(ResourcesManager.sharedInstance.SyncLoadUIAsset<GameObject>(MessageBoxPath, null));
        UIHelps.GetComponentInChild<UILabel>(box, "Text").text = text;
        SetButton(box, "Button1", first);
        SetButton(box, "Button2", second);
    }

    private void SetButton(GameObject box, string path, ButtonInformation info)
    {
        GameObject button = UIHelps.GetGameObject(box.transform, path);
        button.SetActive(info != null);
        if (info == null)
        {
            return;
        }
        UIHelps.GetComponentInChild<UILabel>(button, "Label").text = info.buttonName;
        UIEventListener.Get(button).onClick = (go) =>
        {
            if (info.buttonFunc != null)
            {
                info.buttonFunc();
            }
            if (info.buttonDelegate != null)
            {
                info.buttonDelegate(go);
            }
            Object.Destroy(box);
        };
    }
}
