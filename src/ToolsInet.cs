/*
 * Static checks for network reachability: whether an HTTP resource answers, whether any of three
 * host names resolves through DNS, and whether a WMI-listed network adapter reports a connection.
 * The methods are independent; only IsInternetAvailable keeps state, caching its first result for
 * the life of the process. Failures inside the checks are caught and reported as false.
 */
using System;
using System.Globalization;
using System.Management;
using System.Net;
using System.Net.Sockets;

namespace RegistrationMessageManager
{
	public sealed class ToolsInet
	{
		public static bool IsWebResourceAvailable(System.Uri netAddress)
		{
			bool webResourceAvailable = false;
			HttpWebRequest objWebRequest = null;
			HttpWebResponse objWebResponse = null;

			if (netAddress == null) {
				throw new ArgumentNullException("netAddress", "URI argumnet cannot be null");
			}

			if (!netAddress.OriginalString.StartsWith("http", StringComparison.Ordinal) && !netAddress.OriginalString.StartsWith("http", StringComparison.Ordinal)) {
				throw new ArgumentException("URL argument must use the HTTP protocol");
			}

			try {
				objWebRequest = (HttpWebRequest) HttpWebRequest.Create(netAddress);
				objWebResponse = (HttpWebResponse) objWebRequest.GetResponse();
                
				// The response is already held, so aborting the request does not discard the
				// status and length read below.
				objWebRequest.Abort();
                
				// ContentLength is -1 when the server sends no length, so a 200 reply without one
				// counts as unavailable.
				if (objWebResponse.StatusCode == HttpStatusCode.OK && objWebResponse.ContentLength > -1) {
					webResourceAvailable = true;
				}
            
			} catch (WebException ex) {
				// Error statuses make GetResponse throw, leaving objWebResponse null; the error
				// response is closed here instead.
				if (ex.Response != null) {
					ex.Response.Close();
				}
			} catch (System.Exception) {
				webResourceAvailable = false;
			} finally {
				if (objWebResponse != null) {
					objWebResponse.Close();
				}
			}

			return webResourceAvailable;
		}


		 public static bool IsInternetAvailable()
		 {
		 	  // The DNS lookup runs only on the first call; later calls return the cached value,
		 	  // even if connectivity has changed since.
		 	  if (!m_IsInternetAvailable.HasValue) {
		 	  	// Set before the loop so the cache holds false when every lookup fails.
		 	  	m_IsInternetAvailable = false;
			
		 	  	String[] hostNames = new string[] {evritraHostName, ibmHostName, googleHostName};
			  	try {
			  		foreach (String host in hostNames) {
			  			try {
					     	//Attempts to Retrieve the HostEntry for the given HostName. If the HostName is not resolved, 
					     	//it returns false since the connection attempt was unsuccessful
					     	IPHostEntry hostEntry = Dns.GetHostEntry(host);
					     	if(hostEntry.AddressList != null && hostEntry.AddressList.Length > 0) {
							     m_IsInternetAvailable = true;
							     // The first host that resolves to at least one address settles
							     // the result; the remaining hosts are not queried.
							     break; /* exit from scope */
						 	 }
					  	} catch (SocketException) {
						    /*result value was initialized to false before setting to true. Suppressing the exception explicitly */
					  	}
					}
			  	} catch(System.ArgumentException) { //Resolving HostEntry of a null or empty string acts as an error
			  	} catch(System.Exception) {
			  	}
			 }			 
			return m_IsInternetAvailable.Value;
		}


		/// <summary>
		/// Private constructor keeps the class from being instantiated; all members are static.
		/// </summary>
		private ToolsInet()
		{
		}


		public static bool IsNetworkAdapterAvailable()
		{
			bool result = false;
			ManagementObjectSearcher searcher = null;
			ManagementObjectCollection adapters = null;

			try {
				searcher = new ManagementObjectSearcher("SELECT NetConnectionStatus FROM Win32_NetworkAdapter");
				adapters = searcher.Get();

				foreach (ManagementObject adapter in adapters) using (adapter) {
					if (adapter["NetConnectionStatus"] != null) {
						// In WMI, a NetConnectionStatus of 2 means Connected; the first connected
						// adapter ends the search.
						if (Convert.ToInt32(adapter["NetConnectionStatus"], CultureInfo.InvariantCulture).Equals(2)) {
							result = true;
							break;
						}
					}
				}
			} catch(System.Security.SecurityException) {
				result = false;
			} catch(System.InvalidCastException) {
				result = false;
			} catch(System.Exception) {
				result = false;
			} finally {
				if (adapters != null) {
					adapters.Dispose();
				}
				if (searcher != null) {
					searcher.Dispose();
				}
			}

			return result;
		}

		private static string ibmHostName = "www.vendor-two.example";
		private static string evritraHostName = "www.vendor-one.example";
		private static string googleHostName = "www.google.com";
		private static bool? m_IsInternetAvailable = null;
	}
}
