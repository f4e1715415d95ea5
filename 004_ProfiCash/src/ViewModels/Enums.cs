namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Control Ids of the native dialogs that view models compare member Ids with.
    /// </summary>
    public static class Enums
    {
        /// <summary>
        /// Dialog 103 (collective invoice): the Ids of the CollectiveInvoiceViewModel members of
        /// the same names.
        /// </summary>
        public enum Dlg103
        {
            DLG_103_LISTEDIT_Z1 = 4,
            DLG_103_EDIT_VORZEICHEN1 = 5,
            DLG_103_EDIT_BRUTTO1 = 6,
            DLG_103_EDIT_SKONTOPRO1 = 7,
            DLG_103_EDIT_SKONTOABS1 = 8,
            DLG_103_LISTEDIT_Z2 = 11,
            DLG_103_EDIT_VORZEICHEN2 = 12,
            DLG_103_EDIT_BRUTTO2 = 13,
            DLG_103_EDIT_SKONTOPRO2 = 14,
            DLG_103_EDIT_SKONTOABS2 = 15,
            DLG_103_LISTEDIT_Z3 = 18,
            DLG_103_EDIT_VORZEICHEN3 = 19,
            DLG_103_EDIT_BRUTTO3 = 20,
            DLG_103_EDIT_SKONTOPRO3 = 21,
            DLG_103_EDIT_SKONTOABS3 = 22,
            DLG_103_LISTEDIT_Z4 = 25,
            DLG_103_EDIT_VORZEICHEN4 = 26,
            DLG_103_EDIT_BRUTTO4 = 27,
            DLG_103_EDIT_SKONTOPRO4 = 28,
            DLG_103_EDIT_SKONTOABS4 = 29,
            DLG_103_CHECKBOX_SKONTO = 106,
            DLG_103_CHECKBOX_BETRAG = 107
        }
    }
}
