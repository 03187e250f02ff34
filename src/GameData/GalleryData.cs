/*
 * Gallery entry that holds five character looks for one idx, each starting as an empty
 * CharSetData. SetCurCharSetData copies the player's current look from PData into one slot.
 */
namespace GameData {
	[System.Serializable]
	public class GalleryData {
		public GalleryData(int _idx) {
			idx = _idx;
			
			charSetData = new CharSetData[5];
			for(int i = 0; i < charSetData.Length; i++) {
				charSetData[i] = new CharSetData();
			}
			
			isKkoShare = new bool[2];
		}
		
		public virtual int idx { get; set; }
		
		public virtual CharSetData[] charSetData { get; set; }
		
		public virtual bool[] isKkoShare { get; set; }
		
		public void SetCurCharSetData(int _idx) {
			// The copy goes element by element, so the slot keeps its values when
			// PData.charSetData changes later. The fourth style entry lies beyond the face-length
			// loop and is copied separately.
			for(int i = 0; i < PData.charSetData.face.Length; i++) {
				charSetData[_idx].face[i] = PData.charSetData.face[i];
				charSetData[_idx].hair[i] = PData.charSetData.hair[i];
				charSetData[_idx].style[i] = PData.charSetData.style[i];
			}
			
			charSetData[_idx].style[3] = PData.charSetData.style[3];
			
			if(_idx >= (int)UI_Char.Type.Final) {
				charSetData[_idx].finalType = PData.charSetData.finalType;
			}
		}
	}
}
