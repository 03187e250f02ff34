/*
 * Holds one row of the adjust code table, which XMLTableManager keeps as adjustCodeTable. Rows are
 * looked up by their type column.
 */
using XMLTable;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System;
using FenbeNia;

namespace XMLTable
{
	public class AdjustCodeTable
	{
		public AdjustCodeTable()
		{
			Prisalin.InitTableStringProperty(this);
		}
		
	    public virtual int idx
	    { get; set; }
		
	    public virtual int type
	    { get; set; }
	
	    public virtual string value
	    { get; set; }
	
	    public virtual string note
	    { get; set; }
		
		/// <summary>
		/// The LINQ query is deferred, so it reads the table as it is at enumeration time, not at
		/// this call.
		/// </summary>
		public static IEnumerable<AdjustCodeTable> Where(Constants.AdjustCodeTableType type)
		{
			return from t in PrinoToSingletonGameObject<XMLTableManager>.Instance.adjustCodeTable
				where t.type == (int)type
				select t;
		}
		
		/// <summary>
		/// The index counts only rows of the given type, in table order: with matching rows A, B
		/// and C, idx 1 returns B's value.
		/// </summary>
		public static string GetValue(Constants.AdjustCodeTableType type, int idx)
		{
			try
			{
				return (from t in PrinoToSingletonGameObject<XMLTableManager>.Instance.adjustCodeTable
					where t.type == (int)type
					select t).ElementAt(idx).value;
			}
			catch (Exception)
			{
				// On failure no code is returned, so callers get an empty value, never an exception.
				return string.Empty;
			}
			
		}
	}
}
