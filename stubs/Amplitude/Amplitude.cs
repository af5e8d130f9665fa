// Stands in for the Amplitude analytics SDK (global namespace): user properties are printed, not sent.
using System;

public class Amplitude
{
	static Amplitude instance;

	public static Amplitude Instance
	{
		get { return instance ?? (instance = new Amplitude()); }
	}

	public void setUserProperty(string property, string value)
	{
		Console.WriteLine("Amplitude setUserProperty " + property + " " + value);
	}
}
