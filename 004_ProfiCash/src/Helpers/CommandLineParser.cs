/*
 * Reads startup arguments into Application.Current.Properties: a lone -frm<id> argument preselects
 * a login company, and -auto<id> with an optional user name turns on automatic login.
 */
using System.Windows;

namespace ProfiCash.Helpers
{
    public static class CommandLineParser
    {
        public static void Parse(string[] args)
        {
            // make all arguments to lower case
            for (int i = 0; i < args.Length; i++)
            {
                // This lowercases the caller's array in place, so an autologin user name is stored
                // in lowercase too.
                args[i] = args[i].ToLowerInvariant();
            }

            // check for preselection of a company id
            if (args.Length == 1)
            {
                // One to four characters must follow the prefix: "-FRM12" yields company 12, while
                // "-frm0" fails the id > 0 check and "-frm12345" is too long.
                if (args[0].StartsWith("-frm") && args[0].Length > 4 && args[0].Length <= (4 + 4))
                {
                    string idStr = args[0].Substring(4);

                    int id;
                    if (int.TryParse(idStr, out id))
                    {
                        if (id > 0)
                        {
                            Application.Current.Properties["LOGIN_COMPANY_PRESELECTION"] = id;
                        }
                    }
                }
            }

            // check for automatic login parameters
            if (args.Length == 1 || args.Length == 2)
            {
                if (args[0].StartsWith("-auto") && args[0].Length > 5 && args[0].Length <= (5 + 4))
                {
                    string idStr = args[0].Substring(5);

                    int id;
                    if (int.TryParse(idStr, out id))
                    {
                        if (id > 0)
                        {
                            Application.Current.Properties["AUTOLOGIN_COMPANY"] = id;
                            // With no second argument the user is "master"; "-auto7 Bob" stores
                            // company 7 and user "bob".
                            Application.Current.Properties["AUTOLOGIN_USER"] = args.Length == 2 ? args[1] : "master";
                            Application.Current.Properties["AUTOLOGIN_ENABLED"] = true;
                        }
                    }
                }
            }
        }
    }
}
