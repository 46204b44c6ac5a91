// Stand-in for the Google Analytics plug-in: no analytics service is reached; each screen view is
// printed as one line. The instance lives for the whole process.
using System;

public class GoogleAnalytics : UnityEngine.Object {
	public static GoogleAnalytics instance = new GoogleAnalytics();

	public void LogScreen(string title) { Console.WriteLine("analytics: screen " + title); }
}
