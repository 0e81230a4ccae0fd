/*
 * Holds one help book entry: its number, title, body text and released flag.
 */
using UnityEngine;

public class HelpBookElement
{
	public HelpBookElement()
	{
	}

	public byte helpNo;

	public string helpItemName;

	public string contentText;

	public bool released;
}
