// Stands in for the Amplitude analytics SDK (global namespace): user properties and events are printed, not sent.
using System;
using System.Collections.Generic;
using System.Text.Json;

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

	public void logEvent(string eventName, IDictionary<string, object> properties)
	{
		Console.WriteLine("Analytics " + eventName + " " + JsonSerializer.Serialize(properties));
	}
}
