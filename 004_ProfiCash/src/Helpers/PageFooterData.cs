/*
 * Plain data holder for the four text fields of a printed page footer, all set through the
 * constructor.
 */
using System;

namespace ProfiCash.Helpers
{
    public class PageFooterData
    {
        /// <summary>
        /// Inside this class the name DateTime refers to this string property, not to
        /// System.DateTime.
        /// </summary>
        public string DateTime {
            get; set;
        }

        public string AppInfo {
            get; set;
        }

        public string CompanyName {
            get; set;
        }

        public string UserName {
            get; set;
        }

        public PageFooterData(string dateTime, string appInfo, string companyName, string userName)
        {
            DateTime = dateTime;
            AppInfo = appInfo;
            CompanyName = companyName;
            UserName = userName;
        }
    }
}
