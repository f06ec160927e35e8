/*
 * Reads registration message text and purchase locations from an XML file, choosing the section
 * that matches a culture. The constructor checks the path and loads the whole document once into a
 * field. GetRegistrationMessageData then locates the first element named after the culture's
 * parent, walks its child elements, and fills a RegistrationMessageData from them, sending
 * location lists to a helper. Tag names are compared case-insensitively, and exceptions raised
 * while reading are swallowed, so callers get whatever was filled before the failure.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace RegistrationMessageManager
{
	public class RegistrationMessageParser
	{
		/// <summary>
		/// Loading happens here, so errors from XmlDocument.Load, such as malformed XML, reach the
		/// caller of the constructor rather than the lookup method.
		/// </summary>
		public RegistrationMessageParser(String pathToXmlFile)
		{
			if (pathToXmlFile == null) {
				throw new ArgumentNullException("pathToXmlFile", "the pathToXmlFile culture info is null");
			}

			if (!(File.Exists(pathToXmlFile))) {
				throw new FileNotFoundException("file does not exist", pathToXmlFile);
			}
                
			this.m_registrationMessageDoc = new XmlDocument();
			// With no resolver, the loader does not fetch external DTDs or entities referenced by
			// the file.
			this.m_registrationMessageDoc.XmlResolver = null;
			this.m_registrationMessageDoc.Load(pathToXmlFile);
		}


		/// <summary>
		/// A null culture throws, but a missing culture section yields an empty data object rather
		/// than null or an error.
		/// </summary>
		public RegistrationMessageData GetRegistrationMessageData(CultureInfo cultureInfo)
		{
			XmlNode currentCultureMessageData = null;
			RegistrationMessageData registrationMessageData = null;

			if (cultureInfo == null) {
				throw new ArgumentNullException("cultureInfo", "the argument culture info is null");
			}

			try {
				registrationMessageData = new RegistrationMessageData();

				if (this.m_registrationMessageDoc != null) {
					currentCultureMessageData = this.getCurrentCultureMessageData(cultureInfo);

					if (currentCultureMessageData != null) {
						foreach (XmlNode node in currentCultureMessageData.ChildNodes) {
							if (node.Name != null) {
								// Both sides are upper-cased, so "registrationmessagetext" also
								// matches; if a text element appears twice, the later one
								// overwrites the earlier.
								if (node.Name.ToUpperInvariant() == m_machinePurchaseLocationsTagName.ToUpperInvariant()) {
									this.loadMachinePurchaseLocations(node, registrationMessageData);

								} else if (node.Name.ToUpperInvariant() == m_regMessageTextTagName.ToUpperInvariant() && node.InnerText != null) {
									registrationMessageData.RegistrationMessage = node.InnerText;

								} else if (node.Name.ToUpperInvariant() == m_postRegMessageTextTagName.ToUpperInvariant() && node.InnerText != null) {
									registrationMessageData.PostRegistrationMessage = node.InnerText;
								}
							}
						}
					}
				}
			} catch (System.Exception) {
			}

			return registrationMessageData;
		}


		/// <summary>
		/// Returns true when the data object holds any locations afterwards, which also counts
		/// locations added before this call; GetRegistrationMessageData ignores the result.
		/// </summary>
		private bool loadMachinePurchaseLocations(XmlNode locationsNode, RegistrationMessageData data)
		{
			bool locationsLoaded = false;

			if (locationsNode == null) {
				throw new ArgumentNullException("locationsNode", "argument locationsNode is null");
			}

			if (data == null) {
				throw new ArgumentNullException("data", "argument data is null");
			}

			try {
				if (locationsNode.ChildNodes != null) {
					foreach (XmlNode node in locationsNode.ChildNodes) {
						// Each matching child adds one location, so duplicate entries are kept as
						// separate locations.
						if (node.Name.ToUpperInvariant() == m_locationTagName.ToUpperInvariant() && node.InnerText != null) {
							data.AddRegistrationLocation(node.InnerText);
						}
					}
				}

				if (data.NumOfLocations > 0) {
					locationsLoaded = true;
				}
			} catch (System.Exception) {
			}

			return locationsLoaded;
		}


		private XmlNode getCurrentCultureMessageData(CultureInfo culture)
		{
			XmlNode node = null;

			if (culture == null) {
				throw new ArgumentNullException("culture", "the argument culture is null");
			}

			try {
				if (this.m_registrationMessageDoc != null) {
					// For a culture of "en-US" the parent is "en", so the document is searched for
					// elements named "en" at any depth.
					XmlNodeList nodeList = this.m_registrationMessageDoc.GetElementsByTagName(culture.Parent.ToString());

					if (nodeList != null) {
						if (nodeList.Count > 0) {
							// Only the first match in document order is used; later sections with
							// the same name are ignored.
							node = nodeList[0];
						}
					}
				}
			} catch (System.Exception) {
			}

			return node;
		}


		private const String m_machinePurchaseLocationsTagName = "MachinePurchaseLocation";
		private const String m_locationTagName = "Location";
		private const String m_regMessageTextTagName = "RegistrationMessageText";
		private const String m_postRegMessageTextTagName = "PostRegistrationMessageText";
		private XmlDocument m_registrationMessageDoc;
	}
}
