/*
 * Reads one culture's section from the XML file named by the first argument, prints its two texts
 * and each location, then prints three connectivity checks, the last against the URL given third.
 */
using System;
using System.Globalization;
using RegistrationMessageManager;

namespace Example
{
	/// <summary>
	/// Usage: Example PATH_TO_XML CULTURE HTTP_URL
	/// </summary>
	public static class Program
	{
		public static int Main(String[] args)
		{
			// Any count other than three prints the usage to standard error and exits with code 1.
			if (args.Length != 3) {
				Console.Error.WriteLine("usage: Example PATH_TO_XML CULTURE HTTP_URL");
				return 1;
			}

			RegistrationMessageParser parser = new RegistrationMessageParser(args[0]);
			RegistrationMessageData data = parser.GetRegistrationMessageData(new CultureInfo(args[1]));

			Console.WriteLine("RegistrationMessage: " + data.RegistrationMessage);
			Console.WriteLine("PostRegistrationMessage: " + data.PostRegistrationMessage);
			for (int i = 0; i < data.NumOfLocations; i++) {
				Console.WriteLine("Location: " + data.GetRegistrationLocation(i));
			}

			Console.WriteLine("IsInternetAvailable: " + ToolsInet.IsInternetAvailable());
			Console.WriteLine("IsNetworkAdapterAvailable: " + ToolsInet.IsNetworkAdapterAvailable());
			Console.WriteLine("IsWebResourceAvailable: " + ToolsInet.IsWebResourceAvailable(new Uri(args[2])));
			return 0;
		}
	}
}
