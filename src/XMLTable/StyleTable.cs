using System.Xml.Serialization;
using FenbeNia;

namespace XMLTable
{
	/// <summary>
	/// Same 3 by 3 layout as the card tables: Name[i][j] reads name{i}_{j} and ImgFileName[i][j]
	/// reads imgFileName{i}_{j}.
	/// </summary>
	public class StyleTable
	{
		public StyleTable()
		{
			FenbeNia.Prisalin.InitTableStringProperty(this);
		}
		
	    public virtual int idx
	    { get; set; }
		
	   public virtual string name0_0
	   { get; set; }
		
	   public virtual string name0_1
	   { get; set; }
		
	   public virtual string name0_2
	   { get; set; }
		
	   public virtual string name1_0
	   { get; set; }
		
	   public virtual string name1_1
	   { get; set; }
		
	   public virtual string name1_2
	   { get; set; }
		
	   public virtual string name2_0
	   { get; set; }
		
	   public virtual string name2_1
	   { get; set; }
		
	   public virtual string name2_2
	   { get; set; }
	
	    public virtual string[][] Name
	    { get{ return new string[][]{new string[] {name0_0, name0_1, name0_2}, new string[] {name1_0, name1_1, name1_2}, new string[] {name2_0, name2_1, name2_2}}; } }
		
	   public virtual string imgFileName0_0
	   { get; set; }
		
	   public virtual string imgFileName0_1
	   { get; set; }
		
	   public virtual string imgFileName0_2
	   { get; set; }
		
	   public virtual string imgFileName1_0
	   { get; set; }
		
	   public virtual string imgFileName1_1
	   { get; set; }
		
	   public virtual string imgFileName1_2
	   { get; set; }
		
	   public virtual string imgFileName2_0
	   { get; set; }
		
	   public virtual string imgFileName2_1
	   { get; set; }
		
	   public virtual string imgFileName2_2
	   { get; set; }
	
	    /// <summary>
	    /// A new jagged array is built on each access; writes into it do not reach the row.
	    /// </summary>
	    public virtual string[][] ImgFileName
	    { get{ return new string[][]{new string[] {imgFileName0_0, imgFileName0_1, imgFileName0_2}, new string[] {imgFileName1_0, imgFileName1_1, imgFileName1_2}, new string[] {imgFileName2_0, imgFileName2_1, imgFileName2_2}}; } }
	}
}
