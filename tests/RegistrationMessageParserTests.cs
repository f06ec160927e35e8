/*
 * Checks the parser against small XML files written to temporary paths: which culture section it
 * reads, how tag case and repeated tags are treated, what a missing section yields, and which
 * arguments it rejects. Each test writes its own file through writeXml and builds a fresh parser
 * on it.
 */
using System;
using System.Globalization;
using System.IO;
using RegistrationMessageManager;
using Xunit;

namespace RegistrationMessageManager.Tests
{
	public class RegistrationMessageParserTests
	{
		private static String writeXml(String xml)
		{
			String path = Path.GetTempFileName();
			File.WriteAllText(path, xml);
			return path;
		}


		[Fact]
		public void ReadsTheParentCultureSection()
		{
			// With no en-US section, the expected values come from the parent en section: the
			// exact-case RegistrationMessageText wins over the lowercase one before it, yet both
			// location tags count, whatever their case.
			String path = writeXml("<Messages><de><RegistrationMessageText>nein</RegistrationMessageText></de>"
				+ "<en><registrationmessagetext>first</registrationmessagetext><RegistrationMessageText>register</RegistrationMessageText>"
				+ "<POSTREGISTRATIONMESSAGETEXT>thanks</POSTREGISTRATIONMESSAGETEXT>"
				+ "<MachinePurchaseLocation><location>shop one</location><Location>shop two</Location></MachinePurchaseLocation></en></Messages>");

			RegistrationMessageData data = new RegistrationMessageParser(path).GetRegistrationMessageData(new CultureInfo("en-US"));

			Assert.Equal("register", data.RegistrationMessage);
			Assert.Equal("thanks", data.PostRegistrationMessage);
			Assert.Equal(2, data.NumOfLocations);
			Assert.Equal("shop one", data.GetRegistrationLocation(0));
			Assert.Equal("shop two", data.GetRegistrationLocation(1));
		}


		[Fact]
		public void MissingSectionGivesEmptyData()
		{
			String path = writeXml("<Messages><en><RegistrationMessageText>register</RegistrationMessageText></en></Messages>");

			RegistrationMessageData data = new RegistrationMessageParser(path).GetRegistrationMessageData(new CultureInfo("fr-FR"));

			Assert.Equal(String.Empty, data.RegistrationMessage);
			Assert.Equal(String.Empty, data.PostRegistrationMessage);
			Assert.Equal(0, data.NumOfLocations);
		}


		[Fact]
		public void RejectsBadArguments()
		{
			String path = writeXml("<Messages />");

			Assert.Throws<ArgumentNullException>(() => new RegistrationMessageParser(null));
			// A path that does not exist is expected to fail at construction, not at the later
			// read.
			Assert.Throws<FileNotFoundException>(() => new RegistrationMessageParser(path + ".missing"));
			Assert.Throws<ArgumentNullException>(() => new RegistrationMessageParser(path).GetRegistrationMessageData(null));
		}
	}
}
