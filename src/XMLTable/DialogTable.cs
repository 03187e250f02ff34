/*
 * Holds one dialog row: scene, speaker name, line, two characters with their directions, music and
 * effect names. Char and Dir bundle the character pair.
 */
using System.Xml.Serialization;
using System;
using FenbeNia;

namespace XMLTable
{
	public class DialogTable
	{
	    /// <summary>
	    /// Each string starts with fixed non-empty text, so a field never set afterwards holds that
	    /// text rather than null.
	    /// </summary>
	    public DialogTable()
		{
			scene = "배경";
			name = "이름";
			line = "대사";
			char1 = "캐릭터1";
			char2 = "캐릭터2";
			dir1 = "캐릭터1방향";
			dir2 = "캐릭터2방향";
			bgm = "배경음악";
			sfx = "효과음";
		}
		
	    public virtual int idx
	    { get; set; }
		
	    public virtual string scene
	    { get; set; }
		
	    public virtual int ani
	    { get; set; }
	
	    public virtual string name
	    { get; set; }
		
	    public virtual string line
	    { get; set; }
	
	    public virtual string char1
	    { get; set; }
	
	    public virtual string char2
	    { get; set; }
		
	    public virtual string[] Char
	    { get{ return new string[] {char1, char2}; } }
	
	    public virtual string dir1
	    { get; set; }
	
	    public virtual string dir2
	    { get; set; }
		
	    /// <summary>
	    /// Parsed with int.Parse on every read. dir1 "0" and dir2 "1" give {0, 1}, and non-integer
	    /// text throws FormatException.
	    /// </summary>
	    public virtual int[] Dir
	    { get{ return new int[] {int.Parse(dir1), int.Parse(dir2)}; } }
	
	    public virtual string bgm
	    { get; set; }
		
	    public virtual string sfx
	    { get; set; }
	}
}
