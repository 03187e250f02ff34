/*
 * Card descriptor that holds a tab type and an entry index. Its display name and image file are
 * not stored: each read looks them up in the XML card tables for the current PData.Lv. The
 * constructor sets idx to -1 through Init, so a caller such as UI_Card.SetInfo must give idx a
 * valid value before either lookup is read.
 */
namespace GameData {
	[System.Serializable]
	public class CardData {
		public CardData(int _type) {
			type = _type;
			Init ();
		}
		
		public virtual int type { get; set; }
		
		public virtual int idx { get; set; }
		
		public virtual string nameString {
			get {
				XMLTable.HairCardTable hairCardTable = FenbeNia.PrinoToSingletonGameObject<FenbeNia.XMLTableManager>.Instance.hairCardTable[PData.Lv];
				XMLTable.FaceCardTable faceCardTable = FenbeNia.PrinoToSingletonGameObject<FenbeNia.XMLTableManager>.Instance.faceCardTable[PData.Lv];
				XMLTable.StyleCardTable styleCardTable = FenbeNia.PrinoToSingletonGameObject<FenbeNia.XMLTableManager>.Instance.styleCardTable[PData.Lv];
				
				// The lookup has two levels: PData.preCardDataIdx[type] picks the row set for this
				// type, then idx picks the entry. Any type other than the 헤어 and 얼굴 tabs falls
				// through to the style table.
				switch(type) {
				case (int)Constants.Tab.헤어:
					return hairCardTable.Name[PData.preCardDataIdx[type]][idx];
				case (int)Constants.Tab.얼굴:
					return faceCardTable.Name[PData.preCardDataIdx[type]][idx];
				default:
					return styleCardTable.Name[PData.preCardDataIdx[type]][idx];
				}
			}
		}
		
		public virtual string imgFileName {
			get {
				XMLTable.HairCardTable hairCardTable = FenbeNia.PrinoToSingletonGameObject<FenbeNia.XMLTableManager>.Instance.hairCardTable[PData.Lv];
				XMLTable.FaceCardTable faceCardTable = FenbeNia.PrinoToSingletonGameObject<FenbeNia.XMLTableManager>.Instance.faceCardTable[PData.Lv];
				XMLTable.StyleCardTable styleCardTable = FenbeNia.PrinoToSingletonGameObject<FenbeNia.XMLTableManager>.Instance.styleCardTable[PData.Lv];
				
				switch(type) {
				case (int)Constants.Tab.헤어:
					return hairCardTable.ImgFileName[PData.preCardDataIdx[type]][idx];
				case (int)Constants.Tab.얼굴:
					return faceCardTable.ImgFileName[PData.preCardDataIdx[type]][idx];
				default:
					return styleCardTable.ImgFileName[PData.preCardDataIdx[type]][idx];
				}
			}
		}
		
		public void Init () {
			idx = -1;
		}
	}
}
