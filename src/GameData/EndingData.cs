/*
 * Record of one ending: its index, the character look to show and two share flags. The title is
 * read from the ending table on every access rather than stored.
 */
using System.Linq;

namespace GameData {
	[System.Serializable]
	public class EndingData {
		public EndingData() {
		}
		
		public EndingData(int _idx, CharSetData cData) {
			idx = _idx;
			charSetData = cData;
			isKkoShare = new bool[2];
		}
		
		public EndingData(int _idx, bool buyEnding) {
			idx = _idx;
			// The table's endingIdx is one-based, so idx 0 matches the row with endingIdx 1. First
			// throws when no row matches.
			XMLTable.EndingTable etTable = FenbeNia.PrinoToSingletonGameObject<FenbeNia.XMLTableManager>.Instance.endingTable.First(et => et.endingIdx == idx+1);
			charSetData = new CharSetData(etTable.DefImgFace, etTable.DefImgHair, etTable.DefImgStyle);
			isKkoShare = new bool[2];
		}
		
		public virtual int idx { get; set; }
		
		public virtual string EndingTitle { 
			get {
				return FenbeNia.PrinoToSingletonGameObject<FenbeNia.XMLTableManager>.Instance.endingTable.First(et => et.endingIdx == idx+1)
					.endingTitle;
			}
		}
				
		public virtual CharSetData charSetData { get; set; }
		
		public virtual bool[] isKkoShare { get; set; }
	}
}
