// Stand-in of the native ad bridge: there are no ads here, so it only prints the call.
public class BridgeHelper
{
	public static void setAdVisibility(bool visible, bool animated)
	{
		System.Console.Error.WriteLine($"ads: setAdVisibility({visible}, {animated})");
	}
}
