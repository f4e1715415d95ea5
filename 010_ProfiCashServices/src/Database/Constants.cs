/*
 * Gives named fields Int32 numbers, organised in groups. Each group has a base constant that is a
 * multiple of 1000. Its members are that base plus an offset counting up from 0. Most groups end
 * with an X member at base + Max, where Max is a bare count. No offset reaches 1000 and no two
 * bases are closer than 1000 apart, so the groups' ranges never overlap, and value / 1000 gives
 * the thousand of the base a value came from. A few bare Key and Len numbers sit outside that
 * scheme. Every member is const, so its value is fixed into dependent code when that code is
 * compiled.
 */
using System;

namespace ProfiCash.Services.Database
{
    /// <summary>
    /// Being static, the class cannot be instantiated and only holds values, read as
    /// Constants.KndName and so on. Because the members are const, each use site receives the
    /// literal number at compile time. A changed value here reaches another assembly only after
    /// that assembly is rebuilt.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Base of the first group. Each member below is KndIdent plus an offset, e.g. KndName =
        /// 10000 + 1 = 10001 and KndReferenz = 10000 + 18 = 10018. Offsets 0 through 18 run without
        /// gaps, KndX = 10019 closes the run, and KndMax holds the bare count 19. Any added member
        /// should keep KndX = KndIdent + KndMax true.
        /// </summary>
        public const Int32 KndIdent    = 10000;
        /// <summary>
        /// Offset 0 makes KndAlias equal to KndIdent, both 10000, so the number 10000 alone cannot
        /// show whether the base or this member was meant. Every group in this class has such an
        /// offset-0 member sharing its base's value.
        /// </summary>
        public const Int32 KndAlias    = KndIdent + 0; 
        public const Int32 KndName     = KndIdent + 1; 
        public const Int32 KndZusatz   = KndIdent + 2; 
        public const Int32 KndAddr1    = KndIdent + 3; 
        public const Int32 KndAddr2    = KndIdent + 4; 
        public const Int32 KndKndnr    = KndIdent + 5; 
        public const Int32 KndFibu     = KndIdent + 6; 
        public const Int32 KndStknd    = KndIdent + 7; 
        public const Int32 KndLs       = KndIdent + 8; 
        public const Int32 KndSkonto   = KndIdent + 9; 
        public const Int32 KndZweck    = KndIdent + 10; 
        /// <summary>
        /// KndZweck sits at offset 10 and KndZweck2 through KndZweck4 follow at 11 to 13, so
        /// KndZweck + (n − 1) gives KndZweck n for n from 2 to 4; e.g. KndZweck + 2 = 10012 =
        /// KndZweck3.
        /// </summary>
        public const Int32 KndZweck2   = KndIdent + 11; 
        public const Int32 KndZweck3   = KndIdent + 12; 
        public const Int32 KndZweck4   = KndIdent + 13; 
        public const Int32 KndGrp      = KndIdent + 14; 
        public const Int32 KndKat      = KndIdent + 15; 
        public const Int32 KndUkat     = KndIdent + 16; 
        public const Int32 KndZahlungsziel = KndIdent + 17; 
        public const Int32 KndReferenz = KndIdent + 18; 
        public const Int32 KndX        = KndIdent + 19; 
        /// <summary>
        /// KndMax is a count, not an identifier: 19 = KndX − KndIdent. Stepping offsets 0 to KndMax
        /// − 1 from KndIdent visits 10000 through 10018, exactly KndAlias through KndReferenz, and
        /// leaves out KndX and the two members declared just below.
        /// </summary>
        public const Int32 KndMax      = 19;
        /// <summary>
        /// KndMasSepaUeb = 10000 + 102 = 10102 and KndMasSepaLast = 10103 lie above KndX (10019),
        /// outside the 0..KndMax offsets. They stay below KtoIdent (11000), so their thousands part
        /// still points back to KndIdent.
        /// </summary>
        public const Int32 KndMasSepaUeb = KndIdent + 102; 
        public const Int32 KndMasSepaLast = KndIdent + 103; 

        /// <summary>
        /// KtoIdent = 11000 takes the thousand right after the Knd group. KtoMax = 10 covers
        /// offsets 0 through 9, KtoAlias (11000) to KtoIbanOk (11009), with KtoX at 11010. FkoIdent
        /// = 12000, the next thousand, is declared far further down, so declaration order in this
        /// class does not follow numeric order.
        /// </summary>
        public const Int32 KtoIdent    = 11000;
        public const Int32 KtoAlias    = KtoIdent + 0; 
        public const Int32 KtoBlz      = KtoIdent + 1; 
        public const Int32 KtoKtonr    = KtoIdent + 2; 
        public const Int32 KtoNr       = KtoIdent + 3; 
        public const Int32 KtoLs       = KtoIdent + 4; 
        public const Int32 KtoBezeichng = KtoIdent + 5; 
        public const Int32 KtoIban     = KtoIdent + 6; 
        public const Int32 KtoIsolkz   = KtoIdent + 7; 
        public const Int32 KtoSwift    = KtoIdent + 8; 
        public const Int32 KtoIbanOk   = KtoIdent + 9; 
        public const Int32 KtoX        = KtoIdent + 10; 
        public const Int32 KtoMax      = 10;

        /// <summary>
        /// MndIdent = 14000; no group in this class starts at 13000. Offsets 0 through 19 name
        /// twenty members, MndAlias (14000) to MndUltimateKnd (14019), and MndX = 14020 = MndIdent
        /// + MndMax.
        /// </summary>
        public const Int32 MndIdent    = 14000;
        public const Int32 MndAlias    = MndIdent + 0;
        public const Int32 MndBlz      = MndIdent + 1; 
        public const Int32 MndKtonr    = MndIdent + 2; 
        public const Int32 MndIban     = MndIdent + 3; 
        public const Int32 MndReferenz = MndIdent + 4; 
        public const Int32 MndDatum    = MndIdent + 5; 
        public const Int32 MndNr       = MndIdent + 6; 
        public const Int32 MndBezeichnung = MndIdent + 7; 
        public const Int32 MndSequenz  = MndIdent + 8; 
        public const Int32 MndLsTyp    = MndIdent + 9; 
        public const Int32 MndDatumLast = MndIdent + 10; 
        public const Int32 MndSepaLsId = MndIdent + 11;
        public const Int32 MndZuordnung = MndIdent + 12; 
        /// <summary>
        /// MndAReferenz through MndABic take five consecutive offsets, 13 to 17 (14013 to 14017),
        /// so MndAReferenz + k reaches each of them for k from 0 to 4; MndChgDatum follows straight
        /// after at 14018.
        /// </summary>
        public const Int32 MndAReferenz = MndIdent + 13; 
        public const Int32 MndALsId    = MndIdent + 14; 
        public const Int32 MndAName    = MndIdent + 15; 
        public const Int32 MndAIban    = MndIdent + 16; 
        public const Int32 MndABic     = MndIdent + 17; 
        public const Int32 MndChgDatum = MndIdent + 18; 
        public const Int32 MndUltimateKnd = MndIdent + 19; 
        public const Int32 MndX        = MndIdent + 20; 
        public const Int32 MndMax      = 20;

        /// <summary>
        /// BnkIdent = 15000, and BnkBlz at offset 0 is also 15000. Five members run to BnkBic at
        /// 15004, and BnkX = 15005 equals BnkIdent + BnkMax.
        /// </summary>
        public const Int32 BnkIdent    = 15000;
        public const Int32 BnkBlz      = BnkIdent + 0; 
        public const Int32 BnkName     = BnkIdent + 1; 
        public const Int32 BnkOrt      = BnkIdent + 2; 
        public const Int32 BnkPzv      = BnkIdent + 3; 
        public const Int32 BnkBic      = BnkIdent + 4; 
        public const Int32 BnkX        = BnkIdent + 5; 
        public const Int32 BnkMax      = 5;

        /// <summary>
        /// GidIdent = 18000 with five members, GidSepaLsId (18000) to GidAddr2 (18004), closed by
        /// GidX = 18005. StpIdent (16000) and LanIdent (17000) fill the two thousands below but are
        /// declared near the end of the class.
        /// </summary>
        public const Int32 GidIdent    = 18000;
        public const Int32 GidSepaLsId = GidIdent + 0; 
        public const Int32 GidAlias    = GidIdent + 1; 
        public const Int32 GidName     = GidIdent + 2; 
        public const Int32 GidAddr1    = GidIdent + 3; 
        public const Int32 GidAddr2    = GidIdent + 4; 
        public const Int32 GidX        = GidIdent + 5; 
        public const Int32 GidMax      = 5;

        /// <summary>
        /// IzvIdent = 20000 starts a 52-member group closed by IzvX = 20052; no group here starts
        /// at 19000. The Zweck members are contiguous: IzvZweck n = IzvIdent + 19 + n for n from 1
        /// to 14, e.g. IzvZweck5 = 20000 + 24 = 20024.
        /// </summary>
        public const Int32 IzvIdent    = 20000;
        public const Int32 IzvLfdnr    = IzvIdent + 0; 
        public const Int32 IzvAalias   = IzvIdent + 1; 
        public const Int32 IzvAblz     = IzvIdent + 2; 
        public const Int32 IzvAktonr   = IzvIdent + 3; 
        public const Int32 IzvEalias   = IzvIdent + 4; 
        public const Int32 IzvEblz     = IzvIdent + 5; 
        public const Int32 IzvEktonr   = IzvIdent + 6; 
        public const Int32 IzvEiban    = IzvIdent + 7; 
        public const Int32 IzvWkz      = IzvIdent + 8; 
        public const Int32 IzvBetrag   = IzvIdent + 9; 
        public const Int32 IzvFaellig  = IzvIdent + 10; 
        public const Int32 IzvBeginn   = IzvIdent + 11; 
        public const Int32 IzvEnde     = IzvIdent + 12; 
        public const Int32 IzvTurnus   = IzvIdent + 13; 
        public const Int32 IzvGrp      = IzvIdent + 14; 
        public const Int32 IzvTxtschl  = IzvIdent + 15; 
        public const Int32 IzvJahr     = IzvIdent + 16; 
        public const Int32 IzvBrutto   = IzvIdent + 17; 
        public const Int32 IzvSkontopro = IzvIdent + 18; 
        public const Int32 IzvSkontoabs = IzvIdent + 19; 
        /// <summary>
        /// IzvZweck1 + 13 = 20033 = IzvZweck14, the last of the run. One step further, IzvZweck1 +
        /// 14 = 20034, is already IzvAbsname2, so stepping from IzvZweck1 must stop after 14
        /// values.
        /// </summary>
        public const Int32 IzvZweck1   = IzvIdent + 20; 
        public const Int32 IzvZweck2   = IzvIdent + 21; 
        public const Int32 IzvZweck3   = IzvIdent + 22; 
        public const Int32 IzvZweck4   = IzvIdent + 23; 
        public const Int32 IzvZweck5   = IzvIdent + 24; 
        public const Int32 IzvZweck6   = IzvIdent + 25; 
        public const Int32 IzvZweck7   = IzvIdent + 26; 
        public const Int32 IzvZweck8   = IzvIdent + 27; 
        public const Int32 IzvZweck9   = IzvIdent + 28; 
        public const Int32 IzvZweck10  = IzvIdent + 29; 
        public const Int32 IzvZweck11  = IzvIdent + 30; 
        public const Int32 IzvZweck12  = IzvIdent + 31; 
        public const Int32 IzvZweck13  = IzvIdent + 32; 
        public const Int32 IzvZweck14  = IzvIdent + 33; 
        /// <summary>
        /// The digits in these four names do not follow their values: IzvAbsname2 (20034) and
        /// IzvEmpname2 (20035) come before IzvAbsname1 (20036) and IzvEmpname1 (20037), so stepping
        /// by offset meets the 2 members first.
        /// </summary>
        public const Int32 IzvAbsname2 = IzvIdent + 34; 
        public const Int32 IzvEmpname2 = IzvIdent + 35; 
        public const Int32 IzvAbsname1 = IzvIdent + 36; 
        public const Int32 IzvEmpname1 = IzvIdent + 37; 
        public const Int32 IzvBelegnr  = IzvIdent + 38; 
        public const Int32 IzvKat      = IzvIdent + 39;
        public const Int32 IzvUkat     = IzvIdent + 40;
        public const Int32 IzvFibu     = IzvIdent + 41; 
        public const Int32 IzvMwstpro  = IzvIdent + 42; 
        public const Int32 IzvMwstabs  = IzvIdent + 43; 
        public const Int32 IzvBankVw   = IzvIdent + 44; 
        public const Int32 IzvRefAuftr = IzvIdent + 45; 
        public const Int32 IzvRefMandat = IzvIdent + 46; 
        public const Int32 IzvDatMandat = IzvIdent + 47; 
        public const Int32 IzvLsArt    = IzvIdent + 48; 
        public const Int32 IzvPurpcode = IzvIdent + 49; 
        public const Int32 IzvUltimateAg = IzvIdent + 50; 
        public const Int32 IzvUltimateKnd = IzvIdent + 51; 
        public const Int32 IzvX        = IzvIdent + 52; 
        public const Int32 IzvMax      = 52;

        /// <summary>
        /// HisIdent = 21000 holds 63 members, HisLfdnr (21000) to HisUltimateKnd (21062), closed by
        /// HisX = 21063. Many names shared with the Izv group sit at different offsets here.
        /// IzvZweck1 is offset 20 while HisZweck1 is offset 7, so a His member is not generally its
        /// Izv namesake plus 1000.
        /// </summary>
        public const Int32 HisIdent    = 21000;
        public const Int32 HisLfdnr    = HisIdent + 0; 
        public const Int32 HisAalias   = HisIdent + 1; 
        public const Int32 HisAblz     = HisIdent + 2; 
        public const Int32 HisAktonr   = HisIdent + 3; 
        public const Int32 HisEname    = HisIdent + 4; 
        public const Int32 HisEblz     = HisIdent + 5; 
        public const Int32 HisEktonr   = HisIdent + 6; 
        /// <summary>
        /// HisZweck1 (21007) and HisZweck2 (21008) are split from the rest of their run. HisZweck2
        /// + 1 = 21009 is HisBetrag, and HisZweck3 only starts at 21018. For n from 3 to 14,
        /// HisZweck n = HisIdent + 15 + n, e.g. HisZweck14 = 21000 + 29 = 21029.
        /// </summary>
        public const Int32 HisZweck1   = HisIdent + 7; 
        public const Int32 HisZweck2   = HisIdent + 8; 
        public const Int32 HisBetrag   = HisIdent + 9; 
        public const Int32 HisFaellig  = HisIdent + 10; 
        public const Int32 HisTurnus   = HisIdent + 11; 
        public const Int32 HisGruppe   = HisIdent + 12; 
        public const Int32 HisTxtschl  = HisIdent + 13; 
        public const Int32 HisJahr     = HisIdent + 14; 
        public const Int32 HisBrutto   = HisIdent + 15; 
        public const Int32 HisSkontopro = HisIdent + 16; 
        public const Int32 HisSkontoabs = HisIdent + 17; 
        public const Int32 HisZweck3   = HisIdent + 18; 
        public const Int32 HisZweck4   = HisIdent + 19; 
        public const Int32 HisZweck5   = HisIdent + 20; 
        public const Int32 HisZweck6   = HisIdent + 21; 
        public const Int32 HisZweck7   = HisIdent + 22; 
        public const Int32 HisZweck8   = HisIdent + 23; 
        public const Int32 HisZweck9   = HisIdent + 24; 
        public const Int32 HisZweck10  = HisIdent + 25; 
        public const Int32 HisZweck11  = HisIdent + 26; 
        public const Int32 HisZweck12  = HisIdent + 27; 
        public const Int32 HisZweck13  = HisIdent + 28; 
        public const Int32 HisZweck14  = HisIdent + 29; 
        public const Int32 HisAbsname2 = HisIdent + 30; 
        public const Int32 HisEmpname2 = HisIdent + 31; 
        public const Int32 HisJobnr    = HisIdent + 32; 
        public const Int32 HisSumme    = HisIdent + 33; 
        public const Int32 HisBelegnr  = HisIdent + 34; 
        public const Int32 HisUmsbudat = HisIdent + 35; 
        public const Int32 HisUmszeit  = HisIdent + 36; 
        public const Int32 HisUmslfdnr = HisIdent + 37; 
        public const Int32 HisSpllfdnr = HisIdent + 38;
        /// <summary>
        /// Offsets 39 to 43 (Kat, Ukat, Fibu, Mwstpro, Mwstabs) match the Izv group, as do offsets
        /// 0–3, 5, 6, 9 and 10. For those members the His value is the Izv value plus 1000, e.g.
        /// IzvKat 20039 and HisKat 21039. The match ends at offset 44, where HisNetto and IzvBankVw
        /// differ.
        /// </summary>
        public const Int32 HisKat       = HisIdent + 39;
        public const Int32 HisUkat      = HisIdent + 40;
        public const Int32 HisFibu      = HisIdent + 41;
        public const Int32 HisMwstpro   = HisIdent + 42;
        public const Int32 HisMwstabs   = HisIdent + 43;
        public const Int32 HisNetto     = HisIdent + 44;
        public const Int32 HisEfibu     = HisIdent + 45; 
        public const Int32 HisAfibu     = HisIdent + 46; 
        public const Int32 HisStfibu    = HisIdent + 47; 
        public const Int32 HisSkfibu    = HisIdent + 48; 
        public const Int32 HisLfdnrizv  = HisIdent + 49; 
        public const Int32 HisWkz       = HisIdent + 50; 
        public const Int32 HisEiban     = HisIdent + 51; 
        public const Int32 HisEswift    = HisIdent + 52; 
        public const Int32 HisBankVw    = HisIdent + 53; 
        public const Int32 HisAiban     = HisIdent + 54; 
        public const Int32 HisAbic      = HisIdent + 55; 
        public const Int32 HisRefAuftr  = HisIdent + 56; 
        public const Int32 HisRefMandat = HisIdent + 57; 
        public const Int32 HisDatMandat = HisIdent + 58; 
        public const Int32 HisLsArt     = HisIdent + 59; 
        public const Int32 HisPurpcode  = HisIdent + 60; 
        public const Int32 HisUltimateAg  = HisIdent + 61; 
        public const Int32 HisUltimateKnd  = HisIdent + 62; 
        public const Int32 HisX        = HisIdent + 63; 
        public const Int32 HisMax      = 63;
        /// <summary>
        /// HisIdentSplit = 21000 + 100 = 21100, above HisX (21063) and below GrpIdent (22000). It
        /// lies outside the 0..HisMax offsets, but value / 1000 still gives 21, the His thousand.
        /// </summary>
        public const Int32 HisIdentSplit = HisIdent + 100;

