// Stand-in for Windows' WMI (System.Management) off Windows: answers a query over
// Win32_NetworkAdapter from this machine's own network interfaces. Any other class is not supported.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace System.Management
{
	public class ManagementObjectSearcher : IDisposable
	{
		public ManagementObjectSearcher(String queryString)
		{
			this.m_queryString = queryString;
		}


		/// <summary>
		/// One object per adapter, loopback left out; NetConnectionStatus is 2 (Connected) when the
		/// adapter is up, else 0 (Disconnected).
		/// </summary>
		public ManagementObjectCollection Get()
		{
			if (this.m_queryString == null || !this.m_queryString.Contains("Win32_NetworkAdapter", StringComparison.OrdinalIgnoreCase)) {
				throw new NotSupportedException("only Win32_NetworkAdapter is supported off Windows");
			}

			List<ManagementObject> adapters = new List<ManagementObject>();

			foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces()) {
				if (adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback) {
					int status = adapter.OperationalStatus == OperationalStatus.Up ? 2 : 0;
					adapters.Add(new ManagementObject("NetConnectionStatus", status));
				}
			}

			return new ManagementObjectCollection(adapters);
		}


		public void Dispose()
		{
		}


		private String m_queryString;
	}


	public class ManagementObjectCollection : IEnumerable, IDisposable
	{
		internal ManagementObjectCollection(List<ManagementObject> objects)
		{
			this.m_objects = objects;
		}


		public IEnumerator GetEnumerator()
		{
			return this.m_objects.GetEnumerator();
		}


		public void Dispose()
		{
		}


		private List<ManagementObject> m_objects;
	}


	public class ManagementObject : IDisposable
	{
		internal ManagementObject(String propertyName, Object value)
		{
			this.m_properties[propertyName] = value;
		}


		/// <summary>
		/// Null for a property the object does not hold.
		/// </summary>
		public Object this[String propertyName]
		{
			get {
				Object value = null;
				this.m_properties.TryGetValue(propertyName, out value);
				return value;
			}
		}


		public void Dispose()
		{
		}


		private Dictionary<String, Object> m_properties = new Dictionary<String, Object>(StringComparer.OrdinalIgnoreCase);
	}
}
