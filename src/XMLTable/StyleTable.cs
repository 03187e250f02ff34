using System.Xml.Serialization;
using FenbeNia;

namespace XMLTable
{
	/// <summary>
	/// The style looks of levels 2 to 5, in the same 3 by 3 layout as FaceTable: ImgFileName[i][j] reads
	/// imgFileName{i}_{j}.
	/// </summary>
	public class StyleTable : FaceTable
	{
	}
}
