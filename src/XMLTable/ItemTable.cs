/*
 * Holds one item row. Level, exp and price are kept as text and read as integers through Lv, Exp
 * and Price. It also holds a popup description, plus three names and three descriptions grouped by
 * Name and Desc.
 */
using System.Xml.Serialization;
using FenbeNia;

namespace XMLTable
{
	public class ItemTable
	{
		/// <summary>
		/// Every string starts empty. int.Parse rejects empty text, so Lv, Exp and Price throw on
		/// read until lv, exp and price hold integer text such as "3".
		/// </summary>
		public ItemTable()
		{
			lv = string.Empty;
			exp = string.Empty;
			price = string.Empty;
			descPu = string.Empty;
			name0 = string.Empty;
			name1 = string.Empty;
			name2 = string.Empty;
			desc0 = string.Empty;
			desc1 = string.Empty;
			desc2 = string.Empty;
		}
		
	    public virtual int idx
	    { get; set; }
		
	    public virtual string lv
	    { get; set; }
		
	    public virtual int Lv
	    { get{ return int.Parse(lv); } }
		
	    public virtual string exp
	    { get; set; }
		
	    public virtual int Exp
	    { get{ return int.Parse(exp); } }
		
	    public virtual string price
	    { get; set; }
		
	    public virtual int Price
	    { get{ return int.Parse(price); } }
		
	    public virtual string descPu
	    { get; set; }
		
	   public virtual string name0
	   { get; set; }
		
	   public virtual string name1
	   { get; set; }
		
	   public virtual string name2
	   { get; set; }
	
	    public virtual string[] Name
	    { get{ return new string[] {name0, name1, name2}; } }
		
	   public virtual string desc0
	   { get; set; }
		
	   public virtual string desc1
	   { get; set; }
		
	   public virtual string desc2
	   { get; set; }
	
	    public virtual string[] Desc
	    { get{ return new string[] {desc0, desc1, desc2}; } }
	}
}