        /// <summary>
        /// GrpIdent = 22000 with 36 members closed by GrpX = 22036. GrpZweck n = GrpIdent + 1 + n
        /// for n from 1 to 14 (GrpZweck1 = 22002, GrpZweck14 = 22015), and GrpWkz at 22016 follows
        /// directly after the run.
        /// </summary>
        public const Int32 GrpIdent    = 22000;
        public const Int32 GrpNr       = GrpIdent + 0; 
        public const Int32 GrpName     = GrpIdent + 1; 
        public const Int32 GrpZweck1   = GrpIdent + 2; 
        public const Int32 GrpZweck2   = GrpIdent + 3; 
        public const Int32 GrpZweck3   = GrpIdent + 4; 
        public const Int32 GrpZweck4   = GrpIdent + 5; 
        public const Int32 GrpZweck5   = GrpIdent + 6; 
        public const Int32 GrpZweck6   = GrpIdent + 7; 
        public const Int32 GrpZweck7   = GrpIdent + 8; 
        public const Int32 GrpZweck8   = GrpIdent + 9; 
        public const Int32 GrpZweck9   = GrpIdent + 10; 
        public const Int32 GrpZweck10  = GrpIdent + 11; 
        public const Int32 GrpZweck11  = GrpIdent + 12; 
        public const Int32 GrpZweck12  = GrpIdent + 13; 
        public const Int32 GrpZweck13  = GrpIdent + 14; 
        public const Int32 GrpZweck14  = GrpIdent + 15; 
        public const Int32 GrpWkz      = GrpIdent + 16; 
        public const Int32 GrpBetrag   = GrpIdent + 17; 
        public const Int32 GrpBeginn   = GrpIdent + 18; 
        public const Int32 GrpEnde     = GrpIdent + 19; 
        public const Int32 GrpTurnus   = GrpIdent + 20; 
        public const Int32 GrpTxtschl  = GrpIdent + 21; 
        public const Int32 GrpBrutto   = GrpIdent + 22; 
        public const Int32 GrpSkontopro = GrpIdent + 23; 
        public const Int32 GrpSkontoabs = GrpIdent + 24; 
        public const Int32 GrpBelegnr  = GrpIdent + 25; 
        public const Int32 GrpFibu     = GrpIdent + 26; 
        public const Int32 GrpMwstpro  = GrpIdent + 27; 
        public const Int32 GrpMwstabs  = GrpIdent + 28; 
        public const Int32 GrpKat      = GrpIdent + 29; 
        public const Int32 GrpUkat     = GrpIdent + 30; 
        public const Int32 GrpChkBeginn = GrpIdent + 31; 
        public const Int32 GrpPurpcode = GrpIdent + 32; 
        public const Int32 GrpReferenz = GrpIdent + 33; 
        public const Int32 GrpAalias   = GrpIdent + 34; 
        public const Int32 GrpUltimateAg = GrpIdent + 35; 
        public const Int32 GrpX        = GrpIdent + 36; 
        public const Int32 GrpMax      = 36;

        /// <summary>
        /// KatIdent = 23000 holds two members, KatKategorie (23000) and KatUkategorie (23001), with
        /// KatX = 23002 = KatIdent + KatMax.
        /// </summary>
        public const Int32 KatIdent    = 23000;
        public const Int32 KatKategorie = KatIdent + 0;
        public const Int32 KatUkategorie = KatIdent + 1;
        public const Int32 KatX         = KatIdent + 2;
        public const Int32 KatMax       = 2;

        /// <summary>
        /// InfIdent = 24000 has the single member InfInfo, equal to the base, and InfX = 24001.
        /// With InfMax = 1, stepping offsets 0 to InfMax − 1 touches only 24000.
        /// </summary>
        public const Int32 InfIdent    = 24000;
        public const Int32 InfInfo     = InfIdent + 0;
        public const Int32 InfX        = InfIdent + 1;
        public const Int32 InfMax      = 1;

        /// <summary>
        /// TxtIdent = 25000 with TxtNr and TxtText at 25000 and 25001, closed by TxtX = 25002.
        /// </summary>
        public const Int32 TxtIdent    = 25000;
        public const Int32 TxtNr       = TxtIdent + 0;
        public const Int32 TxtText     = TxtIdent + 1;
        public const Int32 TxtX        = TxtIdent + 2; 
        public const Int32 TxtMax      = 2;

        /// <summary>
        /// PtkIdent = 26000 with six members, 26000 to 26005, and PtkX = 26006. GrundIdent (27000)
        /// and KurIdent (29000), the thousands on either side of the Vwz group, are declared near
        /// the end of the class.
        /// </summary>
        public const Int32 PtkIdent    = 26000;
        public const Int32 PtkDatum    = PtkIdent + 0; 
        public const Int32 PtkZeit     = PtkIdent + 1; 
        public const Int32 PtkUser     = PtkIdent + 2; 
        public const Int32 PtkDatei    = PtkIdent + 3; 
        public const Int32 PtkTitel    = PtkIdent + 4; 
        public const Int32 PtkAlias    = PtkIdent + 5; 
        public const Int32 PtkX        = PtkIdent + 6; 
        public const Int32 PtkMax      = 6;

        /// <summary>
        /// VwzIdent = 28000 has two members, VwzArt (28000) and VwzZweck (28001), with VwzX = 28002
        /// = VwzIdent + VwzMax.
        /// </summary>
        public const Int32 VwzIdent    = 28000;
        public const Int32 VwzArt      = VwzIdent + 0; 
        public const Int32 VwzZweck    = VwzIdent + 1; 
        public const Int32 VwzX        = VwzIdent + 2; 
        public const Int32 VwzMax      = 2; 
        /// <summary>
        /// VwzKey2 and VwzKey3 are the bare numbers 2 and 3, not built from VwzIdent. Every base
        /// here is at least 10000, so no Key constant can equal a member value. VwzKey2 equals
        /// VwzMax, while VwzKey3 exceeds every offset this group uses.
        /// </summary>
        public const Int32 VwzKey2     = 2; 
        public const Int32 VwzKey3     = 3; 

        /// <summary>
        /// FrmIdent = 30000 holds 84 members, FrmNr (30000) to FrmVopaktiv (30083), closed by FrmX
        /// = 30084. TipaIdent = 31000 comes next in value but is declared near the end of the
        /// class.
        /// </summary>
        public const Int32 FrmIdent    = 30000;
        public const Int32 FrmNr       = FrmIdent + 0; 
        public const Int32 FrmName     = FrmIdent + 1; 
        public const Int32 FrmZusatz   = FrmIdent + 2; 
        public const Int32 FrmAddr1    = FrmIdent + 3; 
        public const Int32 FrmAddr2    = FrmIdent + 4; 
        public const Int32 FrmIzvnr    = FrmIdent + 5; 
        public const Int32 FrmDtanr    = FrmIdent + 6; 
        public const Int32 FrmDisklw   = FrmIdent + 7; 
        public const Int32 FrmAnzBZ    = FrmIdent + 8; 
        public const Int32 FrmVorbelg  = FrmIdent + 9; 
        public const Int32 FrmVorbelgAzv = FrmIdent + 10; 
        public const Int32 FrmFibu     = FrmIdent + 11; 
        public const Int32 FrmKurzprot = FrmIdent + 12; 
        public const Int32 FrmKundenid = FrmIdent + 13; 
        public const Int32 FrmKndidAzv = FrmIdent + 14; 
        public const Int32 FrmDatevmt940 = FrmIdent + 15; 
        public const Int32 FrmTorderelExt = FrmIdent + 16; 
        public const Int32 FrmTorderelPfad = FrmIdent + 17; 
        public const Int32 FrmTorderelAscii = FrmIdent + 18; 
        public const Int32 FrmTorderelZs  = FrmIdent + 19; 
        public const Int32 FrmKalknr   = FrmIdent + 20; 
        public const Int32 FrmStkrz    = FrmIdent + 21; 
        public const Int32 FrmSkertrag = FrmIdent + 22; 
        public const Int32 FrmSkaufwand = FrmIdent + 23; 
        /// <summary>
        /// Three parallel runs of three follow. FrmSt n = 30023 + n, FrmVstkto n = 30026 + n and
        /// FrmUstkto n = 30029 + n for n from 1 to 3. So FrmSt2 + 3 = 30028 = FrmVstkto2, and
        /// FrmSt2 + 6 = 30031 = FrmUstkto2. A member inserted inside this stretch would break the
        /// fixed distance of 3.
        /// </summary>
        public const Int32 FrmSt1      = FrmIdent + 24; 
        public const Int32 FrmSt2      = FrmIdent + 25; 
        public const Int32 FrmSt3      = FrmIdent + 26; 
        public const Int32 FrmVstkto1  = FrmIdent + 27; 
        public const Int32 FrmVstkto2  = FrmIdent + 28; 
        public const Int32 FrmVstkto3  = FrmIdent + 29; 
        public const Int32 FrmUstkto1  = FrmIdent + 30; 
        public const Int32 FrmUstkto2  = FrmIdent + 31; 
        public const Int32 FrmUstkto3  = FrmIdent + 32; 
        public const Int32 FrmMgenr    = FrmIdent + 33; 
        public const Int32 FrmMgednr   = FrmIdent + 34; 
        public const Int32 FrmOhnefrage = FrmIdent + 35; 
        public const Int32 FrmOhnekat  = FrmIdent + 36; 
        public const Int32 FrmOhneskonto = FrmIdent + 37; 
        public const Int32 FrmOhnegrp  = FrmIdent + 38; 
        public const Int32 FrmOhnefaellueb = FrmIdent + 39; 
        public const Int32 FrmOhnebelegnr = FrmIdent + 40; 
        public const Int32 FrmKListe   = FrmIdent + 41; 
        /// <summary>
        /// FrmPtkLoesch, FrmHisLoesch and FrmUmsLoesch are consecutive (30042 to 30044).
        /// FrmVmkLoesch sits at 30046 with FrmRnummer between them, so the four Loesch members are
        /// not one run.
        /// </summary>
        public const Int32 FrmPtkLoesch = FrmIdent + 42; 
        public const Int32 FrmHisLoesch = FrmIdent + 43; 
        public const Int32 FrmUmsLoesch = FrmIdent + 44; 
        public const Int32 FrmRnummer = FrmIdent + 45; 
        public const Int32 FrmVmkLoesch = FrmIdent + 46; 
        public const Int32 FrmSichalle = FrmIdent + 47; 
        public const Int32 FrmOhnesich = FrmIdent + 48; 
        public const Int32 FrmSichturn = FrmIdent + 49; 
        public const Int32 FrmLastsich = FrmIdent + 50; 
        public const Int32 FrmSepaLsId = FrmIdent + 51;
        public const Int32 FrmDiskname = FrmIdent + 52; 
        public const Int32 FrmMitassistent = FrmIdent + 53; 
        public const Int32 FrmVmk2ums  = FrmIdent + 54; 
        public const Int32 FrmKeydir   = FrmIdent + 55; 
        public const Int32 FrmDtacrypt = FrmIdent + 56; 
        public const Int32 FrmTxtschl  = FrmIdent + 57; 
        public const Int32 FrmTorderelDats = FrmIdent + 58; 
        public const Int32 FrmTorderelDatei = FrmIdent + 59; 
        public const Int32 FrmVdo2kto  = FrmIdent + 60; 
        public const Int32 FrmZeSepaLs = FrmIdent + 61; 
        public const Int32 FrmOhneMeda = FrmIdent + 62; 
        public const Int32 FrmSepaAnz  = FrmIdent + 63; 
        public const Int32 FrmOhnerueckfrage = FrmIdent + 64; 
        public const Int32 FrmAzvnr    = FrmIdent + 65; 
        public const Int32 FrmDtadat   = FrmIdent + 66; 
        public const Int32 FrmDtaLtnr  = FrmIdent + 67; 
        public const Int32 FrmCamtExp  = FrmIdent + 68; 
        public const Int32 FrmCamtPfad = FrmIdent + 69; 
        public const Int32 FrmMitultimates = FrmIdent + 70; 
        public const Int32 FrmKurstage = FrmIdent + 71; 
        public const Int32 FrmPwrStat  = FrmIdent + 72; 
        public const Int32 FrmPwrCode  = FrmIdent + 73; 
        public const Int32 FrmPwrDate  = FrmIdent + 74; 
        public const Int32 FrmPwrFbst  = FrmIdent + 75; 
        public const Int32 FrmPrinttext = FrmIdent + 76; 
        public const Int32 FrmSdenausgab = FrmIdent + 77; 
        public const Int32 FrmSdenagvzs = FrmIdent + 78; 
        public const Int32 FrmSdenadatei = FrmIdent + 79; 
        public const Int32 FrmSdensbsng = FrmIdent + 80; 
        public const Int32 FrmRtpnr    = FrmIdent + 81; 
        public const Int32 FrmRtpreqnr = FrmIdent + 82; 
        public const Int32 FrmVopaktiv = FrmIdent + 83; 
        /// <summary>
        /// FrmX = FrmIdent + FrmMax = 30084. A new Frm member would take offset 84 and move FrmX
        /// and FrmMax up to 85 together.
        /// </summary>
        public const Int32 FrmX        = FrmIdent + 84; 
        public const Int32 FrmMax      = 84;

        /// <summary>
        /// JobIdent = 33000 holds 67 members, JobNr (33000) to JobVop (33066), with JobX = 33067.
        /// UsrIdent = 32000, the thousand just below, is declared further down.
        /// </summary>
        public const Int32 JobIdent    = 33000;
        public const Int32 JobNr       = JobIdent + 0; 
        public const Int32 JobAlias    = JobIdent + 1; 
        /// <summary>
        /// JobVondat and JobBisdat are adjacent (33002, 33003), as are JobVongrp and JobBisgrp
        /// further down (33042, 33043). In both pairs the Bis member is the Von member plus one.
        /// </summary>
        public const Int32 JobVondat   = JobIdent + 2; 
        public const Int32 JobBisdat   = JobIdent + 3; 
        public const Int32 JobSort     = JobIdent + 4; 
        public const Int32 JobSortGrp  = JobIdent + 5; 
        public const Int32 JobAuszugNr = JobIdent + 6; 
        public const Int32 JobAuszugJahr = JobIdent + 7; 
        public const Int32 JobSumLast  = JobIdent + 8; 
        public const Int32 JobSumUeb   = JobIdent + 9; 
        public const Int32 JobAnzlog   = JobIdent + 10; 
        public const Int32 JobWkz      = JobIdent + 11; 
        public const Int32 JobTan      = JobIdent + 12; 
        public const Int32 JobHisnr    = JobIdent + 13; 
        public const Int32 JobFaellig  = JobIdent + 14; 
        public const Int32 JobVerfahren = JobIdent + 15; 
        public const Int32 JobArt      = JobIdent + 16; 
        public const Int32 JobExtern   = JobIdent + 17; 
        public const Int32 JobTurnus   = JobIdent + 18; 
        public const Int32 JobDatei    = JobIdent + 19; 
        public const Int32 JobErrcode  = JobIdent + 20; 
        public const Int32 JobErrmeld  = JobIdent + 21;
        public const Int32 JobRichtung = JobIdent + 22;
        public const Int32 JobLdatum   = JobIdent + 23;
        public const Int32 JobLzeit    = JobIdent + 24;
        public const Int32 JobNichtok  = JobIdent + 25;
        public const Int32 JobOdatum   = JobIdent + 26;
        public const Int32 JobOzeit    = JobIdent + 27;
        public const Int32 JobTannr    = JobIdent + 28;
        public const Int32 JobTanlfdnr = JobIdent + 29;
        public const Int32 JobFlam     = JobIdent + 30;
        public const Int32 JobOhneEu   = JobIdent + 31;
        public const Int32 JobEuStat   = JobIdent + 32;
        /// <summary>
        /// JobEu1 to JobEu3 take 33033 to 33035 and JobEuUser1 to JobEuUser3 take 33036 to 33038,
        /// so JobEu n + 3 = JobEuUser n; e.g. JobEu2 (33034) + 3 = 33037 = JobEuUser2.
        /// </summary>
        public const Int32 JobEu1      = JobIdent + 33;
        public const Int32 JobEu2      = JobIdent + 34;
        public const Int32 JobEu3      = JobIdent + 35;
        public const Int32 JobEuUser1  = JobIdent + 36;
        public const Int32 JobEuUser2  = JobIdent + 37;
        public const Int32 JobEuUser3  = JobIdent + 38;
        public const Int32 JobJobnr    = JobIdent + 39;
        public const Int32 JobChkDta   = JobIdent + 40;
        public const Int32 JobChkSel   = JobIdent + 41;
        public const Int32 JobVongrp   = JobIdent + 42;
        public const Int32 JobBisgrp   = JobIdent + 43;
        public const Int32 JobVhuDatum = JobIdent + 44;
        public const Int32 JobVhuLfdnr = JobIdent + 45;
        public const Int32 JobOhnehis  = JobIdent + 46;
        public const Int32 JobAuftrArt = JobIdent + 47;
        public const Int32 JobBits     = JobIdent + 48;
        public const Int32 JobRecordlen = JobIdent + 49;
        public const Int32 JobAusfdatum = JobIdent + 50;
        public const Int32 JobBisheute = JobIdent + 51;
        public const Int32 JobDaDetails = JobIdent + 52;
        public const Int32 JobDatspeichern = JobIdent + 53;
        public const Int32 JobOhneTorderel = JobIdent + 54;
        public const Int32 JobEuOk     = JobIdent + 55;
        public const Int32 JobVorlauf  = JobIdent + 56;
        public const Int32 JobVorlaufMm = JobIdent + 57;
        public const Int32 JobSepaDescr = JobIdent + 58;
        public const Int32 JobErsteller = JobIdent + 59;
        public const Int32 JobNoBatch  = JobIdent + 60;
        public const Int32 JobAnzvhu   = JobIdent + 61;
        public const Int32 JobAnzcamt  = JobIdent + 62;
        public const Int32 JobSepaArt  = JobIdent + 63;
        public const Int32 JobAliasUmb = JobIdent + 64;
        public const Int32 JobLtzt     = JobIdent + 65;
        public const Int32 JobVop      = JobIdent + 66;
        public const Int32 JobX        = JobIdent + 67;
        public const Int32 JobMax      = 67;

        /// <summary>
        /// MenUser, MenArt and MenMenue are built from MenIdent (34000..34002). MenX = 34003 closes
        /// the range and follows the Ident + Max pattern of the other groups.
        /// </summary>
        public const Int32 MenIdent    = 34000;
        public const Int32 MenUser     = MenIdent + 0; 
        public const Int32 MenArt      = MenIdent + 1; 
        public const Int32 MenMenue    = MenIdent + 2; 
        public const Int32 MenX        = MenIdent + 3; 
        public const Int32 MenMax      = 3;

