namespace ExtensionMethods
{
	public static class StringExtensions
	{
		/// <summary>
		/// "tab2".StringRemoveStartToInt("tab") gives 2, as Prisalin.StringRemoveStartToInt does.
		/// </summary>
		public static int StringRemoveStartToInt(this string source, string word)
		{
			return FenbeNia.Prisalin.StringRemoveStartToInt(source, word);
		}
	}
}
