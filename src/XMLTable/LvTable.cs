/*
 * Holds one level row: title texts, the appleBPtrue and appleBPfalse texts, a ment text, and
 * reqBP, which ReqBP parses to an int on each read.
 */
using System.Xml.Serialization;
using FenbeNia;

namespace XMLTable
{
	public class LvTable
	{
		public LvTable()
		{
			FenbeNia.Prisalin.InitTableStringProperty(this);
		}
		
	    public virtual int idx
	    { get; set; }
		
	    public virtual string title
	    { get; set; }
		
	    public virtual string titleDesc
	    { get; set; }
		
	    public virtual string appleBPtrue
	    { get; set; }
		
	    public virtual string appleBPfalse
	    { get; set; }
		
	    public virtual string ment
	    { get; set; }
		
	    public virtual string reqBP
	    { get; set; }
		
	    public virtual int ReqBP
	    { get{ return int.Parse(reqBP); } }
	}
}
