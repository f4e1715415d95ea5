using System;

namespace ProfiCash.ViewModels.HbciAdmin.Common
{
    /// <summary>
    /// One smart-card entry stored as ten fields separated by ';', for example
    /// "id;blz;user;cust;addr;cid;idx;len;proc;med".
    /// </summary>
    public class ChipcardEntry
    {
        /// <summary>
        /// Hbci-Kennung
        /// </summary>
        public string HbciId { get; set; }
        /// <summary>
        /// Bankleitzahl
        /// </summary>
        public string Bankleitzahl { get; set; }
        /// <summary>
        /// Benutzerkennung
        /// </summary>
        public string Benutzerkennung { get; set; }
        /// <summary>
        /// Kundenkennung
        /// </summary>
        public string KundenId { get; set; }
        /// <summary>
        /// Zugangsadresse
        /// </summary>
        public string ZugangsAdresse { get; set; }
        /// <summary>
        /// CID
        /// </summary>
        public string CID { get; set; }
        /// <summary>
        /// SchluesselNummer (INDEX)
        /// </summary>
        public string SchluesselNummer { get; set; }
        /// <summary>
        /// Länge (Key length (modulo))
        /// </summary>
        public string ModLength { get; set; }
        /// <summary>
        /// Verfahren
        /// </summary>
        public string Verfahren { get; set; }
        /// <summary>
        /// Medium
        /// </summary>
        public string Medium { get; set; }
        /// <summary>
        /// c'tor
        /// </summary>
        /// <param name="parameter"></param>
        public ChipcardEntry(String parameter)
        {
            String[] ary = parameter.Split(new[] { ";" }, StringSplitOptions.None);
            // With any field count other than ten, every property stays null and no error is
            // raised, so a field that itself holds ';' drops the whole entry.
            if (ary.Length == 10)
            {
                this.HbciId = ary[0];
                this.Bankleitzahl = ary[1];
                this.Benutzerkennung = ary[2];
                this.KundenId = ary[3];
                this.ZugangsAdresse = ary[4];
                this.CID = ary[5];
                this.SchluesselNummer = ary[6];
                this.ModLength = ary[7];
                this.Verfahren = ary[8];
                this.Medium = ary[9];
            }
        }
        /// <summary>
        /// convert to string
        /// </summary>
        /// <returns></returns>
        public String AsString()
        {
            return this.HbciId + ";" + this.Bankleitzahl + ";" + this.Benutzerkennung + ";" + this.KundenId + ";" + this.ZugangsAdresse + ";" + this.CID + ";" + this.SchluesselNummer + ";" + this.ModLength + ";" + this.Verfahren + ";" + this.Medium;
        }
    }
}
