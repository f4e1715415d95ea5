using ProfiCash.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels;
using System.Windows.Controls;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using DevExpress.Xpf.Grid;

namespace ProfiCash.ViewModels
{
/// <summary>
/// Liste VOP-Status
/// </summary>
public class VoPReponseEntry : PropertyChangedBase
    {
        /// <summary>
        /// The numbers after the fields give the expected length in characters.
        /// </summary>
        public string name_in_order { get; set; }            // 70
        public string iban { get; set; }                     // 22
        public string sum { get; set; }                      // 25  ___ sum der Einzelposten
        public string actual_name { get; set; }              // 70
        public string reason_code { get; set; }              // 2   ___ Meldung
        public string text { get; set; }                     // Tooltip (nicht im XML)
        public int count { get; set; }                       // Gruppierung ColumnSummary 
        public string icon { get; set; }                     // Bild ColumnSummary (indirekt)
        /// <summary>
        /// Numeric sum the view uses, kept next to the text sum.
        /// </summary>
        public decimal decsum { get; set; }                  // wird im UI verwendet !!
    }

}
