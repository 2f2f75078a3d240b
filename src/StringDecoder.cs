/// <summary>
/// Shifts every character code down by 5225 and returns the interned string.
/// </summary>
internal static class StringDecoder
{
	internal static string Decode(string value)
	{
		char[] chars = value.ToCharArray();
		for (int i = chars.Length - 1; i >= 0; i--)
		{
			chars[i] = (char)(chars[i] - 5225);
		}
		return string.Intern(new string(chars));
	}
}
