/*
 * Holds proxy settings as plain strings: Proxyadresse and Proxyanschluss, their Socks5 variants,
 * user, password and an authentication flag, plus the chosen InternetProvider.
 */
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
	public class InternetOptions : Model, IInternetOptions
	{
		public string Proxyadresse { get; set; }
		public string Proxyanschluss { get; set; }
		public string Proxyadresse_Socks5 { get; set; }
		public string Proxy_User { get; set; }
		public string Proxy_Pass { get; set; }
		public bool ProxyAuth { get; set; }
		public string Proxyanschluss_Socks5 { get; set; }
		public InternetProvider Provider { get; set; }
	}
}