        /// <summary>
        /// BpdIdent = 35000 holds 29 members, BpdUser (35000) to BpdProtokoll (35028), with BpdX =
        /// 35029 = BpdIdent + BpdMax.
        /// </summary>
        public const Int32 BpdIdent    = 35000;
        public const Int32 BpdUser     = BpdIdent + 0; 
        public const Int32 BpdBpd      = BpdIdent + 1; 
        public const Int32 BpdBlz      = BpdIdent + 2; 
        public const Int32 BpdUserid   = BpdIdent + 3; 
        public const Int32 BpdPass     = BpdIdent + 4; 
        public const Int32 BpdSkeyA004 = BpdIdent + 5; 
        public const Int32 BpdSkey     = BpdIdent + 6; 
        public const Int32 BpdDfueverf = BpdIdent + 7; 
        public const Int32 BpdAnzpins  = BpdIdent + 8; 
        public const Int32 BpdKundenid = BpdIdent + 9; 
        public const Int32 BpdHostnua  = BpdIdent + 10; 
        public const Int32 BpdUrlebics = BpdIdent + 11; 
        public const Int32 BpdHostname = BpdIdent + 12; 
        public const Int32 BpdHostebics = BpdIdent + 13; 
        public const Int32 BpdBpz      = BpdIdent + 14; 
        public const Int32 BpdKomprG   = BpdIdent + 15; 
        public const Int32 BpdKomprP   = BpdIdent + 16; 
        public const Int32 BpdMedium   = BpdIdent + 17; 
        public const Int32 BpdMediumId = BpdIdent + 18; 
        public const Int32 BpdStatus   = BpdIdent + 19; 
        public const Int32 BpdEbcversion = BpdIdent + 20; 
        public const Int32 BpdBglzettel = BpdIdent + 21; 
        public const Int32 BpdOhneVeu  = BpdIdent + 22; 
        public const Int32 BpdEuVersion = BpdIdent + 23; 
        /// <summary>
        /// BpdLenA00, BpdLenX00 and BpdLenE00 are the consecutive identifiers 35024, 35025 and
        /// 35026. Unlike the Len constants after the Ums group, they are built from BpdIdent, not
        /// bare numbers.
        /// </summary>
        public const Int32 BpdLenA00   = BpdIdent + 24; 
        public const Int32 BpdLenX00   = BpdIdent + 25; 
        public const Int32 BpdLenE00   = BpdIdent + 26; 
        public const Int32 BpdFbz      = BpdIdent + 27; 
        public const Int32 BpdProtokoll = BpdIdent + 28; 
        public const Int32 BpdX        = BpdIdent + 29; 
        public const Int32 BpdMax      = 29;

        /// <summary>
        /// RtpIdent = 36000 holds 30 members to RtpErstdatum (36029), and RtpX = 36030. RtpZweck n
        /// = 36010 + n for n from 1 to 4.
        /// </summary>
        public const Int32 RtpIdent    = 36000;
        public const Int32 RtpLfdnr    = RtpIdent + 0;
        public const Int32 RtpAalias   = RtpIdent + 1;
        public const Int32 RtpAblz     = RtpIdent + 2;
        public const Int32 RtpAktonr   = RtpIdent + 3;
        public const Int32 RtpZalias   = RtpIdent + 4;
        public const Int32 RtpZblz     = RtpIdent + 5;
        public const Int32 RtpZktonr   = RtpIdent + 6;
        public const Int32 RtpZiban    = RtpIdent + 7;
        public const Int32 RtpWkz      = RtpIdent + 8;
        public const Int32 RtpBetrag   = RtpIdent + 9;
        public const Int32 RtpE2eRef   = RtpIdent + 10;
        public const Int32 RtpZweck1   = RtpIdent + 11;
        public const Int32 RtpZweck2   = RtpIdent + 12;
        public const Int32 RtpZweck3   = RtpIdent + 13;
        public const Int32 RtpZweck4   = RtpIdent + 14;
        public const Int32 RtpAbldat   = RtpIdent + 15;
        public const Int32 RtpZahldat  = RtpIdent + 16;
        public const Int32 RtpBelegname = RtpIdent + 17;
        public const Int32 RtpBelegpath = RtpIdent + 18;
        public const Int32 RtpAnfbeleg  = RtpIdent + 19;
        public const Int32 RtpAendbetr  = RtpIdent + 20;
        public const Int32 RtpAenddatum = RtpIdent + 21;
        public const Int32 RtpZahlart    = RtpIdent + 22;
        public const Int32 RtpStatus    = RtpIdent + 23;
        public const Int32 RtpJobnr     = RtpIdent + 24;
        public const Int32 RtpUpdtdatum = RtpIdent + 25;
        public const Int32 RtpUpdtzeit  = RtpIdent + 26;
        public const Int32 RtpTrnonr    = RtpIdent + 27;
        public const Int32 RtpOrderid   = RtpIdent + 28;
        public const Int32 RtpErstdatum = RtpIdent + 29;
        public const Int32 RtpX        = RtpIdent + 30;
        public const Int32 RtpMax      = 30;

        /// <summary>
        /// RtprIdent = 37000 follows the Rtp layout with inserts. Offsets 0–3 match Rtp's, then
        /// RtprAiban and RtprAbic take 4 and 5, so RtprZalias through RtprZiban sit two above their
        /// Rtp namesakes. After three more inserts (RtprZbic, RtprZname, RtprZorgid), RtprWkz
        /// through RtprJobnr sit five above: RtpBetrag is 36009 and RtprBetrag is 37014.
        /// </summary>
        public const Int32 RtprIdent    = 37000;
        public const Int32 RtprLfdnr  = RtprIdent + 0;
        public const Int32 RtprAalias = RtprIdent + 1;
        public const Int32 RtprAblz   = RtprIdent + 2;
        public const Int32 RtprAktonr = RtprIdent + 3;
        public const Int32 RtprAiban  = RtprIdent + 4;
        public const Int32 RtprAbic   = RtprIdent + 5;
        public const Int32 RtprZalias = RtprIdent + 6;
        public const Int32 RtprZblz   = RtprIdent + 7;
        public const Int32 RtprZktonr = RtprIdent + 8;
        public const Int32 RtprZiban  = RtprIdent + 9;
        public const Int32 RtprZbic   = RtprIdent + 10;
        public const Int32 RtprZname  = RtprIdent + 11;
        public const Int32 RtprZorgid = RtprIdent + 12;
        public const Int32 RtprWkz    = RtprIdent + 13;
        public const Int32 RtprBetrag = RtprIdent + 14;
        public const Int32 RtprE2eRef = RtprIdent + 15;
        public const Int32 RtprZweck1 = RtprIdent + 16;
        public const Int32 RtprZweck2 = RtprIdent + 17;
        public const Int32 RtprZweck3 = RtprIdent + 18;
        public const Int32 RtprZweck4 = RtprIdent + 19;
        public const Int32 RtprAbldat = RtprIdent + 20;
        public const Int32 RtprZahldat= RtprIdent + 21;
        public const Int32 RtprBelegname = RtprIdent + 22;
        public const Int32 RtprBelegpath = RtprIdent + 23;
        public const Int32 RtprAnfbeleg  = RtprIdent + 24;
        public const Int32 RtprAendbetr  = RtprIdent + 25;
        public const Int32 RtprAenddatum = RtprIdent + 26;
        public const Int32 RtprZahlart    = RtprIdent + 27;
        public const Int32 RtprStatus   = RtprIdent + 28;
        public const Int32 RtprJobnr    = RtprIdent + 29;
        /// <summary>
        /// From offset 30 on, the Rtpr members (RtprOrdernr at 37030 to RtprRspzahldat at 37037)
        /// have no Rtp namesake at a fixed distance, and RtprX = 37038 closes the group.
        /// </summary>
        public const Int32 RtprOrdernr  = RtprIdent + 30;
        public const Int32 RtprOrimsgid = RtprIdent + 31;
        public const Int32 RtprOripmtinf = RtprIdent + 32;
        public const Int32 RtprCrtdttm  = RtprIdent + 33;
        public const Int32 RtprRcvdttm  = RtprIdent + 34;
        public const Int32 RtprRspstatus = RtprIdent + 35;
        public const Int32 RtprRspbetrag = RtprIdent + 36;
        public const Int32 RtprRspzahldat = RtprIdent + 37;
        public const Int32 RtprX      = RtprIdent + 38;
        public const Int32 RtprMax    = 38;

        /// <summary>
        /// ImxIdent = 38000 has no X member. Its last member, ImxKdUkateg, is ImxIdent + 85, and
        /// ImxMax is 85. Here base + Max names a real member, and the group spans 86 values, 38000
        /// through 38085. Stepping offsets 0 to ImxMax − 1, as fits groups with an X member, would
        /// end at 38084 and leave out ImxKdUkateg.
        /// </summary>
        public const Int32 ImxIdent = 38000;
        public const Int32 ImxSatznr         = ImxIdent + 0;
        public const Int32 ImxKdAlias        = ImxIdent + 1;
        public const Int32 ImxKdName         = ImxIdent + 2;
        public const Int32 ImxKdZusatz       = ImxIdent + 3;
        public const Int32 ImxKdAddr1        = ImxIdent + 4;
        public const Int32 ImxKdAddr2        = ImxIdent + 5;
        public const Int32 ImxKdNr           = ImxIdent + 6;
        public const Int32 ImxKdFibu         = ImxIdent + 7;
        public const Int32 ImxKdStamm        = ImxIdent + 8;
        public const Int32 ImxKdLastschr     = ImxIdent + 9;
        public const Int32 ImxKdSkonto       = ImxIdent + 10;
        public const Int32 ImxKdZweck        = ImxIdent + 11;
        public const Int32 ImxKdGrp          = ImxIdent + 12;
        public const Int32 ImxKtNr           = ImxIdent + 13;
        public const Int32 ImxBkBlz          = ImxIdent + 14;
        public const Int32 ImxBkName         = ImxIdent + 15;
        public const Int32 ImxBkOrt          = ImxIdent + 16;
        /// <summary>
        /// ImxAuLfd through ImxAuEktonr (38017–38023) follow IzvLfdnr through IzvEktonr
        /// (20000–20006) in order, 17 offsets higher. ImxAuBetrag through ImxAuEmpname2
        /// (38024–38050) then track IzvBetrag through IzvEmpname2 15 offsets higher. IzvZweck1 is
        /// offset 20 and ImxAuZweck1 is offset 35.
        /// </summary>
        public const Int32 ImxAuLfd          = ImxIdent + 17;
        public const Int32 ImxAuAalias       = ImxIdent + 18;
        public const Int32 ImxAuAblz         = ImxIdent + 19;
        public const Int32 ImxAuAktonr       = ImxIdent + 20;
        public const Int32 ImxAuEalias       = ImxIdent + 21;
        public const Int32 ImxAuEblz         = ImxIdent + 22;
        public const Int32 ImxAuEktonr       = ImxIdent + 23;
        public const Int32 ImxAuBetrag       = ImxIdent + 24;
        public const Int32 ImxAuFaellig      = ImxIdent + 25;
        public const Int32 ImxAuBeginn       = ImxIdent + 26;
        public const Int32 ImxAuEnde         = ImxIdent + 27;
        public const Int32 ImxAuTurnus       = ImxIdent + 28;
        public const Int32 ImxAuGruppe       = ImxIdent + 29;
        public const Int32 ImxAuTxtschl      = ImxIdent + 30;
        public const Int32 ImxAuJahr         = ImxIdent + 31;
        public const Int32 ImxAuBrutto       = ImxIdent + 32;
        public const Int32 ImxAuSkontopro    = ImxIdent + 33;
        public const Int32 ImxAuSkontoabs    = ImxIdent + 34;
        public const Int32 ImxAuZweck1       = ImxIdent + 35;
        public const Int32 ImxAuZweck2       = ImxIdent + 36;
        public const Int32 ImxAuZweck3       = ImxIdent + 37;
        public const Int32 ImxAuZweck4       = ImxIdent + 38;
        public const Int32 ImxAuZweck5       = ImxIdent + 39;
        public const Int32 ImxAuZweck6       = ImxIdent + 40;
        public const Int32 ImxAuZweck7       = ImxIdent + 41;
        public const Int32 ImxAuZweck8       = ImxIdent + 42;
        public const Int32 ImxAuZweck9       = ImxIdent + 43;
        public const Int32 ImxAuZweck10      = ImxIdent + 44;
        public const Int32 ImxAuZweck11      = ImxIdent + 45;
        public const Int32 ImxAuZweck12      = ImxIdent + 46;
        public const Int32 ImxAuZweck13      = ImxIdent + 47;
        public const Int32 ImxAuZweck14      = ImxIdent + 48;
        public const Int32 ImxAuAbsname2     = ImxIdent + 49;
        public const Int32 ImxAuEmpname2     = ImxIdent + 50;
        public const Int32 ImxAuBelegnr      = ImxIdent + 51;
        public const Int32 ImxAuKateg        = ImxIdent + 52;
        public const Int32 ImxAuUkateg       = ImxIdent + 53;
        public const Int32 ImxAuFibu         = ImxIdent + 54;
        public const Int32 ImxAuMwstpro      = ImxIdent + 55;
        public const Int32 ImxAuMwstabs      = ImxIdent + 56;
        public const Int32 ImxAuNetto        = ImxIdent + 57;
        public const Int32 ImxKtBez          = ImxIdent + 58;
        public const Int32 ImxAuWkz          = ImxIdent + 59;
        /// <summary>
        /// The Kd Zweck members are scattered. ImxKdZweck is at 38011 and ImxKdZweck2 at 38060.
        /// ImxKdZweck3 and ImxKdZweck4 are at 38082 and 38083, so only the last two are one apart.
        /// </summary>
        public const Int32 ImxKdZweck2       = ImxIdent + 60;
        public const Int32 ImxAuBankVw       = ImxIdent + 61;
        public const Int32 ImxBnkPzv         = ImxIdent + 62;
        public const Int32 ImxAuIban         = ImxIdent + 63;
        public const Int32 ImxAuSwift        = ImxIdent + 64;
        public const Int32 ImxAuAiban        = ImxIdent + 65;
        public const Int32 ImxAuAswift       = ImxIdent + 66;
        public const Int32 ImxAuRefAuftr     = ImxIdent + 67;
        public const Int32 ImxAuRefMndat     = ImxIdent + 68;
        public const Int32 ImxAuDatMndat     = ImxIdent + 69;
        public const Int32 ImxAuLsArt        = ImxIdent + 70;
        public const Int32 ImxAuPurpcode     = ImxIdent + 71;
        /// <summary>
        /// ImxKdMndBez through ImxKdMndLstyp take 38072–38075 and ImxKdMndSchl, ImxKdMndNutz take
        /// 38080–38081. ImxKdZziel, ImxKdSepaLsId, ImxBkBic and ImxKdReferenz sit between the two
        /// runs at 38076–38079.
        /// </summary>
        public const Int32 ImxKdMndBez       = ImxIdent + 72;
        public const Int32 ImxKdMndRang      = ImxIdent + 73;
        public const Int32 ImxKdMndSeq       = ImxIdent + 74;
        public const Int32 ImxKdMndLstyp     = ImxIdent + 75;
        public const Int32 ImxKdZziel        = ImxIdent + 76;
        public const Int32 ImxKdSepaLsId     = ImxIdent + 77;
        public const Int32 ImxBkBic          = ImxIdent + 78;
        public const Int32 ImxKdReferenz     = ImxIdent + 79;
        public const Int32 ImxKdMndSchl      = ImxIdent + 80;
        public const Int32 ImxKdMndNutz      = ImxIdent + 81;
        public const Int32 ImxKdZweck3       = ImxIdent + 82;
        public const Int32 ImxKdZweck4       = ImxIdent + 83;
        public const Int32 ImxKdKateg        = ImxIdent + 84;
        public const Int32 ImxKdUkateg       = ImxIdent + 85;
        public const Int32 ImxMax            = 85;

