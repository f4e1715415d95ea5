/*
 * Loads and saves one user's proxy settings from two stores. Address, port and provider values
 * live in the configuration service under the "INI" section, while the proxy user, password and
 * auth flag live on the user record read through IUserService. Get reads both stores and narrows
 * the provider to one of the three values that Validate accepts. Update validates first, then
 * writes the configuration values and finally the user record, returning the user service's
 * result.
 */
namespace ProfiCash.Services
{
    using ProfiCash.Common.Attributes;
    using ProfiCash.Common.Enums;
    using ProfiCash.Common.Resources;
    using ProfiCash.Interfaces.Models;
    using ProfiCash.Interfaces.Services;
    using ProfiCash.Models;
    using System.Collections.Generic;

    using static ProfiCash.Common.Resources.Captions;

    [IoCRegistration(typeof(IInternetOptionsService))]
    public class InternetOptionsService : Service, IInternetOptionsService
    {
        public InternetOptionsService(IConfigurationService configService, IUserService userService)
        {
            this.configService = configService;
            this.userService = userService;
        }

        private IConfigurationService configService;
        private IUserService userService;

        /// <inheritdoc />
        public IInternetOptions Create()
        {
            return new InternetOptions();
        }

        /// <inheritdoc />
        public IInternetOptions Get()
        {
            var user = this.userService.GetCurrentUser();
            return this.Get(user.FrmNr, user.UserValue);
        }

        /// <inheritdoc />
        public IInternetOptions Get(int frmnr, string uservalue)
        {
            // GetByPK returns null when no record has this key, and the initializer below reads
            // the proxy fields from it, so the record must exist.
            var user = this.userService.GetByPK(frmnr, uservalue);

            // Address and port values stay unparsed strings, so a bad port shows up only in
            // Validate; the provider is stored as an integer and cast to the enum unchecked.
            InternetOptions opts = new()
            {
                Proxyadresse = this.configService.GetValue<string>("Proxyadresse", "INI"),
                Proxyanschluss = this.configService.GetValue<string>("Proxyanschluss", "INI"),
                Proxyadresse_Socks5 = this.configService.GetValue<string>("Proxyadresse_Socks5", "INI"),
                Proxyanschluss_Socks5 = this.configService.GetValue<string>("Proxyanschluss_Socks5", "INI"),
                Provider = (InternetProvider)this.configService.GetValue<int>("Provider", "INI"),

                Proxy_User = user.Proxy_User,
                Proxy_Pass = user.Proxy_Pass,
                ProxyAuth = user.ProxyAuth
            };

            // Any provider other than the two authenticated ones, including an integer outside the
            // enum, is returned as Keiner.
            if (opts.Provider != InternetProvider.Socks5_mit_Authentifizierung && opts.Provider != InternetProvider.Http_mit_Authentifizierung)
            {
                opts.Provider = InternetProvider.Keiner;
            }

            return opts;
        }

        /// <summary>
        /// Checks only the fields of the selected provider and adds one message per failing
        /// property, keyed by the property name. Keiner checks nothing. Returns true when no
        /// message was added.
        /// </summary>
        private bool Validate(IInternetOptions data, out Dictionary<string, string> errors)
        {
            string msgReq = InternetOptions_Msg_Required;
            string msgNum = InternetOptions_Msg_Numeric;
            string msgUnk = InternetOptions_Msg_Unknown;
            string msgBtw = InternetOptions_Msg_Between;

            errors = new Dictionary<string, string>();

            switch (data.Provider)
            {
                case InternetProvider.Http_mit_Authentifizierung:
                    // nur wenn Proxy mit Authentifizierung nutzen
                    if (string.IsNullOrEmpty(data.Proxyadresse))
                    {
                        errors.Add(nameof(data.Proxyadresse), string.Format(msgReq, InternetOptions_Proxyadresse));
                    }

                    // Empty and non-integer ports share the numeric message; only a parsed port
                    // reaches the range check, so the key is never added twice. Example: "8080"
                    // passes, "80a" gets the numeric message, and "70000" and "-1" get the range
                    // message.
                    if (string.IsNullOrEmpty(data.Proxyanschluss) ||
                        !int.TryParse(data.Proxyanschluss, out var port))
                    {
                        errors.Add(nameof(data.Proxyanschluss), string.Format(msgNum, InternetOptions_Proxyanschluss));
                    }
                    else
                    {
                        if (port > 65535 || port < 0)
                        {
                            errors.Add(nameof(data.Proxyanschluss), string.Format(msgBtw, InternetOptions_Proxyanschluss));
                        }
                    }

                    break;

                case InternetProvider.Socks5_mit_Authentifizierung:
                    // nur wenn Socks5 mit Authentifizierung
                    if (string.IsNullOrEmpty(data.Proxyadresse_Socks5))
                    {
                        errors.Add(nameof(data.Proxyadresse_Socks5), string.Format(msgReq, InternetOptions_Proxyadresse_Socks5));
                    }

                    if (string.IsNullOrEmpty(data.Proxyanschluss_Socks5) ||
                        !int.TryParse(data.Proxyanschluss_Socks5, out var portsock))
                    {
                        errors.Add(nameof(data.Proxyanschluss_Socks5), string.Format(msgNum, InternetOptions_Proxyanschluss_Socks5));
                    }
                    else
                    {
                        if (portsock > 65535 || portsock < 0)
                        {
                            errors.Add(nameof(data.Proxyanschluss_Socks5), string.Format(msgBtw, InternetOptions_Proxyanschluss_Socks5));
                        }
                    }

                    break;

                case InternetProvider.Keiner:
                    break;

                // Any other value, such as an integer cast into the enum, gets the unknown message
                // formatted with its number.
                default:
                    errors.Add(nameof(data.Provider), string.Format(msgUnk, (int)data.Provider));
                    break;
            }

            return errors.Count == 0;
        }

        /// <inheritdoc />
        public bool Update(int frmnr, string uservalue, IInternetOptions data, out Dictionary<string, string> errors)
        {
            // Validation runs before any write, so rejected input leaves configuration and user
            // record unchanged and errors holds the messages.
            if (!this.Validate(data, out errors))
            {
                return false;
            }

            var user = this.userService.GetByPK(frmnr, uservalue);

            // All four address and port strings are saved whatever the provider, and before the
            // user record, so a false result from userService.Update does not undo them.
            this.configService.SetValue("Proxyadresse", data.Proxyadresse, "INI");
            this.configService.SetValue("Proxyanschluss", data.Proxyanschluss, "INI");
            this.configService.SetValue("Proxyadresse_Socks5", data.Proxyadresse_Socks5, "INI");
            this.configService.SetValue("Proxyanschluss_Socks5", data.Proxyanschluss_Socks5, "INI");
            this.configService.SetValue("Provider", (int)data.Provider, "INI");

            // Only the three proxy fields change on the loaded record; userService.Update then
            // writes every field of it back.
            user.Proxy_User = data.Proxy_User;
            user.Proxy_Pass = data.Proxy_Pass;
            user.ProxyAuth = data.ProxyAuth;

            return this.userService.Update(user);
        }

    }
}
