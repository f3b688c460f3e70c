// Stand-in for the Umeng analytics SDK's controller: it records that it was started and sends
// nothing anywhere.
public class UmengController
{
	public static readonly UmengController Instance = new UmengController ();

	/// <summary>True once InitUmeng has been called.</summary>
	public bool Started { get; internal set; }

	public void InitUmeng ()
	{
		Started = true;
	}
}
