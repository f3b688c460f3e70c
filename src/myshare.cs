/*
 * When the assigned UI item named sharebutton is clicked, sends a share that includes
 * things.numbertonext.
 */
using UnityEngine;

public class myshare : MonoBehaviour {
	public tk2dUIItem btn_Share;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// The handler is attached only while this object is enabled.
	/// </summary>
	void OnEnable(){
		btn_Share.OnClickUIItem += onClick;
	}
	void OnDisable(){
		btn_Share.OnClickUIItem -= onClick;
	}
	void onClick(tk2dUIItem item){
		string tempText = null;
		// Any other item name leaves tempText null.
		if(item.name == "sharebutton"){
			tempText = "我打到了第"+things.numbertonext+"关，这个游戏对我来说木有难度哇";
		}
		ShareController.Instance.ShareSDKShare("精确打击",tempText,"http://www.baidu.com");
	}
}
