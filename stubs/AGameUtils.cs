// A plain stand-in for the analytics service: each call prints that analytics opened or closed.
using System;

public static class AGameUtils {
	public static void initAnalytics () { Console.WriteLine ("analytics opened"); }
	public static void closeAnalytics () { Console.WriteLine ("analytics closed"); }
}
