using System.Collections.Generic;
using System.Linq;

namespace ProfiCash.Common
{
    /// <summary>
    /// IBAN checks of ISO 13616 (country, length, mod-97 check digits) and the bank code and
    /// account number of German and Austrian IBANs. No bank directory ships with the program, so
    /// the lookups by BIC answer NOT_OPEN.
    /// </summary>
    public class SepaTools
    {
        /// <summary>
        /// Return codes: 0 or more is success. The values follow the callers: -6 is the checksum
        /// error of an IBAN, -3 to -5 are format errors.
        /// </summary>
        public enum ErrorCode
        {
            ALL_OK = 0,
            ERROR = -1,
            NOT_OPEN = -3,
            NOTSUPPORTED = -4,
            PARAMERROR = -5,
            CHECKSUM = -6,
            ISOLKZ = -7
        }

        public struct BlzKontoStruct
        {
            public string BLZ;
            public string Konto;
            public string BIC;
        }

        public struct BankInfoStruct
        {
            public string BankName;
        }

        /// <summary>
        /// IBAN length per country (ISO 13616 registry).
        /// </summary>
        private static readonly Dictionary<string, int> IbanLengths = new Dictionary<string, int>
        {
            { "AD", 24 }, { "AE", 23 }, { "AL", 28 }, { "AT", 20 }, { "AZ", 28 }, { "BA", 20 }, { "BE", 16 },
            { "BG", 22 }, { "BH", 22 }, { "BI", 27 }, { "BR", 29 }, { "BY", 28 }, { "CH", 21 }, { "CR", 22 },
            { "CY", 28 }, { "CZ", 24 }, { "DE", 22 }, { "DJ", 27 }, { "DK", 18 }, { "DO", 28 }, { "EE", 20 },
            { "EG", 29 }, { "ES", 24 }, { "FI", 18 }, { "FK", 18 }, { "FO", 18 }, { "FR", 27 }, { "GB", 22 },
            { "GE", 22 }, { "GI", 23 }, { "GL", 18 }, { "GR", 27 }, { "GT", 28 }, { "HN", 28 }, { "HR", 21 },
            { "HU", 28 }, { "IE", 22 }, { "IL", 23 }, { "IQ", 23 }, { "IS", 26 }, { "IT", 27 }, { "JO", 30 },
            { "KW", 30 }, { "KZ", 20 }, { "LB", 28 }, { "LC", 32 }, { "LI", 21 }, { "LT", 20 }, { "LU", 20 },
            { "LV", 21 }, { "LY", 25 }, { "MC", 27 }, { "MD", 24 }, { "ME", 22 }, { "MK", 19 }, { "MN", 20 },
            { "MR", 27 }, { "MT", 31 }, { "MU", 30 }, { "NI", 28 }, { "NL", 18 }, { "NO", 15 }, { "OM", 23 },
            { "PK", 24 }, { "PL", 28 }, { "PS", 29 }, { "PT", 25 }, { "QA", 29 }, { "RO", 24 }, { "RS", 22 },
            { "RU", 33 }, { "SA", 24 }, { "SC", 31 }, { "SD", 18 }, { "SE", 24 }, { "SI", 19 }, { "SK", 24 },
            { "SM", 27 }, { "SO", 23 }, { "ST", 25 }, { "SV", 28 }, { "TL", 23 }, { "TN", 24 }, { "TR", 26 },
            { "UA", 29 }, { "VA", 22 }, { "VG", 24 }, { "XK", 20 }, { "YE", 30 }
        };

        public static SepaTools Instance { get; } = new SepaTools();

        /// <summary>
        /// ALL_OK when land is the code of an IBAN country, else ISOLKZ. Callers pass mode 1.
        /// </summary>
        public int CheckIbanLand(string land, int mode)
        {
            return land != null && IbanLengths.ContainsKey(land.ToUpperInvariant()) ? (int)ErrorCode.ALL_OK : (int)ErrorCode.ISOLKZ;
        }