        /// <summary>
        /// DesIdent = 39000 has the widest span, with members up to DesDbmitvorz at 39186 and DesX
        /// = 39187. That is still well below SslIdent (40000), and no group starts at 41000.
        /// </summary>
        public const Int32 DesIdent    = 39000;
        public const Int32 DesDbtyp =   DesIdent + 0; 
        public const Int32 DesDbtrfeld = DesIdent + 1; 
        public const Int32 DesDbtrsatz = DesIdent + 2; 
        public const Int32 DesDblenzeil = DesIdent + 3; 
        public const Int32 DesDbanzzeil = DesIdent + 4; 
        public const Int32 DesDblensatz = DesIdent + 5; 
        public const Int32 DesDbstartsa = DesIdent + 6; 
        public const Int32 DesDbmitcrlf = DesIdent + 7; 
        public const Int32 DesDbmithoch = DesIdent + 8; 
        public const Int32 DesDbart = DesIdent + 9; 
        public const Int32 DesDbzeisatz = DesIdent + 10; 
        public const Int32 DesDbfname = DesIdent + 11; 
        /// <summary>
        /// From here 86 Posfeld/Desfeld pairs alternate. DesPosfeld n = DesIdent + 2n + 10 and
        /// DesDesfeld n = DesIdent + 2n + 11, so DesPosfeld1 = 39012, DesPosfeld40 = 39090 and
        /// DesDesfeld86 = 39183. Each Desfeld is its Posfeld plus one.
        /// </summary>
        public const Int32 DesPosfeld1 = DesIdent + 12; 
        public const Int32 DesDesfeld1 = DesIdent + 13; 
        public const Int32 DesPosfeld2 = DesIdent + 14; 
        public const Int32 DesDesfeld2 = DesIdent + 15; 
        public const Int32 DesPosfeld3 = DesIdent + 16; 
        public const Int32 DesDesfeld3 = DesIdent + 17; 
        public const Int32 DesPosfeld4 = DesIdent + 18; 
        public const Int32 DesDesfeld4 = DesIdent + 19; 
        public const Int32 DesPosfeld5 = DesIdent + 20; 
        public const Int32 DesDesfeld5 = DesIdent + 21; 
        public const Int32 DesPosfeld6 = DesIdent + 22; 
        public const Int32 DesDesfeld6 = DesIdent + 23; 
        public const Int32 DesPosfeld7 = DesIdent + 24; 
        public const Int32 DesDesfeld7 = DesIdent + 25; 
        public const Int32 DesPosfeld8 = DesIdent + 26; 
        public const Int32 DesDesfeld8 = DesIdent + 27; 
        public const Int32 DesPosfeld9 = DesIdent + 28; 
        public const Int32 DesDesfeld9 = DesIdent + 29; 
        public const Int32 DesPosfeld10 =DesIdent + 30; 
        public const Int32 DesDesfeld10 =DesIdent + 31; 
        public const Int32 DesPosfeld11 =DesIdent + 32; 
        public const Int32 DesDesfeld11 =DesIdent + 33; 
        public const Int32 DesPosfeld12 =DesIdent + 34; 
        public const Int32 DesDesfeld12 =DesIdent + 35; 
        public const Int32 DesPosfeld13 =DesIdent + 36; 
        public const Int32 DesDesfeld13 =DesIdent + 37; 
        public const Int32 DesPosfeld14 =DesIdent + 38; 
        public const Int32 DesDesfeld14 =DesIdent + 39; 
        public const Int32 DesPosfeld15 =DesIdent + 40; 
        public const Int32 DesDesfeld15 =DesIdent + 41; 
        public const Int32 DesPosfeld16 =DesIdent + 42; 
        public const Int32 DesDesfeld16 =DesIdent + 43; 
        public const Int32 DesPosfeld17 =DesIdent + 44; 
        public const Int32 DesDesfeld17 =DesIdent + 45; 
        public const Int32 DesPosfeld18 =DesIdent + 46; 
        public const Int32 DesDesfeld18 =DesIdent + 47; 
        public const Int32 DesPosfeld19 =DesIdent + 48; 
        public const Int32 DesDesfeld19 =DesIdent + 49; 
        public const Int32 DesPosfeld20 =DesIdent + 50; 
        public const Int32 DesDesfeld20 =DesIdent + 51; 
        public const Int32 DesPosfeld21 =DesIdent + 52; 
        public const Int32 DesDesfeld21 =DesIdent + 53; 
        public const Int32 DesPosfeld22 =DesIdent + 54; 
        public const Int32 DesDesfeld22 =DesIdent + 55; 
        public const Int32 DesPosfeld23 =DesIdent + 56; 
        public const Int32 DesDesfeld23 =DesIdent + 57; 
        public const Int32 DesPosfeld24 =DesIdent + 58; 
        public const Int32 DesDesfeld24 =DesIdent + 59; 
        public const Int32 DesPosfeld25 =DesIdent + 60; 
        public const Int32 DesDesfeld25 =DesIdent + 61; 
        public const Int32 DesPosfeld26 =DesIdent + 62; 
        public const Int32 DesDesfeld26 =DesIdent + 63; 
        public const Int32 DesPosfeld27 =DesIdent + 64; 
        public const Int32 DesDesfeld27 =DesIdent + 65; 
        public const Int32 DesPosfeld28 =DesIdent + 66; 
        public const Int32 DesDesfeld28 =DesIdent + 67; 
        public const Int32 DesPosfeld29 =DesIdent + 68; 
        public const Int32 DesDesfeld29 =DesIdent + 69; 
        public const Int32 DesPosfeld30 =DesIdent + 70; 
        public const Int32 DesDesfeld30 =DesIdent + 71; 
        public const Int32 DesPosfeld31 =DesIdent + 72; 
        public const Int32 DesDesfeld31 =DesIdent + 73; 
        public const Int32 DesPosfeld32 =DesIdent + 74; 
        public const Int32 DesDesfeld32 =DesIdent + 75; 
        public const Int32 DesPosfeld33 =DesIdent + 76; 
        public const Int32 DesDesfeld33 =DesIdent + 77; 
        public const Int32 DesPosfeld34 =DesIdent + 78; 
        public const Int32 DesDesfeld34 =DesIdent + 79; 
        public const Int32 DesPosfeld35 =DesIdent + 80; 
        public const Int32 DesDesfeld35 =DesIdent + 81; 
        public const Int32 DesPosfeld36 =DesIdent + 82; 
        public const Int32 DesDesfeld36 =DesIdent + 83; 
        public const Int32 DesPosfeld37 =DesIdent + 84; 
        public const Int32 DesDesfeld37 =DesIdent + 85; 
        public const Int32 DesPosfeld38 =DesIdent + 86; 
        public const Int32 DesDesfeld38 =DesIdent + 87; 
        public const Int32 DesPosfeld39 =DesIdent + 88; 
        public const Int32 DesDesfeld39 =DesIdent + 89; 
        public const Int32 DesPosfeld40 =DesIdent + 90; 
        public const Int32 DesDesfeld40 =DesIdent + 91; 
        public const Int32 DesPosfeld41 =DesIdent + 92; 
        public const Int32 DesDesfeld41=DesIdent + 93;  
        public const Int32 DesPosfeld42=DesIdent + 94; 
        public const Int32 DesDesfeld42=DesIdent + 95;  
        public const Int32 DesPosfeld43=DesIdent + 96; 
        public const Int32 DesDesfeld43=DesIdent + 97;  
        public const Int32 DesPosfeld44=DesIdent + 98; 
        public const Int32 DesDesfeld44=DesIdent + 99;  
        public const Int32 DesPosfeld45=DesIdent + 100; 
        public const Int32 DesDesfeld45=DesIdent + 101; 
        public const Int32 DesPosfeld46=DesIdent + 102; 
        public const Int32 DesDesfeld46=DesIdent + 103; 
        public const Int32 DesPosfeld47=DesIdent + 104; 
        public const Int32 DesDesfeld47=DesIdent + 105; 
        public const Int32 DesPosfeld48=DesIdent + 106; 
        public const Int32 DesDesfeld48=DesIdent + 107; 
        public const Int32 DesPosfeld49=DesIdent + 108; 
        public const Int32 DesDesfeld49=DesIdent + 109; 
        public const Int32 DesPosfeld50=DesIdent + 110; 
        public const Int32 DesDesfeld50=DesIdent + 111; 
        public const Int32 DesPosfeld51=DesIdent + 112; 
        public const Int32 DesDesfeld51=DesIdent + 113; 
        public const Int32 DesPosfeld52=DesIdent + 114; 
        public const Int32 DesDesfeld52=DesIdent + 115; 
        public const Int32 DesPosfeld53=DesIdent + 116; 
        public const Int32 DesDesfeld53=DesIdent + 117; 
        public const Int32 DesPosfeld54=DesIdent + 118; 
        public const Int32 DesDesfeld54=DesIdent + 119; 
        public const Int32 DesPosfeld55=DesIdent + 120; 
        public const Int32 DesDesfeld55=DesIdent + 121; 
        public const Int32 DesPosfeld56=DesIdent + 122; 
        public const Int32 DesDesfeld56=DesIdent + 123; 
        public const Int32 DesPosfeld57=DesIdent + 124; 
        public const Int32 DesDesfeld57=DesIdent + 125; 
        public const Int32 DesPosfeld58=DesIdent + 126; 
        public const Int32 DesDesfeld58=DesIdent + 127; 
        public const Int32 DesPosfeld59=DesIdent + 128; 
        public const Int32 DesDesfeld59=DesIdent + 129; 
        public const Int32 DesPosfeld60=DesIdent + 130; 
        public const Int32 DesDesfeld60=DesIdent + 131; 
        public const Int32 DesPosfeld61=DesIdent + 132; 
        public const Int32 DesDesfeld61=DesIdent + 133; 
        public const Int32 DesPosfeld62=DesIdent + 134; 
        public const Int32 DesDesfeld62=DesIdent + 135; 
        public const Int32 DesPosfeld63=DesIdent + 136; 
        public const Int32 DesDesfeld63=DesIdent + 137; 
        public const Int32 DesPosfeld64=DesIdent + 138; 
        public const Int32 DesDesfeld64=DesIdent + 139; 
        public const Int32 DesPosfeld65=DesIdent + 140; 
        public const Int32 DesDesfeld65=DesIdent + 141; 
        public const Int32 DesPosfeld66=DesIdent + 142; 
        public const Int32 DesDesfeld66=DesIdent + 143; 
        public const Int32 DesPosfeld67=DesIdent + 144; 
        public const Int32 DesDesfeld67=DesIdent + 145; 
        public const Int32 DesPosfeld68=DesIdent + 146; 
        public const Int32 DesDesfeld68=DesIdent + 147; 
        public const Int32 DesPosfeld69=DesIdent + 148; 
        public const Int32 DesDesfeld69=DesIdent + 149; 
        public const Int32 DesPosfeld70=DesIdent + 150; 
        public const Int32 DesDesfeld70=DesIdent + 151; 
        public const Int32 DesPosfeld71=DesIdent + 152; 
        public const Int32 DesDesfeld71=DesIdent + 153; 
        public const Int32 DesPosfeld72=DesIdent + 154; 
        public const Int32 DesDesfeld72=DesIdent + 155; 
        public const Int32 DesPosfeld73=DesIdent + 156; 
        public const Int32 DesDesfeld73=DesIdent + 157; 
        public const Int32 DesPosfeld74=DesIdent + 158; 
        public const Int32 DesDesfeld74=DesIdent + 159; 
        public const Int32 DesPosfeld75=DesIdent + 160; 
        public const Int32 DesDesfeld75=DesIdent + 161; 
        public const Int32 DesPosfeld76=DesIdent + 162; 
        public const Int32 DesDesfeld76=DesIdent + 163; 
        public const Int32 DesPosfeld77=DesIdent + 164; 
        public const Int32 DesDesfeld77=DesIdent + 165; 
        public const Int32 DesPosfeld78=DesIdent + 166; 
        public const Int32 DesDesfeld78=DesIdent + 167; 
        public const Int32 DesPosfeld79=DesIdent + 168; 
        public const Int32 DesDesfeld79=DesIdent + 169; 
        public const Int32 DesPosfeld80=DesIdent + 170; 
        public const Int32 DesDesfeld80=DesIdent + 171; 
        public const Int32 DesPosfeld81=DesIdent + 172; 
        public const Int32 DesDesfeld81=DesIdent + 173; 
        public const Int32 DesPosfeld82=DesIdent + 174; 
        public const Int32 DesDesfeld82=DesIdent + 175; 
        public const Int32 DesPosfeld83=DesIdent + 176; 
        public const Int32 DesDesfeld83=DesIdent + 177; 
        public const Int32 DesPosfeld84=DesIdent + 178; 
        public const Int32 DesDesfeld84=DesIdent + 179; 
        public const Int32 DesPosfeld85=DesIdent + 180; 
        public const Int32 DesDesfeld85=DesIdent + 181; 
        public const Int32 DesPosfeld86=DesIdent + 182; 
        public const Int32 DesDesfeld86=DesIdent + 183; 
        /// <summary>
        /// DesDbmitname (39184) continues right after DesDesfeld86 (39183). With DesAlias at 39185
        /// and DesDbmitvorz at 39186, these three and the Db members at offsets 0–11 enclose the
        /// pair block.
        /// </summary>
        public const Int32 DesDbmitname = DesIdent + 184; 
        public const Int32 DesAlias    = DesIdent + 185; 
        public const Int32 DesDbmitvorz = DesIdent + 186; 
        public const Int32 DesX        = DesIdent + 187; 
        /// <summary>
        /// DesMax = 187 is the largest offset in the class. Even this group stays inside its own
        /// thousand, and every other group's offsets are smaller, which keeps all ranges apart.
        /// </summary>
        public const Int32 DesMax      = 187;

        /// <summary>
        /// UmsIdent = 42000 holds 64 members up to UmsCrdeswap at 42063, with UmsX = 42064.
        /// UmsZweck1 and UmsZweck2 (42022, 42023) are followed by UmsInfo at 42024. So UmsZweck n =
        /// UmsIdent + 22 + n holds only for n from 3 to 14, e.g. UmsZweck3 = 42025.
        /// </summary>
        public const Int32 UmsIdent    = 42000;
        public const Int32 UmsAlias    = UmsIdent + 0; 
        public const Int32 UmsBudat    = UmsIdent + 1; 
        public const Int32 UmsValdat   = UmsIdent + 2; 
        public const Int32 UmsZeit     = UmsIdent + 3; 
        public const Int32 UmsLfdnr    = UmsIdent + 4; 
        public const Int32 UmsBetrag   = UmsIdent + 5; 
        public const Int32 UmsSh       = UmsIdent + 6; 
        public const Int32 UmsWkz      = UmsIdent + 7; 
        public const Int32 UmsBuschl   = UmsIdent + 8; 
        public const Int32 UmsRef      = UmsIdent + 9; 
        public const Int32 UmsButext   = UmsIdent + 10; 
        public const Int32 UmsPrinota  = UmsIdent + 11; 
        public const Int32 UmsGvcode   = UmsIdent + 12; 
        public const Int32 UmsAblz     = UmsIdent + 13; 
        public const Int32 UmsAktoIban = UmsIdent + 14; 
        public const Int32 UmsTschlerg = UmsIdent + 15; 
        public const Int32 UmsGrbunr   = UmsIdent + 16; 
        public const Int32 UmsAnzpos   = UmsIdent + 17; 
        public const Int32 UmsBtxtan   = UmsIdent + 18; 
        public const Int32 UmsBnkref   = UmsIdent + 19; 
        public const Int32 UmsName     = UmsIdent + 20; 
        public const Int32 UmsZusatz   = UmsIdent + 21; 
        public const Int32 UmsZweck1   = UmsIdent + 22; 
        public const Int32 UmsZweck2   = UmsIdent + 23; 
        /// <summary>
        /// UmsZweck2 + 1 = 42024 lands on UmsInfo, not UmsZweck3 (42025). The D142 group repeats
        /// the same split at offsets 23 to 25.
        /// </summary>
        public const Int32 UmsInfo     = UmsIdent + 24; 
        public const Int32 UmsZweck3   = UmsIdent + 25; 
        public const Int32 UmsZweck4   = UmsIdent + 26; 
        public const Int32 UmsZweck5   = UmsIdent + 27; 
        public const Int32 UmsZweck6   = UmsIdent + 28; 
        public const Int32 UmsZweck7   = UmsIdent + 29; 
        public const Int32 UmsZweck8   = UmsIdent + 30; 
        public const Int32 UmsZweck9   = UmsIdent + 31; 
        public const Int32 UmsZweck10  = UmsIdent + 32; 
        public const Int32 UmsZweck11  = UmsIdent + 33; 
        public const Int32 UmsZweck12  = UmsIdent + 34; 
        public const Int32 UmsZweck13  = UmsIdent + 35; 
        public const Int32 UmsZweck14  = UmsIdent + 36; 
        /// <summary>
        /// UmsKategorie and UmsUkategorie (42037, 42038) follow UmsZweck14 (42036) directly.
        /// UmsFeld28 at 42039 is the last offset where the Ums and D142 groups agree name for name.
        /// </summary>
        public const Int32 UmsKategorie = UmsIdent + 37;
        public const Int32 UmsUkategorie = UmsIdent + 38;
        public const Int32 UmsFeld28   = UmsIdent + 39; 
        public const Int32 UmsWeitereRef = UmsIdent + 40; 
        public const Int32 UmsArt      = UmsIdent + 41; 
        /// <summary>
        /// UmsBetragVz, UmsHs, UmsBetragDesc and UmsBetragAsc take 42042–42045, while UmsSh sits
        /// apart at 42006. The Spl group instead places Sh, Hs, BetragDesc and BetragAsc as one run
        /// (43007–43010).
        /// </summary>
        public const Int32 UmsBetragVz = UmsIdent + 42; 
        public const Int32 UmsHs       = UmsIdent + 43; 
        public const Int32 UmsBetragDesc = UmsIdent + 44; 
        public const Int32 UmsBetragAsc = UmsIdent + 45; 
        public const Int32 UmsCamt     = UmsIdent + 46; 
        public const Int32 UmsUName    = UmsIdent + 47;
        public const Int32 UmsName2    = UmsIdent + 48;
        public const Int32 UmsUName2   = UmsIdent + 49;
        public const Int32 UmsIban2    = UmsIdent + 50;
        public const Int32 UmsGidCred  = UmsIdent + 51;
        public const Int32 UmsRefE2e   = UmsIdent + 52;
        public const Int32 UmsRefMandat  = UmsIdent + 53;
        public const Int32 UmsPurpcode = UmsIdent + 54;
        public const Int32 UmsCheqnr   = UmsIdent + 55; 
        public const Int32 UmsRetCode  = UmsIdent + 56; 
        public const Int32 UmsRetInf   = UmsIdent + 57; 
        public const Int32 UmsRefC54   = UmsIdent + 58; 
        public const Int32 UmsPayinfId = UmsIdent + 59; 
        /// <summary>
        /// UmsBicCred, UmsBicDebt, UmsBanktxcode and UmsCrdeswap (42060–42063) are the last members
        /// before UmsX. D142 has no member under any of these names.
        /// </summary>
        public const Int32 UmsBicCred  = UmsIdent + 60; 
        public const Int32 UmsBicDebt  = UmsIdent + 61; 
        public const Int32 UmsBanktxcode = UmsIdent + 62; 
        public const Int32 UmsCrdeswap = UmsIdent + 63; 
        public const Int32 UmsX        = UmsIdent + 64; 
        public const Int32 UmsMax      = 64;

        /// <summary>
        /// The Len constants are bare numbers between 7 and 125, with no base added, so they never
        /// fall in any group's range. Their names repeat Ums member names, followed by Mt940, Camt
        /// or D142 in all but LenUmsRetInf. In each Mt940/Camt pair the Camt value is at least as
        /// large, e.g. 27 and 125 for Butext.
        /// </summary>
        public const Int32 LenUmsButextMt940 = 27;
        public const Int32 LenUmsButextCamt = 125;
        public const Int32 LenUmsButextD142  = 35;
        public const Int32 LenUmsNameMt940 = 27;
        public const Int32 LenUmsNameCamt = 35;
        public const Int32 LenUmsRefMt940 = 16;
        public const Int32 LenUmsWrefCamt = 35;  
        public const Int32 LenUmsWrefMt940 = 34;
        public const Int32 LenUmsRefCamt = 35;  
        /// <summary>
        /// The Bnkref pair (16 and 35) matches the Ref pair's values. The Prinota pair (7 and 10)
        /// is the smallest of the Len numbers.
        /// </summary>
        public const Int32 LenUmsBnkrefMt940 = 16;
        public const Int32 LenUmsBnkrefCamt = 35;
        public const Int32 LenUmsPrinotaMt940 = 7;
        public const Int32 LenUmsPrinotaCamt = 10;
        /// <summary>
        /// LenUmsRetInf = 105 is three times LenUmsRetInfD142 = 35, and 35 also equals
        /// LenUmsButextD142.
        /// </summary>
        public const Int32 LenUmsRetInf = 105;
        public const Int32 LenUmsRetInfD142 = 35; 



        /// <summary>
        /// SplIdent = 43000 holds 15 members to SplHislfdnr (43014), with SplX = 43015. The first
        /// members mirror Ums ones at shifted offsets. SplAlias and SplBudat share offsets 0 and 1
        /// with Ums, but SplZeit is 2 where UmsZeit is 3, and SplLfdnr is 3 where UmsLfdnr is 4.
        /// </summary>
        public const Int32 SplIdent    = 43000;
        public const Int32 SplAlias    = SplIdent + 0; 
        public const Int32 SplBudat    = SplIdent + 1; 
        public const Int32 SplZeit     = SplIdent + 2; 
        public const Int32 SplLfdnr    = SplIdent + 3; 
        public const Int32 SplSpllfdnr = SplIdent + 4; 
        public const Int32 SplWkz      = SplIdent + 5; 
        public const Int32 SplBetrag   = SplIdent + 6; 
        public const Int32 SplSh       = SplIdent + 7; 
        public const Int32 SplHs       = SplIdent + 8; 
        public const Int32 SplBetragDesc = SplIdent + 9; 
        public const Int32 SplBetragAsc = SplIdent + 10; 
        public const Int32 SplInfo     = SplIdent + 11; 
        public const Int32 SplKategorie = SplIdent + 12;
        public const Int32 SplUkategorie = SplIdent + 13;
        public const Int32 SplHislfdnr = SplIdent + 14; 
        public const Int32 SplX        = SplIdent + 15; 
        public const Int32 SplMax      = 15;

        /// <summary>
        /// VhuIdent = 44000 holds 15 members to VhuAufId (44014), with VhuX = 44015. VhuUAlias,
        /// VhuUBudat, VhuUZeit and VhuULfdnr (44005–44008) keep the relative order of UmsAlias,
        /// UmsBudat, UmsZeit and UmsLfdnr. VhuHVon and VhuHBis are adjacent (44009, 44010).
        /// </summary>
        public const Int32 VhuIdent    = 44000;
        public const Int32 VhuDatum    = VhuIdent + 0; 
        public const Int32 VhuLfdnr    = VhuIdent + 1; 
        public const Int32 VhuSaldo    = VhuIdent + 2; 
        public const Int32 VhuSaldoEur = VhuIdent + 3; 
        public const Int32 VhuSh       = VhuIdent + 4; 
        public const Int32 VhuUAlias   = VhuIdent + 5; 
        public const Int32 VhuUBudat   = VhuIdent + 6; 
        public const Int32 VhuUZeit    = VhuIdent + 7; 
        public const Int32 VhuULfdnr   = VhuIdent + 8; 
        public const Int32 VhuHVon     = VhuIdent + 9; 
        public const Int32 VhuHBis     = VhuIdent + 10; 
        public const Int32 VhuUEblz    = VhuIdent + 11; 
        public const Int32 VhuUEkto    = VhuIdent + 12; 
        public const Int32 VhuUEiban   = VhuIdent + 13; 
        public const Int32 VhuAufId    = VhuIdent + 14; 
        public const Int32 VhuX        = VhuIdent + 15; 
        public const Int32 VhuMax      = 15;

