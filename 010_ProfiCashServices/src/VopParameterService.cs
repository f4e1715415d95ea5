/*
 * Decides whether a payee verification opt-out is allowed for one account, using the bank
 * parameters for its bank code. If needed, it also reads a per-user .HUP ini file, located through
 * the HBCI account and user services. The other public methods pass straight through to the bank
 * parameter service.
 */
using System.IO;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Services;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IVopParameterService))]
    public class VopParameterService : Service, IVopParameterService
    {
        private IHbciAccountService hbciAccountService;
        private IHbciUserService hbciUserService;
        private IBankParameterService bankparameterService;

        public VopParameterService(IHbciAccountService hbciAccountService, IBankParameterService bankparameterService, IHbciUserService hbciUserService)

        {
            this.hbciAccountService = hbciAccountService;
            this.bankparameterService = bankparameterService;
            this.hbciUserService = hbciUserService;
        }

        /// <summary>
        /// The result can be true, false or null. It starts as null and becomes false if HIVPPS is
        /// present, and the HIVOOS check can then overwrite it. For example, with both present and
        /// optOut 2, the result is true.
        /// </summary>
        public bool? CanVopOptOut(string alias, long kontoNr, int blz, int gvType)
        {
            bool? canVopOptOut = null;

            // If HIVPPS supported, PayeeVOP is mandatory, opt out disabled
            if (bankparameterService.HasHIVPPS(blz))
            {
                canVopOptOut = false;
            }

            // If HIVOOS supported, PayeeNotVerified messaging supported. Check, if customer opts out
            if (bankparameterService.HasHIVOOS(blz))
            {
                var optOut = bankparameterService.getHIVOOSoptOut(blz, gvType);

                if (optOut == 1) // kann
                {
                    var hbciAcc = hbciAccountService.GetHbciIdFromKtoId(alias);

                    // With no HBCI id, or the literal "keine", the result is reset to null even if
                    // HIVPPS had set it to false.
                    if (hbciAcc == null || "keine".Equals(hbciAcc))
                    {
                        canVopOptOut = null;
                    }
                    else
                    {
                        var hbciUser = hbciUserService.GetHbciUser(hbciAcc);

                        // If the file named by SICHDAT does not exist, the earlier value stays:
                        // false with HIVPPS, null otherwise.
                        var sichf = useUpdFile(hbciUser.SICHDAT);

                        if (sichf != null)
                        {
                            var kontonummer = kontoNr.ToString();
                            // The section is the account number as a decimal string and the key is
                            // HKVOO. Any non-empty value gives true, and a missing or empty one
                            // gives false.
                            var optOutHKVOO =
                                sichf.IniReadValue(kontonummer, "HKVOO");

                            canVopOptOut = !string.IsNullOrEmpty(optOutHKVOO);
                        }
                    }
                }
                else
                {
                    // Any optOut value other than 1 gives true only when it equals 2.
                    canVopOptOut = optOut == 2; // muss = optOut
                }
            }
            return canVopOptOut;
        }
        #region old_ibanreg_2018-02-09

        public bool orderTypeRequiresVOP(int blz, string type)
        {
            return bankparameterService.isVOPMandatoryForType(blz, type);
        }

        public bool IsOptOutPermittedForOrderType(int blz, string type)
        {
            return
                bankparameterService.isOptOutPermittedForOrderType(blz,
                    type);
        }
        #endregion
        /// <summary>
        /// Reads the directory from the "daten" entry in the "INI" section of the Wpc configuration
        /// and looks for updId plus ".HUP" there. Returns null when that file is missing.
        /// </summary>
        private IniFileHelper useUpdFile(string updId)
        {
            var cu = new ConfigurationService();
            var updDir = cu.GetValue<string>("daten",
                "INI", ConfigFile.Wpc);

            var fs = new FileInfo(Path.Combine(updDir, updId + ".HUP"));

            if (fs.Exists)
            {
                return new IniFileHelper(fs.FullName);
            }

            return null;
        }
    }
}