        /// <summary>
        /// ALL_OK for a valid IBAN; PARAMERROR when it is empty or holds other than letters and
        /// digits, ISOLKZ for an unknown country, NOTSUPPORTED for a length the country does not
        /// use, CHECKSUM when the check digits are wrong (the number mod 97 is not 1).
        /// </summary>
        public int CheckIban(string iban)
        {
            string text = Normalize(iban);
            if (text.Length < 5 || !text.All(c => (c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z')) || !char.IsDigit(text[2]) || !char.IsDigit(text[3]))
            {
                return (int)ErrorCode.PARAMERROR;
            }

            if (!IbanLengths.TryGetValue(text.Substring(0, 2), out int length))
            {
                return (int)ErrorCode.ISOLKZ;
            }

            if (text.Length != length)
            {
                return (int)ErrorCode.NOTSUPPORTED;
            }

            return Mod97(text.Substring(4) + text.Substring(0, 4)) == 1 ? (int)ErrorCode.ALL_OK : (int)ErrorCode.CHECKSUM;
        }

        /// <summary>
        /// The bank code and account number of a valid German IBAN (characters 4 to 11 and 12 to
        /// 21) or Austrian IBAN (4 to 8 and 9 to 19); NOTSUPPORTED for other countries, the code of
        /// CheckIban for an invalid IBAN. The BIC needs the bank directory and is left empty.
        /// </summary>
        public int GetBlzKonto(string iban, ref BlzKontoStruct blzKonto)
        {
            int check = CheckIban(iban);
            if (check < 0)
            {
                return check;
            }

            string text = Normalize(iban);
            switch (text.Substring(0, 2))
            {
                case "DE":
                    blzKonto.BLZ = text.Substring(4, 8);
                    blzKonto.Konto = text.Substring(12, 10);
                    return (int)ErrorCode.ALL_OK;
                case "AT":
                    blzKonto.BLZ = text.Substring(4, 5);
                    blzKonto.Konto = text.Substring(9, 11);
                    return (int)ErrorCode.ALL_OK;
                default:
                    return (int)ErrorCode.NOTSUPPORTED;
            }
        }

        /// <summary>
        /// Makes the German IBAN of bank code blz (8 digits) and account number kto (up to 10
        /// digits); PARAMERROR for other input. The BIC needs the bank directory and is left as
        /// it is.
        /// </summary>
        public int ConvertBlzKonto(ref string blz, ref string kto, ref string bic, ref string iban)
        {
            string bank = blz?.Trim() ?? string.Empty;
            string account = kto?.Trim() ?? string.Empty;
            if (bank.Length != 8 || account.Length == 0 || account.Length > 10 || !(bank + account).All(char.IsDigit))
            {
                return (int)ErrorCode.PARAMERROR;
            }

            string bban = bank + account.PadLeft(10, '0');
            int checkDigits = 98 - Mod97(bban + "DE00");
            iban = "DE" + checkDigits.ToString("00") + bban;
            return (int)ErrorCode.ALL_OK;
        }

        /// <summary>
        /// Whether the bank of bic takes part in SEPA: needs the bank directory (NOT_OPEN).
        /// </summary>
        public int CheckSEPATeilnahme(string bic, ref int option)
        {
            return (int)ErrorCode.NOT_OPEN;
        }

        /// <summary>
        /// The bank directory record of bic: needs the bank directory (NOT_OPEN).
        /// </summary>
        public int GetBICInfo(string bic, ref XMLBLZStruct blzInfo)
        {
            return (int)ErrorCode.NOT_OPEN;
        }

        /// <summary>
        /// The bank name of bic: needs the bank directory (NOT_OPEN).
        /// </summary>
        public int GetBankInfo(string bic, ref BankInfoStruct bankInfo)
        {
            return (int)ErrorCode.NOT_OPEN;
        }

        private static string Normalize(string iban)
        {
            return (iban ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
        }

        /// <summary>
        /// The remainder mod 97 of the number formed by the text with each letter replaced by two
        /// digits (A = 10 … Z = 35).
        /// </summary>
        private static int Mod97(string text)
        {
            int remainder = 0;
            foreach (char c in text)
            {
                int value = char.IsDigit(c) ? c - '0' : c - 'A' + 10;
                remainder = (remainder * (value < 10 ? 10 : 100) + value) % 97;
            }

            return remainder;
        }
    }
}