        /// <summary>
        /// ShkIdent = 48000; no group starts at 45000, 46000 or 47000. Sixteen members run to
        /// ShkUkategorie (48015), and ShkX = 48016.
        /// </summary>
        public const Int32 ShkIdent    = 48000;
        public const Int32 ShkJobnr    = ShkIdent + 0; 
        public const Int32 ShkLfdnr    = ShkIdent + 1; 
        public const Int32 ShkFkoalias = ShkIdent + 2; 
        public const Int32 ShkDatum    = ShkIdent + 3; 
        public const Int32 ShkSplDatum = ShkIdent + 4; 
        public const Int32 ShkWkz      = ShkIdent + 5; 
        public const Int32 ShkBetrag   = ShkIdent + 6; 
        public const Int32 ShkSumdm    = ShkIdent + 7; 
        public const Int32 ShkSumeuro  = ShkIdent + 8; 
        public const Int32 ShkSchecknr = ShkIdent + 9; 
        public const Int32 ShkKtonr    = ShkIdent + 10; 
        public const Int32 ShkBlz      = ShkIdent + 11; 
        public const Int32 ShkIban     = ShkIdent + 12; 
        public const Int32 ShkInfo     = ShkIdent + 13; 
        public const Int32 ShkKategorie = ShkIdent + 14;
        public const Int32 ShkUkategorie = ShkIdent + 15;
        public const Int32 ShkX        = ShkIdent + 16; 
        public const Int32 ShkMax      = 16;

        /// <summary>
        /// HbciIdent = 60000 leaves 49000 through 59000 unused in this class. 43 members reach
        /// HbciAzs1 at 60042, with HbciX = 60043.
        /// </summary>
        public const Int32 HbciIdent   = 60000;
        public const Int32 HbciUser    = HbciIdent + 0; 
        public const Int32 HbciId      = HbciIdent + 1; 
        public const Int32 HbciBlz     = HbciIdent + 2; 
        public const Int32 HbciBenutzer = HbciIdent + 3; 
        public const Int32 HbciKunde   = HbciIdent + 4; 
        public const Int32 HbciPin     = HbciIdent + 5; 
        public const Int32 HbciKommunikation = HbciIdent + 6; 
        public const Int32 HbciMedium  = HbciIdent + 7; 
        public const Int32 HbciVerfahren = HbciIdent + 8; 
        public const Int32 HbciAdresse1 = HbciIdent + 9; 
        public const Int32 HbciAdresse2 = HbciIdent + 10; 
        public const Int32 HbciZusatz2 = HbciIdent + 11; 
        public const Int32 HbciSichdat = HbciIdent + 12; 
        public const Int32 HbciIdSichdat = HbciIdent + 13; 
        public const Int32 HbciNameSichdat = HbciIdent + 14; 
        public const Int32 HbciFlag    = HbciIdent + 15; 
        public const Int32 HbciOkommunikation = HbciIdent + 16; 
        public const Int32 HbciOadresse = HbciIdent + 17; 
        public const Int32 HbciOzusatz = HbciIdent + 18; 
        public const Int32 HbciMttDatum = HbciIdent + 19; 
        public const Int32 HbciMttNr   = HbciIdent + 20; 
        public const Int32 HbciMttStatus = HbciIdent + 21; 
        public const Int32 HbciOhneUpd = HbciIdent + 22; 
        public const Int32 HbciKeynr   = HbciIdent + 23; 
        public const Int32 HbciModlen  = HbciIdent + 24; 
        public const Int32 HbciZsvTln  = HbciIdent + 25; 
        public const Int32 HbciZsvSmsalias = HbciIdent + 26; 
        public const Int32 HbciZsvTanmedium = HbciIdent + 27; 
        /// <summary>
        /// HbciZsv (60028) is followed directly by HbciZsv1 to HbciZsv10 (60029–60038), so HbciZsv
        /// + n = HbciZsv n for n from 1 to 10; e.g. HbciZsv + 7 = 60035 = HbciZsv7.
        /// </summary>
        public const Int32 HbciZsv     = HbciIdent + 28; 
        public const Int32 HbciZsv1    = HbciIdent + 29; 
        public const Int32 HbciZsv2    = HbciIdent + 30; 
        public const Int32 HbciZsv3    = HbciIdent + 31; 
        public const Int32 HbciZsv4    = HbciIdent + 32; 
        public const Int32 HbciZsv5    = HbciIdent + 33; 
        public const Int32 HbciZsv6    = HbciIdent + 34; 
        public const Int32 HbciZsv7    = HbciIdent + 35; 
        public const Int32 HbciZsv8    = HbciIdent + 36; 
        public const Int32 HbciZsv9   = HbciIdent + 37; 
        public const Int32 HbciZsv10   = HbciIdent + 38; 
        public const Int32 HbciCid     = HbciIdent + 39; 
        public const Int32 HbciAutoQtg = HbciIdent + 40; 
        public const Int32 HbciAzsRadio = HbciIdent + 41; 
        public const Int32 HbciAzs1    = HbciIdent + 42; 
        public const Int32 HbciX       = HbciIdent + 43; 
        public const Int32 HbciMax     = 43;

        /// <summary>
        /// VkhIdent = 61000 has three members, VkhFkoalias (61000), VkhUser (61001) and VkhHbciid
        /// (61002), closed by VkhX = 61003.
        /// </summary>
        public const Int32 VkhIdent    = 61000;
        public const Int32 VkhFkoalias = VkhIdent + 0; 
        public const Int32 VkhUser     = VkhIdent + 1; 
        public const Int32 VkhHbciid   = VkhIdent + 2; 
        public const Int32 VkhX        = VkhIdent + 3; 
        public const Int32 VkhMax      = 3;

        /// <summary>
        /// WpdIdent = 62000 holds 48 members to WpdStatus (62047), with WpdX = 62048.
        /// </summary>
        public const Int32 WpdIdent    = 62000;
        public const Int32 WpdAlias    = WpdIdent + 0; 
        public const Int32 WpdLfdnr    = WpdIdent + 1; 
        public const Int32 WpdGesamtwert = WpdIdent + 2; 
        public const Int32 WpdGesamtwkz = WpdIdent + 3; 
        public const Int32 WpdStichtag = WpdIdent + 4; 
        public const Int32 WpdWpname   = WpdIdent + 5; 
        public const Int32 WpdWprefcode = WpdIdent + 6; 
        public const Int32 WpdWprefart = WpdIdent + 7; 
        public const Int32 WpdWpanzahl = WpdIdent + 8; 
        public const Int32 WpdWpkurs   = WpdIdent + 9; 
        public const Int32 WpdKurswkz  = WpdIdent + 10; 
        public const Int32 WpdKursdatum = WpdIdent + 11; 
        /// <summary>
        /// The N and P triples line up three apart. WpdStckzinsN, WpdZinstageN and WpdZinswkzN are
        /// 62012–62014, and the P versions are 62015–62017, so each P member is its N member plus
        /// 3.
        /// </summary>
        public const Int32 WpdStckzinsN = WpdIdent + 12; 
        public const Int32 WpdZinstageN = WpdIdent + 13; 
        public const Int32 WpdZinswkzN = WpdIdent + 14; 
        public const Int32 WpdStckzinsP = WpdIdent + 15; 
        public const Int32 WpdZinstageP = WpdIdent + 16; 
        public const Int32 WpdZinswkzP = WpdIdent + 17; 
        public const Int32 WpdDevkurs  = WpdIdent + 18; 
        public const Int32 WpdWpwert   = WpdIdent + 19; 
        public const Int32 WpdWertwkz  = WpdIdent + 20; 
        public const Int32 WpdCodewort = WpdIdent + 21; 
        public const Int32 WpdDepotwkz = WpdIdent + 22; 
        public const Int32 WpdWpart    = WpdIdent + 23; 
        public const Int32 WpdAbrechart = WpdIdent + 24; 
        public const Int32 WpdLagerland = WpdIdent + 25; 
        public const Int32 WpdVerwahrart = WpdIdent + 26; 
        public const Int32 WpdBranche  = WpdIdent + 27; 
        public const Int32 WpdEmitland = WpdIdent + 28; 
        public const Int32 WpdEmitkey  = WpdIdent + 29; 
        public const Int32 WpdSperre   = WpdIdent + 30; 
        public const Int32 WpdSperrtext = WpdIdent + 31; 
        public const Int32 WpdFaellig  = WpdIdent + 32; 
        public const Int32 WpdSymbol   = WpdIdent + 33; 
        public const Int32 WpdSchluessel = WpdIdent + 34; 
        public const Int32 WpdVerfall  = WpdIdent + 35; 
        public const Int32 WpdBasispreis = WpdIdent + 36; 
        public const Int32 WpdBasiswkz = WpdIdent + 37; 
        public const Int32 WpdBuchversion = WpdIdent + 38; 
        public const Int32 WpdUnit     = WpdIdent + 39; 
        public const Int32 WpdUnderlying = WpdIdent + 40; 
        public const Int32 WpdMitKaufkurs = WpdIdent + 41; 
        public const Int32 WpdKaufsumme = WpdIdent + 42; 
        public const Int32 WpdKaufdatum = WpdIdent + 43; 
        public const Int32 WpdKat      = WpdIdent + 44; 
        public const Int32 WpdUkat     = WpdIdent + 45; 
        public const Int32 WpdInfo     = WpdIdent + 46; 
        public const Int32 WpdStatus   = WpdIdent + 47; 
        public const Int32 WpdX        = WpdIdent + 48; 
        public const Int32 WpdMax      = 48;

        /// <summary>
        /// Each D group's base is the number in its name times 1000: D101Ident = 101000, and
        /// likewise 103000, 139000, 142000, 144000, 149000, 168000 and 214000 below. D101 has six
        /// members (101000–101005), closed by D101X = 101006.
        /// </summary>
        public const Int32 D101Ident   = 101000;
        public const Int32 D101FrmNr   = D101Ident + 0; 
        public const Int32 D101FrmName = D101Ident + 1; 
        public const Int32 D101User    = D101Ident + 2; 
        public const Int32 D101Pass    = D101Ident + 3; 
        public const Int32 D101PassNeu = D101Ident + 4; 
        public const Int32 D101PassWied = D101Ident + 5; 
        public const Int32 D101X       = D101Ident + 6; 
        public const Int32 D101Max     = 6;

        /// <summary>
        /// D103Ident = 103000 holds 58 members, with D103X = 103058. D103Zweck1 (103022) through
        /// D103BankVw (103046) match IzvZweck1 through IzvBankVw in order, two offsets higher. Four
        /// members, D103Eblz to D103Ebic, intervene, so D103RefAuftr (offset 51) through
        /// D103UltimateKnd (57) sit six above their Izv namesakes (45–51).
        /// </summary>
        public const Int32 D103Ident   = 103000;
        public const Int32 D103Lfdnr   = D103Ident + 0; 
        public const Int32 D103Aalias  = D103Ident + 1; 
        public const Int32 D103Aname   = D103Ident + 2; 
        public const Int32 D103Ablz    = D103Ident + 3; 
        public const Int32 D103Aktonr  = D103Ident + 4; 
        public const Int32 D103Abnkname = D103Ident + 5; 
        public const Int32 D103Ealias  = D103Ident + 6;
        public const Int32 D103Ename   = D103Ident + 7;
        public const Int32 D103Ekonto  = D103Ident + 8;
        public const Int32 D103Ebnkname = D103Ident + 9; 
        public const Int32 D103Gruppe  = D103Ident + 10; 
        public const Int32 D103Txtschl = D103Ident + 11; 
        public const Int32 D103Jahr    = D103Ident + 12; 
        public const Int32 D103Beginn  = D103Ident + 13; 
        public const Int32 D103Ende    = D103Ident + 14; 
        public const Int32 D103Turnus  = D103Ident + 15; 
        public const Int32 D103Faellig = D103Ident + 16; 
        public const Int32 D103Wkz     = D103Ident + 17;
        public const Int32 D103Betrag  = D103Ident + 18;
        public const Int32 D103Brutto  = D103Ident + 19; 
        public const Int32 D103Skontopro = D103Ident + 20; 
        public const Int32 D103Skontoabs = D103Ident + 21; 
        public const Int32 D103Zweck1  = D103Ident + 22; 
        public const Int32 D103Zweck2  = D103Ident + 23; 
        public const Int32 D103Zweck3  = D103Ident + 24; 
        public const Int32 D103Zweck4  = D103Ident + 25; 
        public const Int32 D103Zweck5  = D103Ident + 26; 
        public const Int32 D103Zweck6  = D103Ident + 27; 
        public const Int32 D103Zweck7  = D103Ident + 28; 
        public const Int32 D103Zweck8  = D103Ident + 29; 
        public const Int32 D103Zweck9  = D103Ident + 30; 
        public const Int32 D103Zweck10 = D103Ident + 31; 
        public const Int32 D103Zweck11 = D103Ident + 32; 
        public const Int32 D103Zweck12 = D103Ident + 33; 
        public const Int32 D103Zweck13 = D103Ident + 34; 
        public const Int32 D103Zweck14 = D103Ident + 35; 
        public const Int32 D103Absname2 = D103Ident + 36; 
        public const Int32 D103Empname2 = D103Ident + 37; 
        public const Int32 D103Absname1 = D103Ident + 38; 
        public const Int32 D103Empname1 = D103Ident + 39; 
        public const Int32 D103Belegnr = D103Ident + 40; 
        public const Int32 D103Kat     = D103Ident + 41; 
        public const Int32 D103Ukat    = D103Ident + 42; 
        public const Int32 D103Fibu    = D103Ident + 43; 
        public const Int32 D103Mwstpro = D103Ident + 44; 
        public const Int32 D103Mwstabs = D103Ident + 45; 
        public const Int32 D103BankVw  = D103Ident + 46; 
        public const Int32 D103Eblz    = D103Ident + 47; 
        public const Int32 D103Ekto    = D103Ident + 48; 
        public const Int32 D103Eiban   = D103Ident + 49; 
        public const Int32 D103Ebic    = D103Ident + 50; 
        public const Int32 D103RefAuftr = D103Ident + 51; 
        public const Int32 D103RefMandat = D103Ident + 52; 
        public const Int32 D103DatMandat = D103Ident + 53; 
        public const Int32 D103LsArt   = D103Ident + 54; 
        public const Int32 D103Purpcode = D103Ident + 55; 
        public const Int32 D103UltimateAg = D103Ident + 56; 
        public const Int32 D103UltimateKnd = D103Ident + 57; 
        public const Int32 D103X       = D103Ident + 58; 
        public const Int32 D103Max     = 58;

        /// <summary>
        /// D139Ident = 139000 holds five alt/neu pairs at offsets 0–9, each alt member at an even
        /// offset and its neu partner one above, e.g. D139Blzalt = 139002 and D139Blzneu = 139003.
        /// D139Comment (139010) follows, and D139X = 139011.
        /// </summary>
        public const Int32 D139Ident   = 139000;
        public const Int32 D139Aliasalt = D139Ident + 0; 
        public const Int32 D139Aliasneu = D139Ident + 1; 
        public const Int32 D139Blzalt  = D139Ident + 2; 
        public const Int32 D139Blzneu  = D139Ident + 3; 
        public const Int32 D139Ktoalt  = D139Ident + 4; 
        public const Int32 D139Ktoneu  = D139Ident + 5; 
        public const Int32 D139Kndalt  = D139Ident + 6; 
        public const Int32 D139Kndneu  = D139Ident + 7; 
        public const Int32 D139Vtralt  = D139Ident + 8; 
        public const Int32 D139Vtrneu  = D139Ident + 9; 
        public const Int32 D139Comment = D139Ident + 10; 
        public const Int32 D139X       = D139Ident + 11; 
        public const Int32 D139Max     = 11;


        /// <summary>
        /// D142Ident = 142000 holds 56 members, with D142X = 142056. Offsets 0–39 repeat the Ums
        /// layout name for name, except that offset 14 is D142Akto where Ums has UmsAktoIban. So
        /// D142Betrag (142005) and UmsBetrag (42005) share offset 5. D142Eblz and D142Ektonr then
        /// take 40 and 41, pushing D142WeitereRef to 42, two above UmsWeitereRef.
        /// </summary>
        public const Int32 D142Ident   = 142000;
        public const Int32 D142Alias   = D142Ident + 0; 
        public const Int32 D142Budat   = D142Ident + 1; 
        public const Int32 D142Valdat  = D142Ident + 2; 
        public const Int32 D142Zeit    = D142Ident + 3; 
        public const Int32 D142Lfdnr   = D142Ident + 4; 
        public const Int32 D142Betrag  = D142Ident + 5; 
        public const Int32 D142Sh      = D142Ident + 6; 
        public const Int32 D142Wkz     = D142Ident + 7; 
        public const Int32 D142Buschl  = D142Ident + 8; 
        public const Int32 D142Ref     = D142Ident + 9; 
        public const Int32 D142Butext  = D142Ident + 10; 
        public const Int32 D142Prinota = D142Ident + 11; 
        public const Int32 D142Gvcode  = D142Ident + 12; 
        public const Int32 D142Ablz    = D142Ident + 13; 
        public const Int32 D142Akto    = D142Ident + 14; 
        public const Int32 D142Tschlerg = D142Ident + 15; 
        public const Int32 D142Grbunr  = D142Ident + 16; 
        public const Int32 D142Anzpos  = D142Ident + 17; 
        public const Int32 D142Btxtan  = D142Ident + 18; 
        public const Int32 D142Bnkref  = D142Ident + 19; 
        public const Int32 D142Name    = D142Ident + 20; 
        public const Int32 D142Zusatz  = D142Ident + 21; 
        public const Int32 D142Zweck1  = D142Ident + 22; 
        public const Int32 D142Zweck2  = D142Ident + 23; 
        public const Int32 D142Info    = D142Ident + 24; 
        public const Int32 D142Zweck3  = D142Ident + 25; 
        public const Int32 D142Zweck4  = D142Ident + 26; 
        public const Int32 D142Zweck5  = D142Ident + 27; 
        public const Int32 D142Zweck6  = D142Ident + 28; 
        public const Int32 D142Zweck7  = D142Ident + 29; 
        public const Int32 D142Zweck8  = D142Ident + 30; 
        public const Int32 D142Zweck9  = D142Ident + 31; 
        public const Int32 D142Zweck10 = D142Ident + 32; 
        public const Int32 D142Zweck11 = D142Ident + 33; 
        public const Int32 D142Zweck12 = D142Ident + 34; 
        public const Int32 D142Zweck13 = D142Ident + 35; 
        public const Int32 D142Zweck14 = D142Ident + 36; 
        public const Int32 D142Kategorie = D142Ident + 37;
        public const Int32 D142Ukategorie = D142Ident + 38;
        public const Int32 D142Feld28  = D142Ident + 39; 
        public const Int32 D142Eblz    = D142Ident + 40; 
        public const Int32 D142Ektonr  = D142Ident + 41; 
        public const Int32 D142WeitereRef = D142Ident + 42; 
        /// <summary>
        /// D142UName through D142PayinfId (142043–142055) are UmsUName through UmsPayinfId shifted
        /// four offsets down. For example, UmsCheqnr is 42055 and D142Cheqnr is 142051.
        /// </summary>
        public const Int32 D142UName   = D142Ident + 43;
        public const Int32 D142Name2   = D142Ident + 44;
        public const Int32 D142UName2  = D142Ident + 45;
        public const Int32 D142Iban2   = D142Ident + 46;
        public const Int32 D142GidCred = D142Ident + 47;
        public const Int32 D142RefE2e  = D142Ident + 48;
        public const Int32 D142RefMandat = D142Ident + 49;
        public const Int32 D142Purpcode  = D142Ident + 50;
        public const Int32 D142Cheqnr  = D142Ident + 51; 
        public const Int32 D142RetCode = D142Ident + 52; 
        public const Int32 D142RetInf  = D142Ident + 53; 
        public const Int32 D142RefC54  = D142Ident + 54; 
        public const Int32 D142PayinfId = D142Ident + 55; 
        public const Int32 D142X       = D142Ident + 56; 
        public const Int32 D142Max     = 56;

