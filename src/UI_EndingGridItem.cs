/*
 * Grid cell for one ending, whose index is taken from the object's name. It shows either a locked
 * price button or the unlocked title together with the ending's character look.
 */
using UnityEngine;
using FenbeNia;
using GameData;
using ExtensionMethods;

public class UI_EndingGridItem : MonoBehaviour {
	public GameObject chars;
	public UILabel lblTitle;
	public UILabel lblNo;
	public UILabel lblPrice;
	public GameObject[] goType;

	// Use this for initialization
	void Start () {
		UpdateUI();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void UpdateUI() {
		int idx = name.StringRemoveStartToInt("endingGridItem(Clone)");
		
		if(PData.endingData[idx] == null) { 
			goType[0].SetActive(true);
			// From index 24 on, locked endings use the text1 label, a moved label and a different
			// button sprite instead of Constants.EndingPrice.
			if(idx >= 24) {
				lblPrice.text = Localization.Get("text1");				// 보상형 광고 시청하기
				lblPrice.transform.localPosition = new Vector2(-10, 5);
				lblPrice.transform.parent.GetComponent<UISprite>().spriteName = "btn_p14_3";
			} else {
				lblPrice.text = Constants.EndingPrice.ToString();
			}
		} else {
			lblTitle.text = PData.endingData[idx].EndingTitle;
			goType[0].SetActive(false);
			chars.GetComponent<UI_Char>().SetEndingCharUI(PData.endingData[idx].charSetData);
		}
		// The number shown is one-based; for example, idx 0 displays NO.1.
		lblNo.text = "NO." + (idx + 1);
	}
}
