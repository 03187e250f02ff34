/*
 * Card widget that records which card of a type is shown and fills its frame sprite, its level
 * label, its name and its item sprite through CardData's table lookups. SetInfo has to run first,
 * because it writes the idx into PData.cardData that the lookups and SetSprite read.
 */
using UnityEngine;
using FenbeNia;
using GameData;
using System.Collections.Generic;

public class UI_Card : MonoBehaviour {
	
    public UIButton btnCard;
	
	public GameObject goCardSel;

	public UISprite spriteCardItem;
	
	public UILabel[] lblInfo;
	
	// <-----              Function              ----->> //
	// Use this for initialization
    void Start () {
		
    }
	
	// Update is called once per frame
    void Update () {
        
    }
	
	public void SetInfo(int type, int idx) {
        PData.cardData[ type ].idx      = idx;
		
        btnCard.normalSprite     = "card_p7_" + (type + 1);
        lblInfo[0].text = Constants.itemName[type][(int)Constants.ItemNameInfo.text] + " " + PData.Lv + Localization.Get("text0");	// text0 : 단계
        lblInfo[1].text = PData.cardData[type].nameString;
		
        SetSprite(type);
		print("nameString : " + PData.cardData[type].nameString);
		print("imgFileName : " + PData.cardData[type].imgFileName);
	}

    private void SetSprite(int type) {
        spriteCardItem.spriteName = PData.cardData[type].imgFileName;

        // At level 3 on the 헤어 tab, the card image's last character is replaced by the last
        // character of the current hair sprite. For example, an image ending in 0 combined with
        // hair ending in 1 becomes the image ending in 1.
        if( PData.Lv == 3 && type == (int)Constants.Tab.헤어 && PData.charSetData.hair[0] != null ) {

            print(PData.charSetData.hair[0]);
            print(PData.charSetData.hair[0].Substring(PData.charSetData.hair[0].Length - 1));
            spriteCardItem.spriteName = spriteCardItem.spriteName.Remove( spriteCardItem.spriteName.Length - 1) +
                PData.charSetData.hair[0].Substring (PData.charSetData.hair[0].Length - 1); // 0,1

        }
    }
}
