/*
 * Gives the history table's index numbers and column ids as constants, with no logic. The Ix enum
 * picks an index, and the nested Fld class builds each column id by adding a fixed offset to one
 * private table ident. Every id must match the table layout the database side expects.
 */
namespace ProfiCash.Models
{
    public partial class History
    {
        /// <summary>
        /// Index numbers of the history table (ident 21000), as HistoryService's IdxHis classes
        /// define them: 1 = LfdNr, 2 = EName + LfdNr, 4 = Faellig + LfdNr.
        /// </summary>
        public enum Ix
        {
            /// <summary>
            /// The index numbers are 1, 2 and 4, not 1, 2 and 3. Renumbering a member changes which
            /// index a stored or passed number selects, so these values must stay as they are.
            /// </summary>
            LfdNr = 1,
            EName = 2,
            Faellig = 4
        }

        /// <summary>
        /// Field ids of the history table: table ident 21000 plus the field offset, the same
        /// values as Constants.His* in ProfiCash.Services.Database.
        /// </summary>
        public static class Fld
        {
            /// <summary>
            /// All field ids are built from this private base. The offsets run from 0 to 62 with no
            /// gaps or repeats, so the 63 ids cover 21000 to 21062 and each is unique. Changing
            /// Ident shifts all of them together.
            /// </summary>
            const int Ident = 21000;
            /// <summary>
            /// LfdNr has offset 0, so its id is the table ident itself: 21000.
            /// </summary>
            public const int LfdNr = Ident + 0;
            public const int AAlias = Ident + 1;
            public const int ABLZ = Ident + 2;
            public const int AKtoNr = Ident + 3;
            public const int EName = Ident + 4;
            public const int EBLZ = Ident + 5;
            public const int EKtoNr = Ident + 6;
            public const int Zweck1 = Ident + 7;
            public const int Zweck2 = Ident + 8;
            public const int Betrag = Ident + 9;
            public const int Faellig = Ident + 10;
            public const int Turnus = Ident + 11;
            public const int Gruppe = Ident + 12;
            public const int TxtSchl = Ident + 13;
            public const int Jahr = Ident + 14;
            public const int Brutto = Ident + 15;
            public const int Skontopro = Ident + 16;
            public const int Skontoabs = Ident + 17;
            /// <summary>
            /// Zweck3 to Zweck14 use offsets 18 to 29 and come after Skontoabs. They are not
            /// contiguous with Zweck1 and Zweck2 at offsets 7 and 8. For example, Zweck3 is 21018,
            /// not 21009, so code that computes a Zweck id from its number has to handle that gap.
            /// </summary>
            public const int Zweck3 = Ident + 18;
            public const int Zweck4 = Ident + 19;
            public const int Zweck5 = Ident + 20;
            public const int Zweck6 = Ident + 21;
            public const int Zweck7 = Ident + 22;
            public const int Zweck8 = Ident + 23;
            public const int Zweck9 = Ident + 24;
            public const int Zweck10 = Ident + 25;
            public const int Zweck11 = Ident + 26;
            public const int Zweck12 = Ident + 27;
            public const int Zweck13 = Ident + 28;
            public const int Zweck14 = Ident + 29;
            public const int Absname = Ident + 30;
            public const int Empname = Ident + 31;
            public const int Jobnr = Ident + 32;
            public const int Summe = Ident + 33;
            public const int BelegNr = Ident + 34;
            public const int UmsBuDat = Ident + 35;
            public const int UmsZeit = Ident + 36;
            public const int UmsLfdNr = Ident + 37;
            public const int SplLfdNr = Ident + 38;
            public const int Kategorie = Ident + 39;
            public const int UKategorie = Ident + 40;
            public const int Fibu = Ident + 41;
            public const int Mwstpro = Ident + 42;
            public const int Mwstabs = Ident + 43;
            public const int Netto = Ident + 44;
            public const int EFibu = Ident + 45;
            public const int AFibu = Ident + 46;
            public const int StFibu = Ident + 47;
            public const int SkFibu = Ident + 48;
            public const int LfdNrIZV = Ident + 49;
            public const int WKZ = Ident + 50;
            public const int EIBAN = Ident + 51;
            public const int ESwift = Ident + 52;
            public const int Bank_vw = Ident + 53;
            public const int AIBAN = Ident + 54;
            public const int ABIC = Ident + 55;
            public const int Ref_Auftr = Ident + 56;
            public const int Ref_Mandat = Ident + 57;
            public const int Dat_Mandat = Ident + 58;
            public const int LS_Art = Ident + 59;
            public const int VerwSchl = Ident + 60;
            public const int abweichAG = Ident + 61;
            /// <summary>
            /// A new column added after abweichKnd would take offset 63, giving id 21063. Reusing
            /// an existing offset would make two names resolve to the same id.
            /// </summary>
            public const int abweichKnd = Ident + 62;
        }
    }
}
