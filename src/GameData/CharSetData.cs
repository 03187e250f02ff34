/*
 * Serializable character look: sprite names for each face, hair and style layer, plus a final-type
 * code. The empty constructor sizes the arrays 3, 3 and 4 and sets finalType to none.
 */
namespace GameData {
	[System.Serializable]
	public class CharSetData {
		public CharSetData() {
			face = new string[3];
			hair = new string[3];
			style = new string[4];
			finalType = (int)Constants.FinalType.none;
		}
		
		public CharSetData(string[] _face, string[] _hair, string[] _style, int _finalType = (int)Constants.FinalType.none) {
			face = _face;
			hair = _hair;
			style = _style;
			finalType = _finalType;
		}
		
		public virtual string[] face { get; set; }
		
		public virtual string[] hair { get; set; }
		
		public virtual string[] style { get; set; }
		
		public virtual int finalType { get; set; }
	}
}
