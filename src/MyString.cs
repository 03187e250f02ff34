/// <summary>
/// Columns of a Constants.lvTitleInfo row: {title, desc}.
/// </summary>
public static class MyString
{
	public const int LvTitle = 0;
	public const int LvTitleDesc = 1;
}
