/*
 * Shows text received on the "showMsg" messenger event in a UILabel, then clears it after showTime
 * seconds. showMsg records the text and start time, and OnGUI polls DoShowMsg to update or hide
 * the label.
 */
using UnityEngine;

public class ShowMessage : MonoBehaviour {
    public string strMsg;
    public bool bShow;
    public float startTime;
    public UILabel guiText;
    public float showTime = 6f;

    void Awake()
    {
        Messenger<string>.AddListener("showMsg", showMsg);
        guiText.gameObject.SetActiveRecursively(true); //always show the message box
    }

    void Update()
    {
        
    }

    void OnGUI()
    {
        DoShowMsg();
    }

    public void showMsg(string msg)
    {
        Debug.Log(msg);
        strMsg = msg;
        bShow = true;
        startTime = Time.time;
        guiText.gameObject.SetActiveRecursively(true); //always show the message box
    }

    public void DoShowMsg()
    {
        if (bShow)
        {
            // With showTime 6 and a message arriving at time 10, the text stays until Time.time
            // passes 16.
            if (Time.time - startTime > showTime)
            {
                bShow = false;
                guiText.text = string.Empty;
                guiText.gameObject.SetActiveRecursively(false);
            }
            else
            {
                guiText.text = strMsg;
            }
        }
    }
}
