/*
 * Shared state passed by Navigate between all wizard pages: the parameters being built, the IDs
 * already in use, the dialog objects, the chip card or security-file entries and the chosen save
 * path.
 */
using System.Collections.Generic;
using ProfiCash.ViewModels.HbciAdmin.Common;
using ProfiCash.ViewModels.HbciAdmin.Dialoge;

namespace ProfiCash.ViewModels.HbciAdmin.NewHbciIdWizzard
{
    public class HbciWizzardModel
    {
        public enum HBCIWIZZARDRETURN
        {
            NEW_MEDIUM = 0,
            IMPORT_FROM_RDHFILE = 1,
            IMPORT_FROM_CHIPCARD = 2,
            CANCEL = 3,
        }


        /// <summary>
        /// Set by the first page's GoForward; the final page reads it to decide which save path to
        /// take.
        /// </summary>
        public HBCIWIZZARDRETURN HbciWizzardReturn;

        public HbciParameter HbciParameter { get; set; }
        public IEnumerable<string> ListHbciId { get; set; }

        public DLG119 Dlg119 { get; set; }

        public List<ChipcardEntry> ChipcardEntries { get; set; }
        public ChipcardEntry SelectedChipcardEntry { get; set; }
        public SiHsdPfadViewModel SiHsdPfadViewModel { get; set; }
    }
}
