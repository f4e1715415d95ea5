/*
 * Reads a bank's parameter file, an INI-style file found through configuration settings, and turns
 * selected sections into model objects or yes/no answers. Each public method first locates and
 * opens the file with useIniFile, and returns false or null when it does not exist. Has methods
 * test whether the bare section name carries a non-empty "V" value. Read methods use getMaxSection
 * to pick the highest-versioned variant of a section before mapping its keys. The HIVOOS and
 * HIVPPS checks match key names against a prefix and store the matches in the segmentList field,
 * which each such call replaces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Models;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IBankParameterService))]
    public class BankParameterService : IBankParameterService
    {
        /// <summary>
        /// Section names in the parameter file. getMaxSection matches them as case-insensitive
        /// prefixes, so a versioned section such as the name followed by digits also counts for the
        /// Read methods.
        /// </summary>
        private const string prepaidPhoneSectionName = "HIPPDS";
        private const string paymentOrderOutgoingSectionName = "HICDNS";
        private const string paymentOrderIncomingSectionName = "HIDDNS";
        private const string sectionNameCSBS = "HICSBS";
        private const string sectionNameDBSS = "HIDBSS";
        private const string sectionNameBBSS = "HIBBSS";
        private const string sectionNameCMBS = "HICMBS";
        private const string sectionNameDMBS = "HIDMBS";
        private const string sectionNameBMBS = "HIBMBS";
        private const string sectionNameHIVPPS = "HIVPPS";
        private const string sectionNameHIVOOS = "HIVOOS";

        /// <summary>
        /// Written by checkType, isVOPMandatoryForType and isOptOutPermittedForOrderType, and read
        /// only within the same call. It holds the key list from the latest of those calls on this
        /// instance.
        /// </summary>
        private List<string> segmentList;

        /// <summary>
        /// Builds the path from the "daten" directory setting and the bank code. A setting named
        /// "hbciblz_" plus the code, if non-empty, replaces the code. For example, code 100 with
        /// hbciblz_100 = 200 and daten = D:\p gives D:\p\200.hbp. Convert.ToInt32 throws
        /// FormatException if the replacement is not numeric. A new helper is created on every
        /// call.
        /// </summary>
        private IniFileHelper useIniFile(int blz)
        {
            var configService = new ConfigurationService();
            var iniDir = configService.GetValue<string>("daten", "INI");
            var newBlz = configService.GetValue<string>("hbciblz_" + blz, "INI");
            if (!String.IsNullOrEmpty(newBlz))
            {
                blz = Convert.ToInt32(newBlz);
            }
            var iniName = iniDir + "\\" + blz + ".hbp";

            var iniFile = new FileInfo(iniName);

            return iniFile.Exists ? new IniFileHelper(iniFile.FullName) : null;
        }

        /// <summary>
        /// Finds the section whose name starts with the given name (case-insensitive) and has the
        /// highest version, and returns its version through vers. For example, with sections HICDNS
        /// (V=1), HICDNS2 and HICDNS5, it returns HICDNS5 and 5. Suffixes that are not numeric are
        /// skipped. If nothing parses to a version above 0, it returns the upper-cased name and 0,
        /// so the later key reads target the bare section.
        /// </summary>
        private string getMaxSection(IniFileHelper ini, string name, out int vers)
        {
            name = name.ToUpper();
            var len = name.Length;
            var maxVers = 0;
            var maxSect = name;
            foreach (var m in ini.ReadSections().Where(x => x.ToUpper().StartsWith(name)))
            {
                // Only an exact, case-sensitive match against the upper-cased name uses the
                // section's own "V" value. Any other match, including a lower-case spelling of the
                // bare name, parses the text after the prefix; for that lower-case spelling the
                // text is empty, so the section is skipped.
                var i = m == name
                    ? ini.IniReadValue(m, "V")
                    : m.Substring(len);

                if (Int32.TryParse(i, out var v))
                {
                    // Strict comparison: a version must exceed 0 to be chosen, and on equal
                    // versions the section seen first is kept.
                    if (v > maxVers)
                    {
                        maxVers = v;
                        maxSect = m;
                    }
                }
            }

            vers = maxVers;
            return maxSect;
        }

        /// <summary>
        /// Checks only the exact section name, not versioned variants such as HIPPDS2, so this can
        /// return false while ReadHIPPDS still finds data. The other Has methods follow the same
        /// pattern.
        /// </summary>
        public bool HasHIPPDS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);

            if (iniFile == null)
            {
                return false;
            }

            var x = iniFile.IniReadValue(BankParameterService.prepaidPhoneSectionName, "V");

            if (String.IsNullOrEmpty(x))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds one provider entry per key starting with MOBILFUNK_ in the chosen section. Each
        /// value is split on ';': 0 is the number, 1 the name, 2 the product, and 3 a J/N flag.
        /// With J, fields 4 and 5 hold the variable minimum and maximum and fixed amounts start at
        /// 6; otherwise they start at 4. With no section, the result has version 0 and an empty
        /// list.
        /// </summary>
        public IPPDS ReadHIPPDS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return null;
            }

            var name = getMaxSection(iniFile, BankParameterService.prepaidPhoneSectionName, out var vers);

            var ppds = new PPDS();
            ppds.Name = BankParameterService.prepaidPhoneSectionName;
            ppds.Version = vers;

            var keys = iniFile.ReadKeys(name).Where(x => x.ToUpper().StartsWith("MOBILFUNK_"));
            ppds.Anbieter = new List<IMobilfunkanbieter>();

            foreach (var key in keys)
            {
                var list = iniFile.IniReadValue(name, key).Split(new[] { ';' });

                // The flag is compared case-insensitively; anything other than "J" counts as no
                // variable amount.
                var isVar = list[3].ToUpper() == "J";
                var start = isVar ? 6 : 4;

                // The last split element is left out of the fixed amounts, so each value is
                // expected to end with ';'. For example, "1;A;B;N;5;10;15;" splits into 8 parts;
                // start is 4 and the array holds 8-4-1 = 3 values: 5, 10 and 15.
                var fix = new decimal[(list.Length - start) - 1];
                for (int i = start; i < list.Length - 1; i++)
                {
                    fix[i - start] = Convert.ToDecimal(list[i]);
                }

                // FixBetrag1 to FixBetrag3 need at least three fixed amounts, or an
                // IndexOutOfRangeException is thrown. Convert.ToDecimal parses with the current
                // culture.
                ppds.Anbieter.Add(new Mobilfunkanbieter
                {
                    Nr = Convert.ToInt32(list[0]),
                    Name = list[1],
                    Produktname = list[2],
                    VariablerBetragErlaubt = isVar,
                    MinVariablerBetrag = isVar ? Convert.ToDecimal(list[4]) : 0,
                    MaxVariablerBetrag = isVar ? Convert.ToDecimal(list[5]) : 0,
                    FixBetrag1 = fix[0],
                    FixBetrag2 = fix[1],
                    FixBetrag3 = fix[2],
                    FixBetrag = fix
                });
            }
            return ppds;
        }

        public bool HasHICDNS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return false;
            }

            var x = iniFile.IniReadValue(BankParameterService.paymentOrderOutgoingSectionName, "V");

            if (String.IsNullOrEmpty(x))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each editable flag is true only when its key reads exactly "1". Convert.ToUInt16 throws
        /// for non-numeric text or for values above 65535. The turnus lists are passed through as
        /// raw strings.
        /// </summary>
        public ICDNS ReadHICDNS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return null;
            }

            var name = getMaxSection(iniFile, BankParameterService.paymentOrderOutgoingSectionName, out var vers);
            var output = new CDNS();
            output.Name = BankParameterService.paymentOrderOutgoingSectionName;
            output.Version = vers;

            output.IsEKtoEditable = "1".Equals(iniFile.IniReadValue(name, "KONTO_EMPFAENGER_AENDERBAR"));
            output.IsENameEditable = "1".Equals(iniFile.IniReadValue(name, "EMPFAENGERNAME_AENDERBAR"));
            output.IsBetragEditable = "1".Equals(iniFile.IniReadValue(name, "BETRAG_AENDERBAR"));
            output.IsZweckEditable = "1".Equals(iniFile.IniReadValue(name, "VERWENDUNGSZWECK_AENDERBAR"));
            output.IsDayOfExecutionEditable = "1".Equals(iniFile.IniReadValue(name, "AUSFUEHRUNGSTAG_AENDERBAR"));
            output.IsBeginEditable = "1".Equals(iniFile.IniReadValue(name, "ERSTES_AUSFUEHRUNGSDATUM_AENDERBAR"));
            output.IsTurnusEditable = "1".Equals(iniFile.IniReadValue(name, "TURNUS_AENDERBAR"));
            output.IsEndEditable = "1".Equals(iniFile.IniReadValue(name, "LETZTES_AUSFUEHRUNGSDATUM_AENDERBAR"));
            output.MinVorlaufzeit = Convert.ToUInt16(iniFile.IniReadValue(name, "MIN_VORLAUFZEIT"));
            output.MaxVorlaufzeit = Convert.ToUInt16(iniFile.IniReadValue(name, "MAX_VORLAUFZEIT"));

            output.TurnusMonths = iniFile.IniReadValue(name, "TURNUS_IN_MONATEN");
            output.TurnusWeeks = iniFile.IniReadValue(name, "TURNUS_IN_WOCHEN");
            return output;
        }

        public bool HasHIDDNS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return false;
            }

            var x = iniFile.IniReadValue(BankParameterService.paymentOrderIncomingSectionName, "V");

            if (String.IsNullOrEmpty(x))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the same keys as ReadHICDNS, but from the highest-versioned HIDDNS section, and
        /// fills a DDNS.
        /// </summary>
        public IDDNS ReadHIDDNS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return null;
            }

            var name = getMaxSection(iniFile, BankParameterService.paymentOrderIncomingSectionName, out var vers);
            var output = new DDNS();
            output.Name = BankParameterService.paymentOrderIncomingSectionName;
            output.Version = vers;

            output.IsEKtoEditable = "1".Equals(iniFile.IniReadValue(name, "KONTO_EMPFAENGER_AENDERBAR"));
            output.IsENameEditable = "1".Equals(iniFile.IniReadValue(name, "EMPFAENGERNAME_AENDERBAR"));
            output.IsBetragEditable = "1".Equals(iniFile.IniReadValue(name, "BETRAG_AENDERBAR"));
            output.IsZweckEditable = "1".Equals(iniFile.IniReadValue(name, "VERWENDUNGSZWECK_AENDERBAR"));
            output.IsDayOfExecutionEditable = "1".Equals(iniFile.IniReadValue(name, "AUSFUEHRUNGSTAG_AENDERBAR"));
            output.IsBeginEditable = "1".Equals(iniFile.IniReadValue(name, "ERSTES_AUSFUEHRUNGSDATUM_AENDERBAR"));
            output.IsTurnusEditable = "1".Equals(iniFile.IniReadValue(name, "TURNUS_AENDERBAR"));
            output.IsEndEditable = "1".Equals(iniFile.IniReadValue(name, "LETZTES_AUSFUEHRUNGSDATUM_AENDERBAR"));
            output.MinVorlaufzeit = Convert.ToUInt16(iniFile.IniReadValue(name, "MIN_VORLAUFZEIT"));
            output.MaxVorlaufzeit = Convert.ToUInt16(iniFile.IniReadValue(name, "MAX_VORLAUFZEIT"));

            output.TurnusMonths = iniFile.IniReadValue(name, "TURNUS_IN_MONATEN");
            output.TurnusWeeks = iniFile.IniReadValue(name, "TURNUS_IN_WOCHEN");
            return output;
        }

        public bool HasHICSBS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return false;
            }

            var x = iniFile.IniReadValue(BankParameterService.sectionNameCSBS, "V");

            if (String.IsNullOrEmpty(x))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads one flag, ZEITRAUM_MOEGLICH, true only when it is exactly "1". The version comes
        /// from getMaxSection and is 0 when no section matches.
        /// </summary>
        public ICSBS ReadHICSBS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return null;
            }

            string name;

            name = getMaxSection(iniFile, BankParameterService.sectionNameCSBS, out var vers);

            var status = new CSBS
            {
                Name = BankParameterService.sectionNameCSBS,
                Version = vers,
                IsDateRangeSelectable = "1".Equals(iniFile.IniReadValue(name, "ZEITRAUM_MOEGLICH"))
            };

            return status;
        }

        public bool HasHIDBSS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return false;
            }

            var x = iniFile.IniReadValue(BankParameterService.sectionNameDBSS, "V");

            if (String.IsNullOrEmpty(x))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Same mapping as ReadHICSBS, applied to the section found for the DBSS name.
        /// </summary>
        public IDBSS ReadHIDBSS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return null;
            }

            string name;

            name = getMaxSection(iniFile, BankParameterService.sectionNameDBSS, out var vers);

            var status = new DBSS
            {
                Name = BankParameterService.sectionNameCSBS,
                Version = vers,
                IsDateRangeSelectable = "1".Equals(iniFile.IniReadValue(name, "ZEITRAUM_MOEGLICH"))
            };

            return status;
        }

        public bool HasHIBBSS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return false;
            }

            var x = iniFile.IniReadValue(BankParameterService.sectionNameBBSS, "V");

            if (String.IsNullOrEmpty(x))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Same mapping as ReadHICSBS, applied to the section found for the BBSS name.
        /// </summary>
        public IBBSS ReadHIBBSS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return null;
            }

            string name;

            name = getMaxSection(iniFile, BankParameterService.sectionNameBBSS, out var vers);

            var status = new BBSS
            {
                Name = BankParameterService.sectionNameCSBS,
                Version = vers,
                IsDateRangeSelectable = "1".Equals(iniFile.IniReadValue(name, "ZEITRAUM_MOEGLICH"))
            };

            return status;
        }

        public bool HasHICMBS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return false;
            }

            var x = iniFile.IniReadValue(BankParameterService.sectionNameCMBS, "V");

            if (String.IsNullOrEmpty(x))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same mapping as ReadHICSBS, applied to the section found for the CMBS name.
        /// </summary>
        public ICMBS ReadHICMBS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return null;
            }

            string name;

            name = getMaxSection(iniFile, BankParameterService.sectionNameCMBS, out var vers);

            var status = new CMBS
            {
                Name = BankParameterService.sectionNameCSBS,
                Version = vers,
                IsDateRangeSelectable = "1".Equals(iniFile.IniReadValue(name, "ZEITRAUM_MOEGLICH"))
            };

            return status;
        }

        public bool HasHIDMBS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return false;
            }

            var x = iniFile.IniReadValue(BankParameterService.sectionNameDMBS, "V");

            if (String.IsNullOrEmpty(x))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Same mapping as ReadHICSBS, applied to the section found for the DMBS name.
        /// </summary>
        public IDMBS ReadHIDMBS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return null;
            }

            string name;

            name = getMaxSection(iniFile, BankParameterService.sectionNameDMBS, out var vers);

            var status = new DMBS
            {
                Name = BankParameterService.sectionNameCSBS,
                Version = vers,
                IsDateRangeSelectable = "1".Equals(iniFile.IniReadValue(name, "ZEITRAUM_MOEGLICH"))
            };

            return status;
        }

        public bool HasHIBMBS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return false;
            }

            var x = iniFile.IniReadValue(BankParameterService.sectionNameBMBS, "V");

            if (String.IsNullOrEmpty(x))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Same mapping as ReadHICSBS, applied to the section found for the BMBS name.
        /// </summary>
        public IBMBS ReadHIBMBS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return null;
            }

            string name;

            name = getMaxSection(iniFile, BankParameterService.sectionNameBMBS, out var vers);

            var status = new BMBS
            {
                Name = BankParameterService.sectionNameCSBS,
                Version = vers,
                IsDateRangeSelectable = "1".Equals(iniFile.IniReadValue(name, "ZEITRAUM_MOEGLICH"))
            };

            return status;
        }

        /// <summary>
        /// Each PIN capability is true when its H-prefixed section has a non-empty V. Only
        /// otherwise is the D-prefixed section tried. The PIN length limits come from the
        /// highest-versioned HIPINS section, and Convert.ToUInt16 throws if they are not numeric.
        /// </summary>
        public IPINadmin ReadPINadmin(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return null;
            }

            var pinUnlockABK = !String.IsNullOrEmpty(iniFile.IniReadValue("HIPSAS", "V"));
            if (!pinUnlockABK)
            {
                pinUnlockABK = !String.IsNullOrEmpty(iniFile.IniReadValue("DIPSAS", "V")); // alt
            }

            var pinLockABK = !String.IsNullOrEmpty(iniFile.IniReadValue("HISPSS", "V"));
            if (!pinLockABK)
            {
                pinLockABK = !String.IsNullOrEmpty(iniFile.IniReadValue("DISPSS", "V")); // alt
            }

            var pinChangeABK = !String.IsNullOrEmpty(iniFile.IniReadValue("HIPAES", "V"));
            if (!pinChangeABK)
            {
                pinChangeABK = !String.IsNullOrEmpty(iniFile.IniReadValue("DIPAES", "V")); // alt
            }

            var name = getMaxSection(iniFile, "HIPINS", out var vers);

            var pinstate = new PINadmin
            {
                HasPINchange = pinChangeABK,
                HasPINlock = pinLockABK,
                HasPINunlock = pinUnlockABK,
                PINmin = Convert.ToUInt16(iniFile.IniReadValue(name, "PARAM_PINMIN")),
                PINmax = Convert.ToUInt16(iniFile.IniReadValue(name, "PARAM_PINMAX"))
            };

            return pinstate;
        }

        /// <summary>
        /// Reads the two access addresses from the bare HIKOM section only; no versioned variant is
        /// searched.
        /// </summary>
        public IKOM ReadKomAdr(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return null;
            }

            var komAdr = new KOM
            {
                ZugangsAdresseRDH = iniFile.IniReadValue("HIKOM", "ZugangsadresseRDH"),
                ZugangsAdressePINTAN = iniFile.IniReadValue("HIKOM", "ZugangsadressePINTAN")
            };

            return komAdr;
        }

        /// <summary>
        /// Key names looked up in the HIVOOS section by checkType. The lookup is an exact,
        /// case-sensitive List.Contains.
        /// </summary>
        private string[] UEB = new[] { "HKCCM", "HKIPM", "HKCMU" };
        private string[] TUE = new[] { "HKCME", "HKIPE" };

        /// <summary>
        /// Collects the HIVOOS keys that start with "HK" (case-insensitive) into segmentList. With
        /// no typeList, any such key gives true. Otherwise at least one listed name must be among
        /// them exactly, so a key spelled "hkccm" passes the filter but does not match "HKCCM".
        /// Unlike isOptOutPermittedForOrderType, this does not require a V value.
        /// </summary>
        private bool checkType(int blz, string[] typeList = null)
        {
            var iniFile = this.useIniFile(blz);
            if (iniFile == null)
            {
                return false;
            }

            segmentList = iniFile.ReadKeys(BankParameterService.sectionNameHIVOOS).Where(x => x.ToUpper().StartsWith("HK")).ToList();

            if (segmentList.Any())
            {
                if (typeList == null)
                {
                    return true;
                }

                foreach (var s in typeList)
                {
                    if (segmentList.Contains(s))
                    {
                        return true;
                    }
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Maps the order type to a result. 0 gives 1 if any HK key exists; 1 gives 1 if a UEB key
        /// exists; 4 gives 1 if a TUE key exists; 2 always gives 2; 5 and any other value give 0.
        /// For example, if HIVOOS holds only HKCCM, type 1 returns 1 and type 4 returns 0.
        /// </summary>
        public int getHIVOOSoptOut(int BLZ, int gvType)
        {
            var res = 0;
            switch (gvType)
            {
                case 0:
                    res = checkType(BLZ) ? 1 : 0;
                    break;
                case 1:
                    res = checkType(BLZ, UEB) ? 1 : 0;
                    break;
                case 2:
                    res = 2;
                    break;
                case 4: // TUE
                    res = checkType(BLZ, TUE) ? 1 : 0;
                    break;
                case 5:
                    res = 0;
                    break;
                default:
                    break;
            }

            return res;
        }

        /// <summary>
        /// VOOS holds no values: like the other Read methods, it is null only when the bank has
        /// no parameter file.
        /// </summary>
        public IVOOS ReadHIVOOS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return null;
            }

            return new VOOS();
        }

        public bool HasHIVOOS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return false;
            }

            var x = iniFile.IniReadValue(BankParameterService.sectionNameHIVOOS, "V");

            if (String.IsNullOrEmpty(x))
            {
                return false;
            }

            return true;
        }

        public bool HasHIVPPS(int BLZ)
        {
            var iniFile = this.useIniFile(BLZ);
            if (iniFile == null)
            {
                return false;
            }

            var x = iniFile.IniReadValue(BankParameterService.sectionNameHIVPPS, "V");

            if (String.IsNullOrEmpty(x))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The file is opened here and again inside HasHIVPPS; both must succeed. The result is
        /// true when any HIVPPS key starts with orderType, compared case-insensitively. For
        /// example, "hkcc" matches HKCCM. The section's own V key is among the keys, so an empty
        /// orderType always yields true, and a null one throws.
        /// </summary>
        public bool isVOPMandatoryForType(int blz, string orderType)
        {
            var iniFile = this.useIniFile(blz);
            if (iniFile == null)
            {
                return false;
            }

            if (!HasHIVPPS(blz))
            {
                return false;
            }

            // filter
            segmentList = iniFile.ReadKeys(BankParameterService.sectionNameHIVPPS).Where(x => x.ToUpper().StartsWith(orderType.ToUpper())).ToList();

            if (segmentList.Any())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same prefix test as isVOPMandatoryForType, applied to HIVOOS keys after HasHIVOOS
        /// confirms a non-empty V. For example, "HKIP" matches HKIPM or HKIPE.
        /// </summary>
        public bool isOptOutPermittedForOrderType(int blz, string orderType)
        {
            var iniFile = this.useIniFile(blz);
            if (iniFile == null)
            {
                return false;
            }

            if (!HasHIVOOS(blz))
            {
                return false;
            }

            // filter
            segmentList = iniFile.ReadKeys(BankParameterService.sectionNameHIVOOS).Where(x => x.ToUpper().StartsWith(orderType.ToUpper())).ToList();

            if (segmentList.Any())
            {
                return true;
            }

            return false;
        }
    }
}
