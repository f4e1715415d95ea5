/*
 * Flat IModel of string, int and bool settings. It holds user and name fields, host and URL
 * strings, MEDIUM and STATUS text, version ints such as EBICSVERS and EU_VERSION, and KOMPR and
 * PROTOKOLL flags.
 */
using ProfiCash.Interfaces.Models.Base;

namespace ProfiCash.Interfaces.Models
{
    public interface IBpd : IModel
    {
        string USER { get; set; }
        string BPDNAME { get; set; }
        int BLZ { get; set; }
        string UERID { get; set; }
        string PASS { get; set; }
        string SKEY_A004 { get; set; }
        string SKEY { get; set; }
        /// <summary>
        /// DFUEVERF, ANZPINS and BPZ are ints, while the neighbouring identifiers are strings.
        /// </summary>
        int DFUEVERF { get; set; }
        int ANZPINS { get; set; }
        string KNDID { get; set; }
        string HOSTNUA { get; set; }
        string URL { get; set; }
        string HOSTNAME { get; set; }
        string HOSTEBICS { get; set; }
        int BPZ { get; set; }
        bool KOMPR_G { get; set; }
        bool KOMPR_P { get; set; }
        string MEDIUM { get; set; }
        string MEDIUM_ID { get; set; }
        string STATUS { get; set; }
        int EBICSVERS { get; set; }
        bool BGLZETTEL { get; set; }
        bool OHNE_VEU { get; set; }
        int EU_VERSION { get; set; }
        /// <summary>
        /// The three LEN_ values are plain ints; this interface fixes no range for them.
        /// </summary>
        int LEN_A00 { get; set; }
        int LEN_X00 { get; set; }
        int LEN_E00 { get; set; }
        bool PROTOKOLL { get; set; }

    }
}