        /// <summary>
        /// D144Ident = 144000 uses three alt/neu pairs: Id (144000/144001), Blz (144002/144003) and
        /// Kto (144004/144005). The Blz and Kto pairs sit at the same offsets as in D139, and
        /// D144Comment follows at 144006.
        /// </summary>
        public const Int32 D144Ident   = 144000;
        public const Int32 D144Idalt   = D144Ident + 0; 
        public const Int32 D144Idneu   = D144Ident + 1; 
        public const Int32 D144Blzalt  = D144Ident + 2; 
        public const Int32 D144Blzneu  = D144Ident + 3; 
        public const Int32 D144Ktoalt  = D144Ident + 4; 
        public const Int32 D144Ktoneu  = D144Ident + 5; 
        public const Int32 D144Comment = D144Ident + 6; 
        public const Int32 D144X       = D144Ident + 7; 
        public const Int32 D144Max     = 7;

        /// <summary>
        /// D168Ident = 168000 holds 19 members, D168Alias (168000) to D168Telefon (168018), closed
        /// by D168X = 168019. D168Kurs, D168KursWkz, D168KursDatum and D168KursZeit form the run
        /// 168007–168010.
        /// </summary>
        public const Int32 D168Ident   = 168000;
        public const Int32 D168Alias   = D168Ident + 0; 
        public const Int32 D168DepotInhaber = D168Ident + 1; 
        public const Int32 D168DepotBlz = D168Ident + 2; 
        public const Int32 D168DepotNr = D168Ident + 3; 
        public const Int32 D168KtoNr   = D168Ident + 4; 
        public const Int32 D168Wkn     = D168Ident + 5; 
        public const Int32 D168Bezeichnung = D168Ident + 6; 
        public const Int32 D168Kurs    = D168Ident + 7; 
        public const Int32 D168KursWkz = D168Ident + 8; 
        public const Int32 D168KursDatum = D168Ident + 9; 
        public const Int32 D168KursZeit = D168Ident + 10; 
        public const Int32 D168StkNom  = D168Ident + 11; 
        public const Int32 D168Limit   = D168Ident + 12; 
        public const Int32 D168LimitWkz = D168Ident + 13; 
        public const Int32 D168Gegenwert = D168Ident + 14; 
        public const Int32 D168GegenwertWkz = D168Ident + 15; 
        public const Int32 D168Boerse  = D168Ident + 16; 
        public const Int32 D168Datum   = D168Ident + 17; 
        public const Int32 D168Telefon = D168Ident + 18; 
        public const Int32 D168X       = D168Ident + 19; 
        public const Int32 D168Max     = 19;

        /// <summary>
        /// D214Ident = 214000 is the highest base among the D groups. It holds 48 members to
        /// D214Nat (214047), with D214X = 214048. D214Tipaadr1 through D214Tipaadr4 are consecutive
        /// (214036–214039), so D214Tipaadr1 + 3 = D214Tipaadr4.
        /// </summary>
        public const Int32 D214Ident   = 214000;
        public const Int32 D214Bankfr  = D214Ident + 0; 
        public const Int32 D214Filialefr = D214Ident + 1; 
        public const Int32 D214Ktonrfr = D214Ident + 2; 
        public const Int32 D214Schlfr  = D214Ident + 3; 
        public const Int32 D214Bankes  = D214Ident + 4; 
        public const Int32 D214Filialees = D214Ident + 5; 
        public const Int32 D214Schles  = D214Ident + 6; 
        public const Int32 D214Ktonres = D214Ident + 7; 
        public const Int32 D214Abiit   = D214Ident + 8; 
        public const Int32 D214Schl1it = D214Ident + 9; 
        public const Int32 D214Cabit   = D214Ident + 10; 
        public const Int32 D214Schl2it = D214Ident + 11; 
        public const Int32 D214Ktonrit = D214Ident + 12; 
        public const Int32 D214Bankgb  = D214Ident + 13; 
        public const Int32 D214Ktonrgb = D214Ident + 14; 
        public const Int32 D214Bankbe  = D214Ident + 15; 
        public const Int32 D214Ktonrbe = D214Ident + 16; 
        public const Int32 D214Schlbe  = D214Ident + 17; 
        public const Int32 D214Bankca  = D214Ident + 18; 
        public const Int32 D214Filialeca = D214Ident + 19; 
        public const Int32 D214Ktonrca = D214Ident + 20; 
        public const Int32 D214Abaus   = D214Ident + 21; 
        public const Int32 D214Schlus  = D214Ident + 22; 
        public const Int32 D214Ddaus   = D214Ident + 23; 
        public const Int32 D214Sirenfr = D214Ident + 24; 
        public const Int32 D214Schl1fr = D214Ident + 25; 
        public const Int32 D214Nicfr   = D214Ident + 26; 
        public const Int32 D214Schl2fr = D214Ident + 27; 
        public const Int32 D214Tvabe   = D214Ident + 28; 
        public const Int32 D214Schl1be = D214Ident + 29; 
        public const Int32 D214Banknl  = D214Ident + 30; 
        public const Int32 D214Ktonrnl = D214Ident + 31; 
        public const Int32 D214Bankau  = D214Ident + 32; 
        public const Int32 D214Ktonrau = D214Ident + 33; 
        public const Int32 D214Sicch   = D214Ident + 34; 
        public const Int32 D214Ktonrch = D214Ident + 35;
        public const Int32 D214Tipaadr1 = D214Ident + 36;
        public const Int32 D214Tipaadr2 = D214Ident + 37;
        public const Int32 D214Tipaadr3 = D214Ident + 38;
        public const Int32 D214Tipaadr4 = D214Ident + 39;
        public const Int32 D214Tipanlfr = D214Ident + 40;
        public const Int32 D214Tipaus1  = D214Ident + 41;
        public const Int32 D214Tipabic  = D214Ident + 42;
        public const Int32 D214Tipakto  = D214Ident + 43;
        public const Int32 D214Tipaktoal = D214Ident + 44;
        public const Int32 D214Grund   = D214Ident + 45; 
        public const Int32 D214Datumrec1 = D214Ident + 46; 
        public const Int32 D214Nat     = D214Ident + 47; 
        public const Int32 D214X       = D214Ident + 48; 
        public const Int32 D214Max     = 48;

        /// <summary>
        /// FkoIdent = 12000 is declared here although its value falls between KtoIdent (11000) and
        /// MndIdent (14000). A new base must be checked against every group in the class, not only
        /// neighbouring declarations. Fko holds 52 members, FkoAlias (12000) to FkoVop (12051),
        /// with FkoX = 12052.
        /// </summary>
        public const Int32 FkoIdent    = 12000;
        public const Int32 FkoAlias    = FkoIdent + 0; 
        public const Int32 FkoNr       = FkoIdent + 1; 
        public const Int32 FkoBlz      = FkoIdent + 2; 
        public const Int32 FkoKtonr    = FkoIdent + 3; 
        public const Int32 FkoInhaber  = FkoIdent + 4; 
        public const Int32 FkoZusatz   = FkoIdent + 5; 
        public const Int32 FkoFibu     = FkoIdent + 6; 
        public const Int32 FkoZv       = FkoIdent + 7; 
        public const Int32 FkoUms      = FkoIdent + 8; 
        public const Int32 FkoReg      = FkoIdent + 9; 
        public const Int32 FkoRpf      = FkoIdent + 10; 
        public const Int32 FkoPin      = FkoIdent + 11; 
        public const Int32 FkoPin2     = FkoIdent + 12; 
        public const Int32 FkoKndnr    = FkoIdent + 13; 
        public const Int32 FkoFiliale  = FkoIdent + 14; 
        public const Int32 FkoSwift    = FkoIdent + 15; 
        public const Int32 FkoUschr    = FkoIdent + 16; 
        public const Int32 FkoBpd      = FkoIdent + 17; 
        public const Int32 FkoAnzpins  = FkoIdent + 18; 
        public const Int32 FkoSammler  = FkoIdent + 19; 
        public const Int32 FkoDatname  = FkoIdent + 20; 
        public const Int32 FkoKtoart   = FkoIdent + 21; 
        public const Int32 FkoGeldkenn = FkoIdent + 22; 
        public const Int32 FkoManbu    = FkoIdent + 23; 
        public const Int32 FkoWkz      = FkoIdent + 24; 
        public const Int32 FkoCatserver = FkoIdent + 25; 
        public const Int32 FkoAdr2     = FkoIdent + 26; 
        public const Int32 FkoAdr3     = FkoIdent + 27; 
        public const Int32 FkoIban     = FkoIdent + 28; 
        public const Int32 FkoBic      = FkoIdent + 29; 
        public const Int32 FkoSepaLsId = FkoIdent + 30; 
        public const Int32 FkoOhneZv   = FkoIdent + 31; 
        public const Int32 FkoOhneAzv  = FkoIdent + 32; 
        public const Int32 FkoKategorie = FkoIdent + 33;
        public const Int32 FkoSepaEinzel = FkoIdent + 34; 
        public const Int32 FkoFrmNummer = FkoIdent + 35; 
        public const Int32 FkoCamt     = FkoIdent + 36; 
        public const Int32 FkoKndnrAzv = FkoIdent + 37; 
        /// <summary>
        /// The FkoCm members occupy 12038–12048. FkoCmSockel, FkoCmSMax and FkoCmKredit (12039,
        /// 12041, 12043) are each followed one offset later by their Sh partner (12040, 12042,
        /// 12044).
        /// </summary>
        public const Int32 FkoCmGruppe = FkoIdent + 38; 
        public const Int32 FkoCmSockel = FkoIdent + 39; 
        public const Int32 FkoCmSockelSh = FkoIdent + 40; 
        public const Int32 FkoCmSMax   = FkoIdent + 41; 
        public const Int32 FkoCmSMaxSh = FkoIdent + 42; 
        public const Int32 FkoCmKredit = FkoIdent + 43; 
        public const Int32 FkoCmKreditSh = FkoIdent + 44; 
        public const Int32 FkoCmTxtschl = FkoIdent + 45; 
        public const Int32 FkoCmVerfahren = FkoIdent + 46; 
        public const Int32 FkoCmZielkonto = FkoIdent + 47; 
        public const Int32 FkoCmZweck  = FkoIdent + 48; 
        public const Int32 FkoIpZul    = FkoIdent + 49; 
        public const Int32 FkoSipExc   = FkoIdent + 50; 
        public const Int32 FkoVop      = FkoIdent + 51; 
        public const Int32 FkoX        = FkoIdent + 52; 
        public const Int32 FkoMax      = 52;
        /// <summary>
        /// FkoKey9 to FkoKey12 are the bare numbers 9 to 12, not based on FkoIdent. They equal the
        /// offsets of FkoReg, FkoRpf, FkoPin and FkoPin2 (12009–12012). FkoKey9 itself is 9,
        /// though, and matches FkoReg only after FkoIdent is added.
        /// </summary>
        public const Int32 FkoKey9     = 9;
        public const Int32 FkoKey10    = 10;
        public const Int32 FkoKey11    = 11;
        public const Int32 FkoKey12    = 12;

        /// <summary>
        /// SslIdent = 40000 lies just above the Des range, which ends at 39187. Its 14 members run
        /// to SslAktonr (40013), with SslX = 40014.
        /// </summary>
        public const Int32 SslIdent    = 40000;
        public const Int32 SslAlias    = SslIdent + 0; 
        public const Int32 SslSort     = SslIdent + 1; 
        public const Int32 SslAuszugsnr = SslIdent + 2; 
        public const Int32 SslDatum    = SslIdent + 3; 
        public const Int32 SslSumhaben = SslIdent + 4; 
        public const Int32 SslSumsoll  = SslIdent + 5; 
        /// <summary>
        /// SslStartsld and SslEndsld are each followed by their Sh partner: 40006/40007 and
        /// 40008/40009. SslSumhaben and SslSumsoll (40004, 40005) form another adjacent pair.
        /// </summary>
        public const Int32 SslStartsld = SslIdent + 6; 
        public const Int32 SslStartsh  = SslIdent + 7; 
        public const Int32 SslEndsld   = SslIdent + 8; 
        public const Int32 SslEndsh    = SslIdent + 9; 
        public const Int32 SslTyp      = SslIdent + 10; 
        public const Int32 SslWkz      = SslIdent + 11; 
        public const Int32 SslAblz     = SslIdent + 12; 
        public const Int32 SslAktonr   = SslIdent + 13; 
        public const Int32 SslX        = SslIdent + 14; 
        public const Int32 SslMax      = 14; 
        /// <summary>
        /// SslKeyB = 3 and SslKeyV = 4 are bare numbers like the Fko keys. 3 and 4 equal the
        /// offsets of SslDatum and SslSumhaben, but no base is added here.
        /// </summary>
        public const Int32 SslKeyB     = 3;
        public const Int32 SslKeyV     = 4;

        /// <summary>
        /// UsrIdent = 32000 holds 47 members, with UsrX = 32047. Usr199pos, Usr209pos, Usr225pos,
        /// Usr228pos and Usr251pos sit at offsets 18, 19, 32, 33 and 45; the digits in these names
        /// do not give their values.
        /// </summary>
        public const Int32 UsrIdent    = 32000;
        public const Int32 UsrFrmNr    = UsrIdent + 0; 
        public const Int32 UsrUser     = UsrIdent + 1; 
        public const Int32 UsrPass     = UsrIdent + 2; 
        public const Int32 UsrDat      = UsrIdent + 3; 
        public const Int32 UsrDta      = UsrIdent + 4; 
        public const Int32 UsrSta      = UsrIdent + 5; 
        public const Int32 UsrDfue     = UsrIdent + 6; 
        public const Int32 UsrTan      = UsrIdent + 7; 
        public const Int32 UsrKto      = UsrIdent + 8; 
        public const Int32 UsrEuPwA004 = UsrIdent + 9; 
        public const Int32 UsrEuPw     = UsrIdent + 10; 
        public const Int32 UsrEuSkA004 = UsrIdent + 11; 
        public const Int32 UsrEuSkpath = UsrIdent + 12; 
        public const Int32 UsrEuPwspei = UsrIdent + 13; 
        public const Int32 UsrEu       = UsrIdent + 14; 
        public const Int32 UsrRkf      = UsrIdent + 15; 
        public const Int32 UsrMenu     = UsrIdent + 16; 
        public const Int32 UsrWinpos   = UsrIdent + 17; 
        public const Int32 Usr199pos   = UsrIdent + 18; 
        public const Int32 Usr209pos   = UsrIdent + 19; 
        public const Int32 UsrSpkey    = UsrIdent + 20; 
        public const Int32 UsrHbcikeydir = UsrIdent + 21; 
        public const Int32 UsrOhneSplit = UsrIdent + 22; 
        public const Int32 UsrGesperrt = UsrIdent + 23; 
        public const Int32 UsrAnzFehl  = UsrIdent + 24; 
        public const Int32 UsrMaxFehl  = UsrIdent + 25; 
        public const Int32 UsrKtoNeu   = UsrIdent + 26; 
        public const Int32 UsrProxyUser = UsrIdent + 27; 
        public const Int32 UsrProxyPass = UsrIdent + 28; 
        public const Int32 UsrEuUsA003 = UsrIdent + 29; 
        public const Int32 UsrEuUsA004 = UsrIdent + 30;  
        public const Int32 UsrFtamkeydir = UsrIdent + 31;  
        public const Int32 Usr225pos = UsrIdent + 32; 
        public const Int32 Usr228pos = UsrIdent + 33; 
        public const Int32 UsrIcons = UsrIdent + 34; 
        public const Int32 UsrPasstage = UsrIdent + 35; 
        public const Int32 UsrPassdatum = UsrIdent + 36; 
        public const Int32 UsrTxtschl = UsrIdent + 37; 
        public const Int32 UsrProxyAuth = UsrIdent + 38; 
        public const Int32 UsrArt      = UsrIdent + 39; 
        public const Int32 UsrProfilM  = UsrIdent + 40; 
        public const Int32 UsrProfilK  = UsrIdent + 41; 
        public const Int32 UsrVrrsName = UsrIdent + 42; 
        public const Int32 UsrVrrsPass = UsrIdent + 43; 
        public const Int32 UsrNoupdate = UsrIdent + 44; 
        public const Int32 Usr251pos   = UsrIdent + 45; 
        public const Int32 UsrIconstyle = UsrIdent + 46; 
        public const Int32 UsrX        = UsrIdent + 47; 
        public const Int32 UsrMax      = 47; 
        /// <summary>
        /// UsrKey1 to UsrKey4 are the bare numbers 1 to 4. They equal the offsets of UsrUser,
        /// UsrPass, UsrDat and UsrDta, but without UsrIdent added.
        /// </summary>
        public const Int32 UsrKey1     = 1;
        public const Int32 UsrKey2     = 2;
        public const Int32 UsrKey3     = 3;
        public const Int32 UsrKey4     = 4;

        /// <summary>
        /// UserIdent = 911000 is the largest base in the class. Its first three members share
        /// offsets 0–2 with Usr, and UserKto and UsrKto both use offset 8. Most other shared names
        /// differ, e.g. UsrEuPw is offset 10 and UserEuPw 9.
        /// </summary>
        public const Int32 UserIdent    = 911000;
        public const Int32 UserFrmNr    = UserIdent + 0; 
        public const Int32 UserUser     = UserIdent + 1; 
        public const Int32 UserPass     = UserIdent + 2; 
        public const Int32 UserR1       = UserIdent + 3; 
        public const Int32 UserR2       = UserIdent + 4; 
        public const Int32 UserR3       = UserIdent + 5; 
        public const Int32 UserR4       = UserIdent + 6; 
        public const Int32 UserR5       = UserIdent + 7; 
        public const Int32 UserKto      = UserIdent + 8; 
        public const Int32 UserEuPw     = UserIdent + 9; 
        public const Int32 UserEuSkpath = UserIdent + 10; 
        public const Int32 UserEuInipath = UserIdent + 11; 
        public const Int32 UserEuPwspei  = UserIdent + 12; 
        public const Int32 UserEuDisk    = UserIdent + 13; 
        public const Int32 UserEu      = UserIdent + 14; 
        public const Int32 UserRkf     = UserIdent + 15; 
        public const Int32 UserWinpos  = UserIdent + 16; 
        public const Int32 UserMenu    = UserIdent + 17; 
        public const Int32 UserSpkey   = UserIdent + 18; 
        public const Int32 UserGesperrt = UserIdent + 19; 
        public const Int32 UserAnzFehl = UserIdent + 20; 
        public const Int32 UserMaxFehl = UserIdent + 21; 
        public const Int32 UserProxyUser = UserIdent + 22; 
        public const Int32 UserProxyPass = UserIdent + 23; 
        public const Int32 User225pos = UserIdent + 24; 
        public const Int32 User228pos = UserIdent + 25; 
        public const Int32 UserIcons  = UserIdent + 26;
        public const Int32 UserPasstage = UserIdent + 27; 
        public const Int32 UserPassdatum = UserIdent + 28; 
        public const Int32 UserX        = UserIdent + 29; 
        public const Int32 UserMax      = 29; 

