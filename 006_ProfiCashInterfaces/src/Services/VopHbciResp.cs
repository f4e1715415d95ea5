using ProfiCash.Interfaces.HelpViewerCommunication;

namespace ProfiCash.Interfaces.Services
{
    /// <summary>
    /// Data for one job's payee-name check reply: the job, the response file, the order kind and
    /// the signing mode.
    /// </summary>
    public class VopHbciResp
    {
        public int JobNr{ get; set; }     // job number

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public string SRZAmount { get; set; } = "";

        public string FileId { get; set; }

        public string FileExt { get; set; }

        public string FilePath { get; set; }

        public bool IsOptOut { get; set; }

        public string Iban { get; set; }

        public int Art { get; set; }       //3200000201=DTAUS Lastschrift, 3200000202=DTAUS Einzelüberweisung, 3200000300=SEPA ÜW, 3200000400=SEPA LS

        public string Kennung { get; set; }   // all types

        public string VopId { get; set; }       // pain.002

        /// <summary>
        /// When set, the job can continue only after the shown result is confirmed.
        /// </summary>
        public bool IsVopSignMode { get; set; }   // picture is shown and must be confrimed to continue (FinTS/HBCI 3.0)

        public int Verfahren { get; set; }  // 0=RTS, 1=HHD, 3=PPPP

        public bool canSendJob { get; set; } // defines if VoP has pending orders to send

        public bool waitForDialog { get; set; }
    }

}
