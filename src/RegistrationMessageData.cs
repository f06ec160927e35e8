using System;
using System.Collections.Generic;

namespace RegistrationMessageManager
{
	/// <summary>
	/// The texts and purchase locations of one culture's section; empty until the parser fills it.
	/// </summary>
	public class RegistrationMessageData
	{
		public RegistrationMessageData()
		{
		}


		public String RegistrationMessage
		{
			get { return this.m_registrationMessage; }
			set { this.m_registrationMessage = value; }
		}


		public String PostRegistrationMessage
		{
			get { return this.m_postRegistrationMessage; }
			set { this.m_postRegistrationMessage = value; }
		}


		public int NumOfLocations
		{
			get { return this.m_locations.Count; }
		}


		/// <summary>
		/// Appends a location after those already added.
		/// </summary>
		public void AddRegistrationLocation(String location)
		{
			this.m_locations.Add(location);
		}


		/// <summary>
		/// The location at index, in the order they were added.
		/// </summary>
		public String GetRegistrationLocation(int index)
		{
			return this.m_locations[index];
		}


		private String m_registrationMessage = String.Empty;
		private String m_postRegistrationMessage = String.Empty;
		private List<String> m_locations = new List<String>();
	}
}