        /// <summary>
        /// VkuIdent = 63000 holds four members, 63000–63003, with VkuX = 63004. Like VkhIdent, it
        /// begins with a Fkoalias member at offset 0.
        /// </summary>
        public const Int32 VkuIdent     = 63000;
        public const Int32 VkuFkoalias  = VkuIdent + 0; 
        public const Int32 VkuCheck     = VkuIdent + 1; 
        public const Int32 VkuUser      = VkuIdent + 2; 
        public const Int32 VkuVorbeleg  = VkuIdent + 3; 
        public const Int32 VkuX         = VkuIdent + 4; 
        public const Int32 VkuMax       = 4; 

        /// <summary>
        /// LanIdent = 17000 and StpIdent = 16000 fill low thousands but are declared after groups
        /// with much higher bases. LanWae1 to LanWae3 run 17003–17005, and LanX = 17011 follows
        /// LanDatum (17010).
        /// </summary>
        public const Int32 LanIdent    = 17000;
        public const Int32 LanCode     = LanIdent + 0; 
        public const Int32 LanBez      = LanIdent + 1; 
        public const Int32 LanKurzbez  = LanIdent + 2; 
        public const Int32 LanWae1     = LanIdent + 3; 
        public const Int32 LanWae2     = LanIdent + 4; 
        public const Int32 LanWae3     = LanIdent + 5; 
        public const Int32 LanLeit     = LanIdent + 6; 
        public const Int32 LanIso      = LanIdent + 7; 
        public const Int32 LanCode3611 = LanIdent + 8; 
        public const Int32 LanZusatz   = LanIdent + 9; 
        public const Int32 LanDatum    = LanIdent + 10; 
        public const Int32 LanX        = LanIdent + 11; 
        public const Int32 LanMax      = 11; 

        /// <summary>
        /// StpIdent = 16000 holds six members to StpNotEu (16005), with StpX = 16006. StpDatum,
        /// StpDatumsepa and StpDatumeu are consecutive (16002–16004).
        /// </summary>
        public const Int32 StpIdent    = 16000;
        public const Int32 StpIso      = StpIdent + 0; 
        public const Int32 StpName     = StpIdent + 1; 
        public const Int32 StpDatum    = StpIdent + 2;
        public const Int32 StpDatumsepa = StpIdent + 3;
        public const Int32 StpDatumeu  = StpIdent + 4;
        public const Int32 StpNotEu    = StpIdent + 5;
        public const Int32 StpX        = StpIdent + 6; 
        public const Int32 StpMax      = 6; 

        /// <summary>
        /// EmpIdent = 80000 holds ten members to EmpIso (80009), with EmpX = 80010. EmpAdr1 to
        /// EmpAdr3 run 80002–80004.
        /// </summary>
        public const Int32 EmpIdent     = 80000;
        public const Int32 EmpId        = EmpIdent + 0; 
        public const Int32 EmpName      = EmpIdent + 1; 
        public const Int32 EmpAdr1      = EmpIdent + 2; 
        public const Int32 EmpAdr2      = EmpIdent + 3; 
        public const Int32 EmpAdr3      = EmpIdent + 4; 
        public const Int32 EmpCode      = EmpIdent + 5; 
        public const Int32 EmpWirt      = EmpIdent + 6; 
        public const Int32 EmpFibu      = EmpIdent + 7;
        public const Int32 EmpGrp       = EmpIdent + 8; 
        public const Int32 EmpIso       = EmpIdent + 9; 
        public const Int32 EmpX         = EmpIdent + 10; 
        public const Int32 EmpMax       = 10; 

        /// <summary>
        /// BanIdent = 81000 holds 23 members to BanMonaco (81022), with BanX = 81023.
        /// BanAdr1–BanAdr3 run 81006–81008, while BanAdr2tip–BanAdr5tip run 81017–81020, so the tip
        /// members do not continue the first run.
        /// </summary>
        public const Int32 BanIdent     = 81000;
        public const Int32 BanKnd       = BanIdent + 0; 
        public const Int32 BanLfd       = BanIdent + 1; 
        public const Int32 BanKto       = BanIdent + 2; 
        public const Int32 BanSwift     = BanIdent + 3; 
        public const Int32 BanVer       = BanIdent + 4; 
        public const Int32 BanName      = BanIdent + 5; 
        public const Int32 BanAdr1      = BanIdent + 6; 
        public const Int32 BanAdr2      = BanIdent + 7; 
        public const Int32 BanAdr3      = BanIdent + 8; 
        public const Int32 BanCode      = BanIdent + 9; 
        public const Int32 BanWae       = BanIdent + 10; 
        public const Int32 BanLzbnr     = BanIdent + 11; 
        public const Int32 BanLeit      = BanIdent + 12; 
        public const Int32 BanIban      = BanIdent + 13; 
        public const Int32 BanLc        = BanIdent + 14; 
        public const Int32 BanTipa      = BanIdent + 15; 
        public const Int32 BanIso       = BanIdent + 16; 
        public const Int32 BanAdr2tip   = BanIdent + 17; 
        public const Int32 BanAdr3tip   = BanIdent + 18; 
        public const Int32 BanAdr4tip   = BanIdent + 19; 
        public const Int32 BanAdr5tip   = BanIdent + 20; 
        public const Int32 BanInfo      = BanIdent + 21; 
        public const Int32 BanMonaco    = BanIdent + 22; 
        public const Int32 BanX         = BanIdent + 23; 
        public const Int32 BanMax       = 23; 

        /// <summary>
        /// AufIdent = 82000 holds 60 members to AufLsArt (82059), with AufX = 82060.
        /// AufZweck1–AufZweck4 are 82012–82015, and AufW1–AufW4 are 82027–82030.
        /// </summary>
        public const Int32 AufIdent     = 82000;
        public const Int32 AufLfd       = AufIdent + 0; 
        public const Int32 AufAbsid     = AufIdent + 1; 
        public const Int32 AufEmpid     = AufIdent + 2; 
        public const Int32 AufEmpswift  = AufIdent + 3; 
        public const Int32 AufEmpkto    = AufIdent + 4; 
        public const Int32 AufFaellig   = AufIdent + 5; 
        public const Int32 AufArt       = AufIdent + 6; 
        public const Int32 AufZusatz    = AufIdent + 7; 
        public const Int32 AufAufbetr   = AufIdent + 8; 
        public const Int32 AufKurs      = AufIdent + 9; 
        public const Int32 AufGeb       = AufIdent + 10; 
        public const Int32 AufNetto     = AufIdent + 11; 
        public const Int32 AufZweck1    = AufIdent + 12; 
        public const Int32 AufZweck2    = AufIdent + 13; 
        public const Int32 AufZweck3    = AufIdent + 14; 
        public const Int32 AufZweck4    = AufIdent + 15; 
        public const Int32 AufDatumaus1 = AufIdent + 16; 
        public const Int32 AufAbsref    = AufIdent + 17; 
        public const Int32 AufTranscode = AufIdent + 18; 
        public const Int32 AufDatumrec1 = AufIdent + 19; 
        public const Int32 AufEmpref    = AufIdent + 20; 
        public const Int32 AufDatum2    = AufIdent + 21; 
        public const Int32 AufWkz       = AufIdent + 22; 
        public const Int32 AufMeldkz    = AufIdent + 23; 
        public const Int32 AufMeldanz   = AufIdent + 24; 
        public const Int32 AufNeu       = AufIdent + 25; 
        public const Int32 AufGebzul    = AufIdent + 26; 
        public const Int32 AufW1        = AufIdent + 27; 
        public const Int32 AufW2        = AufIdent + 28; 
        public const Int32 AufW3        = AufIdent + 29; 
        public const Int32 AufW4        = AufIdent + 30; 
        public const Int32 AufWtext     = AufIdent + 31; 
        public const Int32 AufOrd1      = AufIdent + 32; 
        public const Int32 AufOrd2      = AufIdent + 33; 
        public const Int32 AufLfdban    = AufIdent + 34; 
        public const Int32 AufRw1       = AufIdent + 35; 
        public const Int32 AufGrp       = AufIdent + 36;
        public const Int32 AufTurnus    = AufIdent + 37; 
        public const Int32 AufEnde      = AufIdent + 38; 
        public const Int32 AufLausf     = AufIdent + 39; 
        public const Int32 AufBeginn    = AufIdent + 40; 
        public const Int32 AufNfaellig  = AufIdent + 41; 
        public const Int32 AufAufabr    = AufIdent + 42; 
        public const Int32 AufEurgeg    = AufIdent + 43; 
        public const Int32 AufStell     = AufIdent + 44; 
        public const Int32 AufKurseur   = AufIdent + 45; 
        public const Int32 AufBetr95    = AufIdent + 46; 
        public const Int32 AufKurs95    = AufIdent + 47; 
        public const Int32 AufUpd       = AufIdent + 48; 
        public const Int32 AufBelegnr   = AufIdent + 49; 
        public const Int32 AufAbsidgeb  = AufIdent + 50; 
        public const Int32 AufKtogeb    = AufIdent + 51; 
        public const Int32 AufBlzgeb    = AufIdent + 52; 
        public const Int32 AufWkzgeb    = AufIdent + 53; 
        public const Int32 AufHbcikz    = AufIdent + 54; 
        public const Int32 AufHbcilkz   = AufIdent + 55; 
        public const Int32 AufRefAuftr  = AufIdent + 56; 
        public const Int32 AufRefMandat = AufIdent + 57; 
        public const Int32 AufDatMandat = AufIdent + 58; 
        public const Int32 AufLsArt     = AufIdent + 59; 
        public const Int32 AufX         = AufIdent + 60; 
        public const Int32 AufMax       = 60; 

        /// <summary>
        /// AbsadrIdent = 83000 holds nine members to AbsadrFrnr (83008), with AbsadrX = 83009.
        /// AbsadrAdr1–AbsadrAdr4 are 83003–83006.
        /// </summary>
        public const Int32 AbsadrIdent  = 83000;
        public const Int32 AbsadrId     = AbsadrIdent + 0; 
        public const Int32 AbsadrLkz    = AbsadrIdent + 1; 
        public const Int32 AbsadrIso    = AbsadrIdent + 2; 
        public const Int32 AbsadrAdr1   = AbsadrIdent + 3; 
        public const Int32 AbsadrAdr2   = AbsadrIdent + 4; 
        public const Int32 AbsadrAdr3   = AbsadrIdent + 5; 
        public const Int32 AbsadrAdr4   = AbsadrIdent + 6; 
        public const Int32 AbsadrLzbnr  = AbsadrIdent + 7; 
        public const Int32 AbsadrFrnr   = AbsadrIdent + 8; 
        public const Int32 AbsadrX      = AbsadrIdent + 9; 
        public const Int32 AbsadrMax    = 9; 

        /// <summary>
        /// AhisIdent = 84000 holds 73 members to AhisLsArt (84072), with AhisX = 84073. Many Auf
        /// names recur in the same order, but the distance shifts. AufFaellig through AufGebzul
        /// reappear 13 higher. AufW1 through AufLfdban reappear 14 higher, after AhisJobnr is
        /// inserted at 40. AufAufabr through AufKurs95 reappear 12 higher, and AufBelegnr through
        /// AufLsArt 13 higher.
        /// </summary>
        public const Int32 AhisIdent    = 84000;
        public const Int32 AhisLfd      = AhisIdent + 0; 
        public const Int32 AhisAbsid    = AhisIdent + 1; 
        public const Int32 AhisAbsname  = AhisIdent + 2; 
        public const Int32 AhisAbslkz   = AhisIdent + 3; 
        public const Int32 AhisAbsswift = AhisIdent + 4; 
        public const Int32 AhisAbskto   = AhisIdent + 5; 
        public const Int32 AhisAbsbanlkz = AhisIdent + 6; 
        public const Int32 AhisAbsbanwkz = AhisIdent + 7; 
        public const Int32 AhisAbsbannam = AhisIdent + 8; 
        public const Int32 AhisAbsoption = AhisIdent + 9; 
        public const Int32 AhisEmpid    = AhisIdent + 10; 
        public const Int32 AhisEmpname  = AhisIdent + 11; 
        public const Int32 AhisEmplkz   = AhisIdent + 12; 
        public const Int32 AhisEmpswift = AhisIdent + 13; 
        public const Int32 AhisEmpkto   = AhisIdent + 14; 
        public const Int32 AhisEmpbanlkz = AhisIdent + 15; 
        public const Int32 AhisEmpbanwkz = AhisIdent + 16; 
        public const Int32 AhisEmpbannam = AhisIdent + 17; 
        public const Int32 AhisFaellig  = AhisIdent + 18; 
        public const Int32 AhisArt      = AhisIdent + 19; 
        public const Int32 AhisZusatz   = AhisIdent + 20; 
        public const Int32 AhisAufbetr  = AhisIdent + 21; 
        public const Int32 AhisKurs     = AhisIdent + 22; 
        public const Int32 AhisGeb      = AhisIdent + 23; 
        public const Int32 AhisNetto    = AhisIdent + 24; 
        public const Int32 AhisZweck1   = AhisIdent + 25; 
        public const Int32 AhisZweck2   = AhisIdent + 26; 
        public const Int32 AhisZweck3   = AhisIdent + 27; 
        public const Int32 AhisZweck4   = AhisIdent + 28; 
        public const Int32 AhisDatumaus1 = AhisIdent + 29; 
        public const Int32 AhisAbsref   = AhisIdent + 30; 
        public const Int32 AhisTranscode = AhisIdent + 31; 
        public const Int32 AhisDatumrec1 = AhisIdent + 32; 
        public const Int32 AhisEmpref   = AhisIdent + 33; 
        public const Int32 AhisDatum2   = AhisIdent + 34; 
        public const Int32 AhisWkz      = AhisIdent + 35; 
        public const Int32 AhisMeldkz   = AhisIdent + 36; 
        public const Int32 AhisMeldanz  = AhisIdent + 37; 
        public const Int32 AhisNeu      = AhisIdent + 38; 
        public const Int32 AhisGebzul   = AhisIdent + 39; 
        public const Int32 AhisJobnr    = AhisIdent + 40; 
        public const Int32 AhisW1       = AhisIdent + 41; 
        public const Int32 AhisW2       = AhisIdent + 42; 
        public const Int32 AhisW3       = AhisIdent + 43; 
        public const Int32 AhisW4       = AhisIdent + 44; 
        public const Int32 AhisWtext    = AhisIdent + 45; 
        public const Int32 AhisOrd1     = AhisIdent + 46; 
        public const Int32 AhisOrd2     = AhisIdent + 47; 
        public const Int32 AhisLfdban   = AhisIdent + 48; 
        public const Int32 AhisGrp      = AhisIdent + 49; 
        public const Int32 AhisTurnus   = AhisIdent + 50; 
        public const Int32 AhisEnde     = AhisIdent + 51; 
        public const Int32 AhisLausf    = AhisIdent + 52; 
        public const Int32 AhisBeginn   = AhisIdent + 53; 
        public const Int32 AhisAufabr   = AhisIdent + 54; 
        public const Int32 AhisEurgeg   = AhisIdent + 55; 
        public const Int32 AhisStell    = AhisIdent + 56; 
        public const Int32 AhisKurseur  = AhisIdent + 57; 
        public const Int32 AhisBetr95   = AhisIdent + 58; 
        public const Int32 AhisKurs95   = AhisIdent + 59; 
        /// <summary>
        /// AhisRw1 (84060) breaks the Auf order. AufRw1 is offset 35, right after AufLfdban, while
        /// AhisRw1 comes after AhisKurs95.
        /// </summary>
        public const Int32 AhisRw1      = AhisIdent + 60; 
        public const Int32 AhisAuflfd   = AhisIdent + 61; 
        public const Int32 AhisBelegnr  = AhisIdent + 62; 
        public const Int32 AhisAbsidgeb = AhisIdent + 63; 
        public const Int32 AhisKtogeb   = AhisIdent + 64; 
        public const Int32 AhisBlzgeb   = AhisIdent + 65; 
        public const Int32 AhisWkzgeb   = AhisIdent + 66; 
        public const Int32 AhisHbcikz   = AhisIdent + 67; 
        public const Int32 AhisHbcilkz  = AhisIdent + 68; 
        public const Int32 AhisRefAuftr = AhisIdent + 69; 
        public const Int32 AhisRefMandat = AhisIdent + 70; 
        public const Int32 AhisDatMandat = AhisIdent + 71; 
        public const Int32 AhisLsArt    = AhisIdent + 72; 
        public const Int32 AhisX        = AhisIdent + 73; 
        public const Int32 AhisMax      = 73; 

