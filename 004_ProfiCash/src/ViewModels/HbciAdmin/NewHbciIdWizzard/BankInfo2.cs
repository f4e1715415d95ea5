/*
 * Parses one space-separated bank line: the first token becomes Blz, the second Bic, the whole
 * line Info, and the text from character 9 onward SubInfo.
 */
using System;

namespace ProfiCash.ViewModels.HbciAdmin.NewHbciIdWizzard
{
    public class BankInfo2
    {
        public string Blz { get; set; }
        public string Info { get; set; }
        public string SubInfo { get; set; }
        public string Bic { get; set; }
        public string Name { get; set; }

        public BankInfo2(string info) {
            var ss = info.Split(' ');
            Blz = ss[0];
            Info = info;
            SubInfo = info.Substring(9);
            Bic = ss[1];

        }
    }
}
