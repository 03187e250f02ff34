/*
 * Editor-style helpers that gather every UILabel under this object, inactive ones included, and
 * either give them all one bitmap font or log their names and texts. A label counts as localized
 * or static depending on whether its own object carries a UILocalize. Each method collects the
 * labels afresh, so calls share no state and can run in any order.
 */
using UnityEngine;
using System.Xml.Serialization;

public class ChangeFontType : MonoBehaviour {
	
	public void OnRevertFontType(UIFont _uiFont)
	{
		// Passing true takes in labels on inactive children too, so hidden panels get the new font
		// as well.
		UILabel[] lableList = GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < lableList.Length; ++i)
		{
			Debug.Log("LabelName  " + lableList[i].name + "ChangeSuccess!!");
				lableList[i].bitmapFont = _uiFont; 
			  
		}
	}
	
	public void OnShowLabelText()
	{
		UILabel[] lableList = GetComponentsInChildren<UILabel>(true);
		Debug.Log("**** Label Count : " + lableList.Length + " ***");
		for (int i = 0; i < lableList.Length; ++i)
		{
			Debug.Log("- LabelName : " + lableList[i].name + ", Text : " + lableList[i].text);
		}
	}
	
	public void OnShowStaticLabel()
	{
		UILabel[] lableList = GetComponentsInChildren<UILabel>(true);
		int staticLabelCnt = 0;
		for (int i = 0; i < lableList.Length; ++i)
		{
			// Only a UILocalize on the label's own GameObject counts; one on a parent still leaves
			// the label static.
			if(lableList[i].GetComponent<UILocalize>() == null)
			{
				Debug.Log("- LabelName : " + lableList[i].name + ", Text : " + lableList[i].text);
				staticLabelCnt++;
			}
		}
		Debug.Log("*** Static Label Count : " + staticLabelCnt + " ***");
	}
	
	public void OnShowLocalizeLabel()
	{
		UILabel[] lableList = GetComponentsInChildren<UILabel>(true);
		int locaLabelCnt = 0;
		for (int i = 0; i < lableList.Length; ++i)
		{
			if(lableList[i].GetComponent<UILocalize>() != null)
			{
				Debug.Log("- LabelName : " + lableList[i].name + ", Text : " + lableList[i].text);
				locaLabelCnt++;
			}
		}
		Debug.Log("*** Static Label Count : " + locaLabelCnt + " ***");
	}
	
	public void OnChangeTextByKey(string _FindingText, string _Key)
	{
		Debug.Log("FindingText : "+_FindingText+" , Key : "+_Key);
	}
	
}
