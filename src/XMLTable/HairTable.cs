/*
 * Holds one hair row: an index, a 3 by 3 grid of names and two 3 by 3 grids of image file names,
 * one with the F prefix and one with B, each stored as nine flat fields. Name, ImgFileNameF and
 * ImgFileNameB rebuild their jagged arrays on every read, so changing a returned array never
 * alters the row.
 */
using System.Xml.Serialization;
using FenbeNia;

namespace XMLTable
{
	public class HairTable
	{
		public HairTable()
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
	
	    /// <summary>
	    /// First digit picks the inner array, second the element: Name[1][2] is name1_2.
	    /// </summary>
	    public virtual string[][] Name
	    { get{ return new string[][]{new string[] {name0_0, name0_1, name0_2}, new string[] {name1_0, name1_1, name1_2}, new string[] {name2_0, name2_1, name2_2}}; } }
		
	   public virtual string imgFileNameF_0_0
	   { get; set; }
		
	   public virtual string imgFileNameF_0_1
	   { get; set; }
		
	   public virtual string imgFileNameF_0_2
	   { get; set; }
		
	   public virtual string imgFileNameF_1_0
	   { get; set; }
		
	   public virtual string imgFileNameF_1_1
	   { get; set; }
		
	   public virtual string imgFileNameF_1_2
	   { get; set; }
		
	   public virtual string imgFileNameF_2_0
	   { get; set; }
		
	   public virtual string imgFileNameF_2_1
	   { get; set; }
		
	   public virtual string imgFileNameF_2_2
	   { get; set; }
	
	    /// <summary>
	    /// The digits after F_ give the indices, so ImgFileNameF[2][0] is imgFileNameF_2_0.
	    /// </summary>
	    public virtual string[][] ImgFileNameF
	    { get{ return new string[][]{new string[] {imgFileNameF_0_0, imgFileNameF_0_1, imgFileNameF_0_2}, new string[] {imgFileNameF_1_0, imgFileNameF_1_1, imgFileNameF_1_2}, new string[] {imgFileNameF_2_0, imgFileNameF_2_1, imgFileNameF_2_2}}; } }
	
	   public virtual string imgFileNameB_0_0
	   { get; set; }
		
	   public virtual string imgFileNameB_0_1
	   { get; set; }
		
	   public virtual string imgFileNameB_0_2
	   { get; set; }
		
	   public virtual string imgFileNameB_1_0
	   { get; set; }
		
	   public virtual string imgFileNameB_1_1
	   { get; set; }
		
	   public virtual string imgFileNameB_1_2
	   { get; set; }
		
	   public virtual string imgFileNameB_2_0
	   { get; set; }
		
	   public virtual string imgFileNameB_2_1
	   { get; set; }
		
	   public virtual string imgFileNameB_2_2
	   { get; set; }
	
	    /// <summary>
	    /// Same layout for the B set: ImgFileNameB[0][1] is imgFileNameB_0_1.
	    /// </summary>
	    public virtual string[][] ImgFileNameB
	    { get{ return new string[][]{new string[] {imgFileNameB_0_0, imgFileNameB_0_1, imgFileNameB_0_2}, new string[] {imgFileNameB_1_0, imgFileNameB_1_1, imgFileNameB_1_2}, new string[] {imgFileNameB_2_0, imgFileNameB_2_1, imgFileNameB_2_2}}; } }
	}
}
