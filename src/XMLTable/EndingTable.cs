/*
 * Holds one ending row: index and title, face, hair and style conditions, and default face, hair
 * and style image names. Array properties group the numbered fields and build a new array on each
 * read, so writing into one leaves the row unchanged.
 */
using System.Xml.Serialization;
using FenbeNia;

namespace XMLTable
{
	public class EndingTable
	{
		public EndingTable()
		{
			FenbeNia.Prisalin.InitTableStringProperty(this);		
		}
		
	    public virtual int idx
	    { get; set; }
		
	    public virtual int endingIdx
	    { get; set; }
		
	    public virtual string endingTitle
	    { get; set; }
		
	    public virtual string condFace
	    { get; set; }
		
	    public virtual string condHair0
	    { get; set; }
		
	    public virtual string condHair1
	    { get; set; }
		
	    public virtual string[] CondHair
	    { get{ return new string[] {condHair0, condHair1}; } }
		
	    public virtual string condStyle
	    { get; set; }
		
	    public virtual string defImgFace0
	    { get; set; }
		
	    public virtual string defImgFace1
	    { get; set; }
		
	    public virtual string defImgFace2
	    { get; set; }
		
	    public virtual string[] DefImgFace
	    { get{ return new string[] {defImgFace0, defImgFace1, defImgFace2}; } }
	
	    public virtual string defImgHair0
	    { get; set; }
		
	    public virtual string defImgHair1
	    { get; set; }
		
	    public virtual string defImgHair2
	    { get; set; }
		
	    public virtual string[] DefImgHair
	    { get{ return new string[] {defImgHair0, defImgHair1, defImgHair2}; } }
	
	    public virtual string defImgStyle0
	    { get; set; }
		
	    public virtual string defImgStyle1
	    { get; set; }
		
	    /// <summary>
	    /// Four entries, of which only the first two come from fields; the last two are always "0".
	    /// </summary>
	    public virtual string[] DefImgStyle
	    { get{ return new string[] {defImgStyle0, defImgStyle1, "0", "0"}; } }
	}
}
