/*
 * Plain data holder for a printed page header: bank logo name, document name, app logo name and an
 * optional item list.
 */
using System.Collections.Generic;

namespace ProfiCash.Helpers
{
    public class PageHeaderData
    {
        public PageHeaderData(string bankLogoName, string documentName, string appLogoName, List<string> items = null)
        {
            BankLogoName = bankLogoName;
            DocumentName = documentName;
            AppLogoName = appLogoName;
            // Items stays null when the constructor gets no list.
            Items = items;
        }

        public string BankLogoName {
            get; set;
        }

        public string DocumentName {
            get; set;
        }

        public string AppLogoName {
            get; set;
        }

        public List<string> Items {
            get; set;
        }
    }
}
