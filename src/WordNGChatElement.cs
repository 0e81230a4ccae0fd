/// <summary>
/// One banned word, read by WordNGChatData and possibly replaced by a localized string.
/// </summary>
public class WordNGChatElement
{
	public string NGWord;
}
