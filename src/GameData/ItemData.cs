/*
 * Per-item progress record whose level, experience and count are kept as strings and parsed on
 * every read. Create and Destroy change the count, capped at Constants.ItemMaxCnt. GetItem turns
 * one held item into experience, and Upgrade pays coins and raises the level; all of these except
 * Destroy save through StorageManager.
 */
using FenbeNia;

namespace GameData {
	[System.Serializable]
	public class ItemData {	
		public ItemData() {	
			Lv = 0;	
			Exp = 0;
			Count = 0;
		}
		
		public ItemData(int _idx) {
			idx = _idx;
			Lv = 0;
			Exp = 0;	
			Count = 0;
		}
		
		public virtual int idx { get; set; }
		
		public virtual int Lv { 
			get {
				return int.Parse(lv);
			} 	
			set {
				lv = value.ToString();
			}
		}
		
		public virtual int Exp { 
			get {
				return int.Parse(exp);
			} 
			set {
				// Negative results are clamped to zero, so taking away more exp than is held
				// leaves "0".
				if(value < 0) {
					exp = "0";
				} else {
					exp = value.ToString();
				}
			}
		}
		
		public virtual int Count {
			get {
				return int.Parse(count);
			} 
			set {
				count = value.ToString();
			}
		}
		
		public virtual int Price {
			get {
				// Level 9 and above reports price 0. Otherwise the price comes from the next
				// level's row; for example, Lv 2 reads itemTable[3].
				if(Lv >= 9) {
					return 0;
				} else {
					return int.Parse(PrinoToSingletonGameObject<XMLTableManager>.Instance.itemTable[Lv+1].price);
				}
			}
		}
		
		string lv;
		string exp;
		string count;
		
		public bool Create() {
			if(Count >= Constants.ItemMaxCnt) {
				return false;
			} else {
				Count++;
				// A save happens only when the new count is a multiple of 5, for example at 5 or
				// 10.
				if(Count > 0 && Count % 5 == 0) {
					StorageManager.SetSerializePData(PData.itemData);	
				}
			}
			return true;
		}
		
		public void Upgrade() {
			// 지불
			AssetInfo assetInfo = new AssetInfo(AssetInfo.Type.COIN, PrinoToSingletonGameObject<XMLTableManager>.Instance.itemTable[Lv+1].Price);
			AssetInfo.CheckAsset(assetInfo);
			// Lv
			Lv++;
			PrinoToSingletonGameObject<StorageManager>.Instance.Save(StorageManager.SaveData.All);		// Lv, coin
		}
		
		/// <summary>
		/// Adds the exp for table level _lv, removes one item, then saves.
		/// </summary>
		public void GetItem(int _lv) {
			Exp += PrinoToSingletonGameObject<XMLTableManager>.Instance.itemTable[_lv].Exp;
			Destroy();
			
			StorageManager.SetSerializePData(PData.itemData);
		}
		
		public bool Destroy() {
			if(Count <= 0) {
				return false;
			} else {
				Count--;
				return true;
			}
		}
		
		public bool IsMaxExp() {
			// Items of the cta tab never count as full. Any other item is full only while the
			// player level is 5 or lower and its exp reaches that level's ReqBP.
			if(idx == (int)Constants.CurTab.cta) {
				return false;
			} else if(PData.Lv <= 5 && Exp >= PrinoToSingletonGameObject<XMLTableManager>.Instance.lvTable[PData.Lv].ReqBP) {
				return true; 
			} else {
				return false;
			}
		}
	}
}