        /// <summary>
        /// AfrmIdent = 910000. Offsets 0–5 match the Frm group name for name (Nr, Name, Zusatz,
        /// Addr1, Addr2, Izvnr). After that the layouts part: FrmDtanr is offset 6, while AfrmDtanr
        /// is 21.
        /// </summary>
        public const Int32 AfrmIdent    = 910000;
        public const Int32 AfrmNr       = AfrmIdent + 0; 
        public const Int32 AfrmName     = AfrmIdent + 1; 
        public const Int32 AfrmZusatz   = AfrmIdent + 2; 
        public const Int32 AfrmAddr1    = AfrmIdent + 3; 
        public const Int32 AfrmAddr2    = AfrmIdent + 4; 
        public const Int32 AfrmIzvnr    = AfrmIdent + 5; 
        public const Int32 AfrmPfad     = AfrmIdent + 6; 
        /// <summary>
        /// AfrmDat10 to AfrmDat22 are consecutive, 910007–910019, so AfrmDat n = AfrmIdent + n − 3
        /// for n from 10 to 22.
        /// </summary>
        public const Int32 AfrmDat10    = AfrmIdent + 7; 
        public const Int32 AfrmDat11    = AfrmIdent + 8; 
        public const Int32 AfrmDat12    = AfrmIdent + 9; 
        public const Int32 AfrmDat13    = AfrmIdent + 10; 
        public const Int32 AfrmDat14    = AfrmIdent + 11; 
        public const Int32 AfrmDat15    = AfrmIdent + 12; 
        public const Int32 AfrmDat16    = AfrmIdent + 13; 
        public const Int32 AfrmDat17    = AfrmIdent + 14; 
        public const Int32 AfrmDat18    = AfrmIdent + 15; 
        public const Int32 AfrmDat19    = AfrmIdent + 16; 
        public const Int32 AfrmDat20    = AfrmIdent + 17; 
        public const Int32 AfrmDat21    = AfrmIdent + 18; 
        public const Int32 AfrmDat22    = AfrmIdent + 19; 
        /// <summary>
        /// Beyond AfrmDat22 the digits no longer track the values. AfrmDat22 + 1 = 910020 is
        /// AfrmDat33, while AfrmDat23 is 910031, AfrmDat30 910042, AfrmDat40 910043 and AfrmDat39
        /// 910049.
        /// </summary>
        public const Int32 AfrmDat33    = AfrmIdent + 20; 
        public const Int32 AfrmDtanr    = AfrmIdent + 21; 
        public const Int32 AfrmCode     = AfrmIdent + 22; 
        public const Int32 AfrmSwift    = AfrmIdent + 23; 
        public const Int32 AfrmDatum    = AfrmIdent + 24; 
        public const Int32 AfrmMeld     = AfrmIdent + 25; 
        public const Int32 AfrmMeldkz   = AfrmIdent + 26; 
        public const Int32 AfrmDtadat   = AfrmIdent + 27; 
        public const Int32 AfrmDtaLtnr  = AfrmIdent + 28; 
        public const Int32 AfrmDisklw   = AfrmIdent + 29; 
        public const Int32 AfrmAnzBZ    = AfrmIdent + 30; 
        public const Int32 AfrmDat23    = AfrmIdent + 31; 
        public const Int32 AfrmVorleg   = AfrmIdent + 32; 
        public const Int32 AfrmVorhis   = AfrmIdent + 33; 
        public const Int32 AfrmCashlw   = AfrmIdent + 34; 
        public const Int32 AfrmMitloesch = AfrmIdent + 35; 
        public const Int32 AfrmProfikz  = AfrmIdent + 36; 
        public const Int32 AfrmZahlkz   = AfrmIdent + 37; 
        public const Int32 AfrmLkz      = AfrmIdent + 38; 
        public const Int32 AfrmWpcnr    = AfrmIdent + 39; 
        public const Int32 AfrmWpcuser  = AfrmIdent + 40; 
        public const Int32 AfrmWpcpass  = AfrmIdent + 41; 
        public const Int32 AfrmDat30    = AfrmIdent + 42; 
        public const Int32 AfrmDat40    = AfrmIdent + 43; 
        public const Int32 AfrmTage     = AfrmIdent + 44; 
        public const Int32 AfrmOhneid   = AfrmIdent + 45; 
        public const Int32 AfrmAdress   = AfrmIdent + 46; 
        public const Int32 AfrmUmstell  = AfrmIdent + 47; 
        public const Int32 AfrmPtkLoesch = AfrmIdent + 48; 
        public const Int32 AfrmDat39    = AfrmIdent + 49; 
        public const Int32 AfrmDemGeg   = AfrmIdent + 50; 
        public const Int32 AfrmWkz      = AfrmIdent + 51; 
        public const Int32 AfrmKListe   = AfrmIdent + 52; 
        public const Int32 AfrmBelegnr  = AfrmIdent + 53; 
        public const Int32 AfrmEu       = AfrmIdent + 54; 
        public const Int32 AfrmSichalle = AfrmIdent + 55; 
        public const Int32 AfrmOhneauf  = AfrmIdent + 56; 
        public const Int32 AfrmOhnesich = AfrmIdent + 57; 
        public const Int32 AfrmSichturn = AfrmIdent + 58; 
        public const Int32 AfrmLastsich = AfrmIdent + 59; 
        public const Int32 AfrmSepalsid = AfrmIdent + 60;
        public const Int32 AfrmVmkLoesch = AfrmIdent + 61; 
        public const Int32 AfrmDtacrypt  = AfrmIdent + 62; 
        public const Int32 AfrmOhnemeda = AfrmIdent + 63; 
        /// <summary>
        /// AfrmX = 910064 = AfrmIdent + AfrmMax, one above AfrmOhnemeda (910063).
        /// </summary>
        public const Int32 AfrmX        = AfrmIdent + 64; 
        public const Int32 AfrmMax      = 64; 

        /// <summary>
        /// AgrpIdent = 85000 holds twelve members to AgrpBelegnr (85011), with AgrpX = 85012.
        /// AgrpNr, AgrpName, AgrpZweck1 and AgrpZweck2 share offsets 0–3 with the Grp group.
        /// AgrpBetrag is offset 4, where GrpBetrag is 17.
        /// </summary>
        public const Int32 AgrpIdent    = 85000;
        public const Int32 AgrpNr       = AgrpIdent + 0; 
        public const Int32 AgrpName     = AgrpIdent + 1; 
        public const Int32 AgrpZweck1   = AgrpIdent + 2; 
        public const Int32 AgrpZweck2   = AgrpIdent + 3; 
        public const Int32 AgrpBetrag   = AgrpIdent + 4; 
        public const Int32 AgrpBeginn   = AgrpIdent + 5; 
        public const Int32 AgrpEnde     = AgrpIdent + 6; 
        public const Int32 AgrpTurnus   = AgrpIdent + 7; 
        public const Int32 AgrpArt      = AgrpIdent + 8; 
        public const Int32 AgrpGebzul   = AgrpIdent + 9; 
        public const Int32 AgrpW1       = AgrpIdent + 10; 
        public const Int32 AgrpBelegnr  = AgrpIdent + 11; 
        public const Int32 AgrpX        = AgrpIdent + 12; 
        public const Int32 AgrpMax      = 12; 

        /// <summary>
        /// AbsIdent = 906000 sits with the other bases in the 900000 range (AfrmIdent 910000,
        /// UserIdent 911000). It holds 30 members to AbsNum (906029), with AbsX = 906030.
        /// AbsAdr1–AbsAdr3 and AbsBnkadr1–AbsBnkadr3 form two runs of three, 906004–906006 and
        /// 906012–906014.
        /// </summary>
        public const Int32 AbsIdent     = 906000;
        public const Int32 AbsId        = AbsIdent + 0; 
        public const Int32 AbsSwift     = AbsIdent + 1; 
        public const Int32 AbsKtonr     = AbsIdent + 2; 
        public const Int32 AbsName      = AbsIdent + 3; 
        public const Int32 AbsAdr1      = AbsIdent + 4; 
        public const Int32 AbsAdr2      = AbsIdent + 5; 
        public const Int32 AbsAdr3      = AbsIdent + 6; 
        public const Int32 AbsCode      = AbsIdent + 7; 
        public const Int32 AbsWirt      = AbsIdent + 8; 
        public const Int32 AbsFibu      = AbsIdent + 9; 
        public const Int32 AbsVer       = AbsIdent + 10; 
        public const Int32 AbsBnkname   = AbsIdent + 11; 
        public const Int32 AbsBnkadr1   = AbsIdent + 12; 
        public const Int32 AbsBnkadr2   = AbsIdent + 13; 
        public const Int32 AbsBnkadr3   = AbsIdent + 14; 
        public const Int32 AbsBnkcode   = AbsIdent + 15; 
        public const Int32 AbsBnkwae    = AbsIdent + 16; 
        public const Int32 AbsLzbnr     = AbsIdent + 17; 
        public const Int32 AbsKdnr      = AbsIdent + 18; 
        public const Int32 AbsFrnr      = AbsIdent + 19; 
        public const Int32 AbsRang      = AbsIdent + 20; 
        public const Int32 AbsFremd     = AbsIdent + 21; 
        public const Int32 AbsEinzel    = AbsIdent + 22; 
        public const Int32 AbsFtam      = AbsIdent + 23; 
        public const Int32 AbsDz        = AbsIdent + 24;
        public const Int32 AbsStp       = AbsIdent + 25; 
        public const Int32 AbsBic       = AbsIdent + 26; 
        public const Int32 AbsIban      = AbsIdent + 27; 
        public const Int32 AbsSepalsid  = AbsIdent + 28;
        public const Int32 AbsNum       = AbsIdent + 29; 
        public const Int32 AbsX         = AbsIdent + 30; 
        public const Int32 AbsMax       = 30;

        /// <summary>
        /// BubaIdent = 70000 has no X member: BubaELand = BubaIdent + 13, and BubaMax is 13. The
        /// group spans 14 values, 70000–70013, and stepping offsets 0 to BubaMax − 1 stops at
        /// BubaEOrt.
        /// </summary>
        public const Int32 BubaIdent    = 70000;
        public const Int32 BubaFrmnr    = BubaIdent + 0; 
        public const Int32 BubaLandnr   = BubaIdent + 1; 
        public const Int32 BubaBranche  = BubaIdent + 2; 
        public const Int32 BubaEpNutz   = BubaIdent + 3; 
        public const Int32 BubaEpAnd    = BubaIdent + 4; 
        public const Int32 BubaEpVornm  = BubaIdent + 5; 
        public const Int32 BubaEpNnm    = BubaIdent + 6; 
        public const Int32 BubaEpMail   = BubaIdent + 7; 
        public const Int32 BubaEpPhone  = BubaIdent + 8; 
        public const Int32 BubaEName    = BubaIdent + 9; 
        public const Int32 BubaEPlz     = BubaIdent + 10; 
        public const Int32 BubaEPlza    = BubaIdent + 11; 
        public const Int32 BubaEOrt     = BubaIdent + 12; 
        public const Int32 BubaELand    = BubaIdent + 13; 
        public const Int32 BubaMax      = 13; 

        /// <summary>
        /// MedaIdent = 71000 is built the same way: MedaIzv0Azv1 = 71026 equals MedaIdent +
        /// MedaMax. The group therefore holds 27 members, 71000 through 71026.
        /// </summary>
        public const Int32 MedaIdent    = 71000;
        public const Int32 MedaLfdauf   = MedaIdent + 0; 
        public const Int32 MedaLfdhis   = MedaIdent + 1; 
        public const Int32 MedaTimestamp = MedaIdent + 2; 
        public const Int32 MedaBuchdat  = MedaIdent + 3; 
        public const Int32 MedaFormular = MedaIdent + 4; 
        public const Int32 MedaArt      = MedaIdent + 5; 
        public const Int32 MedaBelegart = MedaIdent + 6; 
        public const Int32 MedaDkz      = MedaIdent + 7; 
        public const Int32 MedaBetrag   = MedaIdent + 8; 
        public const Int32 MedaWkz      = MedaIdent + 9; 
        public const Int32 MedaStorno   = MedaIdent + 10; 
        public const Int32 MedaLkz      = MedaIdent + 11; 
        public const Int32 MedaLkzbez   = MedaIdent + 12; 
        public const Int32 MedaVkz      = MedaIdent + 13; 
        public const Int32 MedaZweck    = MedaIdent + 14; 
        public const Int32 MedaWnr      = MedaIdent + 15; 
        public const Int32 MedaWnrbez   = MedaIdent + 16; 
        public const Int32 MedaIsin     = MedaIdent + 17; 
        public const Int32 MedaIsinbez  = MedaIdent + 18; 
        public const Int32 MedaWertpapanz = MedaIdent + 19; 
        public const Int32 MedaWertpapbetr = MedaIdent + 20; 
        public const Int32 MedaInvestor = MedaIdent + 21; 
        public const Int32 MedaErstelldat = MedaIdent + 22;
        public const Int32 MedaAalias   = MedaIdent + 23;
        public const Int32 MedaBubaFrmnr = MedaIdent + 24;
        public const Int32 MedaRadioZ10 = MedaIdent + 25;
        public const Int32 MedaIzv0Azv1 = MedaIdent + 26;
        public const Int32 MedaMax      = 26; 
        /// <summary>
        /// MedaKey1 to MedaKey6 are the bare numbers 1 to 6, equal to the offsets of MedaLfdhis
        /// through MedaBelegart but without MedaIdent added. Like every Key constant, they stay
        /// below 10000 and cannot equal any member value.
        /// </summary>
        public const Int32 MedaKey1     = 1;
        public const Int32 MedaKey2     = 2;
        public const Int32 MedaKey3     = 3;
        public const Int32 MedaKey4     = 4;
        public const Int32 MedaKey5     = 5;
        public const Int32 MedaKey6     = 6;

        /// <summary>
        /// WirIdent = 72000, BraIdent = 73000 and WaeIdent = 74000 are consecutive thousands with
        /// small groups. Wir has three members (72000–72002), and WirX = 72003.
        /// </summary>
        public const Int32 WirIdent     = 72000;
        public const Int32 WirKz        = WirIdent + 0; 
        public const Int32 WirBez       = WirIdent + 1; 
        public const Int32 WirArt       = WirIdent + 2; 
        public const Int32 WirX         = WirIdent + 3; 
        public const Int32 WirMax       = 3; 

        /// <summary>
        /// BraKz and BraBez are 73000 and 73001, and BraX = 73002 = BraIdent + BraMax.
        /// </summary>
        public const Int32 BraIdent     = 73000;
        public const Int32 BraKz        = BraIdent + 0; 
        public const Int32 BraBez       = BraIdent + 1; 
        public const Int32 BraX         = BraIdent + 2; 
        public const Int32 BraMax       = 2; 

        /// <summary>
        /// Wae holds five members, 74000–74004, with WaeX = 74005. WaeKz at offset 0 has the same
        /// value as WaeIdent.
        /// </summary>
        public const Int32 WaeIdent     = 74000;
        public const Int32 WaeKz        = WaeIdent + 0; 
        public const Int32 WaeBez       = WaeIdent + 1; 
        public const Int32 WaeNk        = WaeIdent + 2; 
        public const Int32 WaeBetrag    = WaeIdent + 3; 
        public const Int32 WaeDatum     = WaeIdent + 4; 
        public const Int32 WaeX         = WaeIdent + 5; 
        public const Int32 WaeMax       = 5; 

        /// <summary>
        /// KurIdent = 29000 fills the gap between VwzIdent (28000) and FrmIdent (30000), although
        /// it is declared here. It holds five members, 29000–29004, with KurX = 29005.
        /// </summary>
        public const Int32 KurIdent     = 29000;
        public const Int32 KurFremd     = KurIdent + 0; 
        public const Int32 KurLand      = KurIdent + 1; 
        public const Int32 KurKurs      = KurIdent + 2; 
        public const Int32 KurDatum     = KurIdent + 3; 
        public const Int32 KurKurseur   = KurIdent + 4; 
        public const Int32 KurX         = KurIdent + 5; 
        public const Int32 KurMax       = 5;

        /// <summary>
        /// GrundIdent = 27000 likewise sits between PtkIdent (26000) and VwzIdent (28000). It holds
        /// two members, 27000 and 27001, with GrundX = 27002.
        /// </summary>
        public const Int32 GrundIdent   = 27000;
        public const Int32 GrundTxt     = GrundIdent + 0; 
        public const Int32 GrundLang    = GrundIdent + 1;
        public const Int32 GrundX       = GrundIdent + 2; 
        public const Int32 GrundMax     = 2; 

        /// <summary>
        /// TipaIdent = 31000 lies between FrmIdent (30000) and UsrIdent (32000).
        /// TipaUebvon/TipaUebbis (31003/31004) and TipaSchvon/TipaSchbis (31005/31006) are adjacent
        /// pairs. Eleven members run to TipaGeb (31010), with TipaX = 31011.
        /// </summary>
        public const Int32 TipaIdent    = 31000;
        public const Int32 TipaLkz      = TipaIdent + 0; 
        public const Int32 TipaUeb      = TipaIdent + 1; 
        public const Int32 TipaSch      = TipaIdent + 2; 
        public const Int32 TipaUebvon   = TipaIdent + 3; 
        public const Int32 TipaUebbis   = TipaIdent + 4; 
        public const Int32 TipaSchvon   = TipaIdent + 5; 
        public const Int32 TipaSchbis   = TipaIdent + 6; 
        public const Int32 TipaLkzkurz  = TipaIdent + 7; 
        public const Int32 TipaWkz      = TipaIdent + 8;
        public const Int32 TipaName     = TipaIdent + 9; 
        public const Int32 TipaGeb      = TipaIdent + 10; 
        public const Int32 TipaX        = TipaIdent + 11; 
        public const Int32 TipaMax      = 11; 

        /// <summary>
        /// D149Ident = 149000 holds 22 members, with D149X = 149022. The Datum1, Datum2, Nr and Grp
        /// members come in V/B pairs one apart (149010/149011, 149012/149013, 149014/149015,
        /// 149016/149017). D149Sort1–D149Sort3 are 149019–149021.
        /// </summary>
        public const Int32 D149Ident    = 149000;
        public const Int32 D149ListbQ1  = D149Ident + 0; 
        public const Int32 D149EditT1   = D149Ident + 1; 
        public const Int32 D149ListbQ2a = D149Ident + 2; 
        public const Int32 D149EditT2a  = D149Ident + 3; 
        public const Int32 D149ListbOab = D149Ident + 4; 
        public const Int32 D149ListbQ2b = D149Ident + 5; 
        public const Int32 D149EditT2b  = D149Ident + 6; 
        public const Int32 D149Radios   = D149Ident + 7; 
        public const Int32 D149ListbQ3  = D149Ident + 8; 
        public const Int32 D149EditT3   = D149Ident + 9; 
        public const Int32 D149Datum1V  = D149Ident + 10; 
        public const Int32 D149Datum1B  = D149Ident + 11; 
        public const Int32 D149Datum2V  = D149Ident + 12; 
        public const Int32 D149Datum2B  = D149Ident + 13; 
        public const Int32 D149NrV      = D149Ident + 14; 
        public const Int32 D149NrB      = D149Ident + 15; 
        public const Int32 D149GrpV     = D149Ident + 16; 
        public const Int32 D149GrpB     = D149Ident + 17; 
        public const Int32 D149MSplit   = D149Ident + 18; 
        public const Int32 D149Sort1    = D149Ident + 19; 
        public const Int32 D149Sort2    = D149Ident + 20; 
        public const Int32 D149Sort3    = D149Ident + 21; 
        public const Int32 D149X        = D149Ident + 22; 
        public const Int32 D149Max      = 22; 

        /// <summary>
        /// LogIdent = 98000 holds seven members, 98000–98006, ending in LogRec, with LogX = 98007.
        /// </summary>
        public const Int32 LogIdent     = 98000;
        public const Int32 LogDatum     = LogIdent + 0; 
        public const Int32 LogZeit      = LogIdent + 1; 
        public const Int32 LogUser      = LogIdent + 2; 
        public const Int32 LogMode      = LogIdent + 3; 
        public const Int32 LogId        = LogIdent + 4; 
        public const Int32 LogRecno     = LogIdent + 5; 
        public const Int32 LogRec       = LogIdent + 6;
        public const Int32 LogX         = LogIdent + 7; 
        public const Int32 LogMax       = 7; 

        /// <summary>
        /// DfueIdent = 99000 holds five members, 99000–99004, with DfueX = 99005. The next base is
        /// D101Ident at 101000, so no group here starts at 100000.
        /// </summary>
        public const Int32 DfueIdent    = 99000;
        public const Int32 DfueMode     = DfueIdent + 0; 
        public const Int32 DfueFirma    = DfueIdent + 1; 
        public const Int32 DfueUser     = DfueIdent + 2; 
        public const Int32 DfueCname    = DfueIdent + 3; 
        public const Int32 DfueZeit     = DfueIdent + 4;
        public const Int32 DfueX        = DfueIdent + 5; 
        /// <summary>
        /// DfueMax = 5 = DfueX − DfueIdent. Every group in the class that declares an X member
        /// keeps this same rule.
        /// </summary>
        public const Int32 DfueMax      = 5;

    }
}
