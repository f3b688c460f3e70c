// Stand-in for the ShareSDK share controller: it prints the title, text and url it was given and
// opens nothing.
public class ShareController
{
	public static readonly ShareController Instance = new ShareController ();

	public void ShareSDKShare (string title, string text, string url)
	{
		System.Console.WriteLine ("share: " + title + " | " + text + " | " + url);
	}
}
