using System;

namespace FenbeNia
{
	/// <summary>
	/// One wallet entry: gold (COIN, PDataBase.asset slot 0) or cash (CASH, slot 1). It is saved with
	/// PDataBase, so it stays serializable.
	/// </summary>
	[Serializable]
	public class AssetInfo
	{
		public enum Type { COIN, CASH }

		public AssetInfo(int type, int value) : this((Type)type, value)
		{
		}

		public AssetInfo(Type type, int value)
		{
			this.type = type;
			Value = value;
		}

		public virtual Type type { get; set; }

		public virtual int Value { get; set; }

		/// <summary>
		/// Setting the value also saves PDataBase.
		/// </summary>
		public virtual int Value4Save
		{
			get { return Value; }
			set
			{
				Value = value;
				StorageManager.Instance.Save(StorageManager.SaveData.PDataBase);
			}
		}

		/// <summary>
		/// "n0", as the HUD shows currency.
		/// </summary>
		public virtual string ValueToString
		{
			get { return Value.ToString("n0"); }
		}

		/// <summary>
		/// Compares ai.Value with the balance of its type. A short balance calls failDel and returns
		/// E_NoGold or E_NoCash; otherwise the value is paid and saved when pay is true.
		/// </summary>
		public static Constants.ErrorCode CheckAsset(AssetInfo ai, bool pay = true, Del failDel = null)
		{
			AssetInfo balance = PDataBase.asset[(int)ai.type];

			if (balance.Value < ai.Value)
			{
				if (failDel != null)
					failDel(null);

				return ai.type == Type.COIN ? Constants.ErrorCode.E_NoGold : Constants.ErrorCode.E_NoCash;
			}

			if (pay)
				balance.Value4Save -= ai.Value;

			return Constants.ErrorCode.S_OK;
		}

		/// <summary>
		/// Opens the two-button confirmation when the balance is enough; okDel then receives obj.
		/// </summary>
		public static void CheckAssetPu(AssetInfo ai, string text, Del okDel, Del failDel, object obj)
		{
			if (CheckAsset(ai, false, failDel) == Constants.ErrorCode.S_OK)
			{
				UIFramework.Instance.OpenPopup(text, UIFramework.ButtonType.two, okDel, obj);
			}
		}
	}
}
