/*
 * Declares a cloneable model for connection settings: a provider choice, separate address and port
 * strings for a standard proxy and a Socks5 proxy, and proxy credentials.
 */
namespace ProfiCash.Interfaces.Models
{
  using System;

  using ProfiCash.Common.Enums;

  using ProfiCash.Interfaces.Models.Base;

  public interface IInternetOptions : IModel, ICloneable
  {
    InternetProvider Provider { get; set; }

    string Proxyadresse { get; set; }

    string Proxyadresse_Socks5 { get; set; }

    /// <summary>
    /// Ports are strings, so any numeric check is left to whoever reads them.
    /// </summary>
    string Proxyanschluss { get; set; }

    string Proxyanschluss_Socks5 { get; set; }

    string Proxy_User { get; set; }

    string Proxy_Pass { get; set; }

    /// <summary>
    /// ProxyAuth is a separate flag, and the contract does not tie it to whether Proxy_User or
    /// Proxy_Pass are set.
    /// </summary>
    bool ProxyAuth { get; set; }
  }
}
