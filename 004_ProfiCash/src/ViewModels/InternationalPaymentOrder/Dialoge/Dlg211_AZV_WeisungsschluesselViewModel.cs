/*
 * Copies AZV instruction data between backend dialog 211 and an
 * InternationalPaymentOrderViewModel. DatenUebertragen creates a fresh instance, whose
 * InitFromModel hands the caller's data to the backend and registers CustomCallback. In SPEICHERN
 * mode the order's values are written into the dialog members and button 1 is pressed. In any
 * other mode, buttons 10, 12, 14 and 16 are pressed in turn, and after each press one code
 * dictionary is built from the list that the open_dlg_247 callback stores through the Dlg247 view
 * model; the values then go to the order and button 2 is pressed. Either way the instance is
 * closed at the end.
 */
using System.Collections.Generic;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Resources;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.InternationalPaymentOrder.Dialoge
{
    public class Dlg211_AZV_WeisungsschluesselViewModel : BackendViewModel
    {
        /// <summary>
        /// Only assigned from outside, through the property setter, by the Dlg247 view model when
        /// CustomCallback receives open_dlg_247. fillDictionary reads this field directly, and it
        /// stays null until that happens.
        /// </summary>
        private List<string> dlg_247_LBOX_WIP;

        public List<string> DLG_247_LBOX_WIP
        {
            get { return dlg_247_LBOX_WIP; }
            set { Set(ref dlg_247_LBOX_WIP, value); }
        }

        /// <summary>
        /// Each of the four dictionaries maps an instruction code to its caption, one per field W1
        /// to W4. The order receives these dictionary objects by reference, not copies.
        /// </summary>
        public Dictionary<int, string> KeyValueDictionary1
        {
            get { return keyValueDictionary1; }
            set { Set(ref keyValueDictionary1, value); }
        }
        public Dictionary<int, string> KeyValueDictionary2
        {
            get { return keyValueDictionary2; }
            set { Set(ref keyValueDictionary2, value); }
        }
        public Dictionary<int, string> KeyValueDictionary3
        {
            get { return keyValueDictionary3; }
            set { Set(ref keyValueDictionary3, value); }
        }
        public Dictionary<int, string> KeyValueDictionary4
        {
            get { return keyValueDictionary4; }
            set { Set(ref keyValueDictionary4, value); }
        }

        /// <summary>
        /// Each Id binds the member to the backend control with that number. The W1 to W4 push
        /// buttons are Ids 10, 12, 14 and 16, the numbers that UebertrageDatenAusBackend presses.
        /// </summary>
        public CaptionMember DLG_211_PUSHBUTTON_WIP_END { get; } = new CaptionMember { Id = 1, Default = "" };
        public CaptionMember DLG_211_GROUPBOX_111 { get; } = new CaptionMember { Id = 3, Default = "" };
        public StringMember DLG_211_EDIT_STELLVERTR { get; } = new StringMember { Id = 4 };
        public CaptionMember DLG_211_GROUPBOX_88 { get; } = new CaptionMember { Id = 5, Default = "" };
        public StringMember DLG_211_EDIT_WIP_ZWECK3 { get; } = new StringMember { Id = 6 };
        public StringMember DLG_211_EDIT_WIP_ZWECK4 { get; } = new StringMember { Id = 7 };
        public CaptionMember DLG_211_GROUPBOX_89 { get; } = new CaptionMember { Id = 8, Default = "" };
        public StringMember DLG_211_EDIT_WIP_W1 { get; } = new StringMember { Id = 9 };
        public CaptionMember DLG_211_PUSHBUTTON_WIP_W1 { get; } = new CaptionMember { Id = 10, Default = "" };
        public StringMember DLG_211_EDIT_WIP_W2 { get; } = new StringMember { Id = 11 };
        public CaptionMember DLG_211_PUSHBUTTON_WIP_W2 { get; } = new CaptionMember { Id = 12, Default = "" };
        public StringMember DLG_211_EDIT_WIP_W3 { get; } = new StringMember { Id = 13 };
        public CaptionMember DLG_211_PUSHBUTTON_WIP_W3 { get; } = new CaptionMember { Id = 14, Default = "" };
        public StringMember DLG_211_EDIT_WIP_W4 { get; } = new StringMember { Id = 15 };
        public CaptionMember DLG_211_PUSHBUTTON_WIP_W4 { get; } = new CaptionMember { Id = 16, Default = "" };
        public StringMember DLG_211_TEXT_98 { get; } = new StringMember { Id = 17 };
        /// <summary>
        /// Its full entry list and its selected item are copied to the order as separate values,
        /// but only the selected item is written back on save.
        /// </summary>
        public SListMember DLG_211_LISTBUTTON_101 { get; } = new SListMember { Id = 18 };
        public StringMember DLG_211_TEXT_2a { get; } = new StringMember { Id = 19 };
        public StringMember DLG_211_EDIT_WIP_FAELLIG { get; } = new StringMember { Id = 20 };
        public CaptionMember DLG_211_PUSHBUTTON_DATUM_BEGINN { get; } = new CaptionMember { Id = 21, Default = "" };
        public StringMember DLG_211_EDIT_102 { get; } = new StringMember { Id = 22 };
        public CaptionMember DLG_211_PUSHBUTTON_DATUM_ENDE { get; } = new CaptionMember { Id = 23, Default = "" };
        public StringMember DLG_211_TEXT_103 { get; } = new StringMember { Id = 24 };
        public StringMember DLG_211_TEXT_NAE_FAELL { get; } = new StringMember { Id = 25 };
        public StringMember DLG_211_TEXT_2c { get; } = new StringMember { Id = 26 };
        public StringMember DLG_211_EDIT_WIP_REC1 { get; } = new StringMember { Id = 27 };
        public CaptionMember DLG_211_PUSHBUTTON_DATUM_RECHNUNG { get; } = new CaptionMember { Id = 28, Default = "" };
        public CaptionMember DLG_211_GROUPBOX_112 { get; } = new CaptionMember { Id = 29, Default = "" };
        public StringMember DLG_211_EDIT_WIP_WZUSATZ { get; } = new StringMember { Id = 30 };
        public CaptionMember DLG_211_PUSHBUTTON_GRUND { get; } = new CaptionMember { Id = 31, Default = "" };
        public CaptionMember DLG_211_GROUPBOX_90 { get; } = new CaptionMember { Id = 32, Default = "" };
        public StringMember DLG_211_EDIT_WIP_ORD1 { get; } = new StringMember { Id = 33 };
        public StringMember DLG_211_EDIT_WIP_ORD2 { get; } = new StringMember { Id = 34 };

        private const int DIALOG_NUMBER = 211;

        /// <summary>
        /// None of these is cleared anywhere. DatenUebertragen uses a new instance for every call,
        /// so each dictionary is filled only once.
        /// </summary>
        private Dictionary<int, string> keyValueDictionary1 = new Dictionary<int, string>();
        private Dictionary<int, string> keyValueDictionary2 = new Dictionary<int, string>();
        private Dictionary<int, string> keyValueDictionary3 = new Dictionary<int, string>();
        private Dictionary<int, string> keyValueDictionary4 = new Dictionary<int, string>();

        public Dlg211_AZV_WeisungsschluesselViewModel() : base("DLG211")
        {
        }

        public override void InitFromModel(string data = "")
        {
            base.InitFromModel("");
            // The base receives an empty string, and the caller's data goes only to the backend
            // call in CreateDialog.
            CreateDialog(data);
        }

        private void CreateDialog(string data)
        {
            CallBackend(DIALOG_NUMBER, delegate (CDatabaseNative db, nint win)
            {
                // nothing to do
            }, data);
            // Registering the callback lets backend notifications such as open_dlg_247 reach this
            // instance, which is how DLG_247_LBOX_WIP gets its contents.
            RegisterCustomCallback(CustomCallback);
        }

        public void CancelDialog()
        {
            // Used on the read path, after the values have been copied out to the order.
            PressBackendButton(2);
        }

        private void SaveDialog()
        {
            // Used on the save path, after UebertrageDatenZumBackend has filled the members.
            PressBackendButton(1);
        }

        private void UebertrageDatenAusBackend(InternationalPaymentOrderViewModel internationalPaymentOrderViewModel)
        {
            // Each W push button is pressed before its dictionary is filled, because
            // fillDictionary reads whatever list the latest open_dlg_247 callback left. The press
            // order 10, 12, 14, 16 matches dictionaries 1 to 4.
            PressBackendButton(10);

            fillDictionary(keyValueDictionary1);

            PressBackendButton(12);

            fillDictionary(keyValueDictionary2);

            PressBackendButton(14);

            fillDictionary(keyValueDictionary3);

            PressBackendButton(16);

            fillDictionary(keyValueDictionary4);

            // The order receives the same dictionary objects that were just filled.
            internationalPaymentOrderViewModel.KeyValueDictionary1 = KeyValueDictionary1;
            internationalPaymentOrderViewModel.KeyValueDictionary2 = KeyValueDictionary2;
            internationalPaymentOrderViewModel.KeyValueDictionary3 = KeyValueDictionary3;
            internationalPaymentOrderViewModel.KeyValueDictionary4 = KeyValueDictionary4;

            internationalPaymentOrderViewModel.DLG_211_EDIT_STELLVERTR = DLG_211_EDIT_STELLVERTR.Value;

            // Each stored value is the W field's code if the text parses and is a key of the
            // matching dictionary, and 0 otherwise. For example, W1 text "7" with 7 in dictionary
            // 1 gives 7, while "5" gives 0.
            internationalPaymentOrderViewModel.DLG_211_EDIT_WIP_W1 = setDictionarySelectedValue(KeyValueDictionary1, DLG_211_EDIT_WIP_W1.Value);
            internationalPaymentOrderViewModel.DLG_211_EDIT_WIP_W2 = setDictionarySelectedValue(KeyValueDictionary2, DLG_211_EDIT_WIP_W2.Value);
            internationalPaymentOrderViewModel.DLG_211_EDIT_WIP_W3 = setDictionarySelectedValue(KeyValueDictionary3, DLG_211_EDIT_WIP_W3.Value);
            internationalPaymentOrderViewModel.DLG_211_EDIT_WIP_W4 = setDictionarySelectedValue(KeyValueDictionary4, DLG_211_EDIT_WIP_W4.Value);

            internationalPaymentOrderViewModel.DLG_211_EDIT_WIP_FAELLIG = DLG_211_EDIT_WIP_FAELLIG.Value;

            internationalPaymentOrderViewModel.DLG_211_LISTBUTTON_101 = DLG_211_LISTBUTTON_101.AsEnumerable;
            internationalPaymentOrderViewModel.DLG_211_LISTBUTTON_101_SEL_ITEM = DLG_211_LISTBUTTON_101.SelectedItem;
            internationalPaymentOrderViewModel.DLG_211_EDIT_WIP_WZUSATZ = DLG_211_EDIT_WIP_WZUSATZ.Value;

            // The begin date comes from the TEXT_NAE_FAELL member. TryParse uses the current
            // culture, and on failure the order keeps its previous DLG_211_EDIT_BEGINN and a
            // warning is logged.
            if (!string.IsNullOrEmpty(DLG_211_TEXT_NAE_FAELL.Value))
            {
                if (System.DateTime.TryParse(DLG_211_TEXT_NAE_FAELL.Value, out var begin))
                {
                    internationalPaymentOrderViewModel.DLG_211_EDIT_BEGINN = begin;
                }
                else
                {
                    Log.Warn($"Invalid DateTime for AZV payment order begin date: \"{DLG_211_TEXT_NAE_FAELL.Value}\"");
                }
            }

            // The end date is taken only when both the TEXT_103 text and the EDIT_102 field are
            // non-empty; an unparsable value is logged and leaves the order's end date unchanged.
            if (!string.IsNullOrEmpty(DLG_211_TEXT_103.Value) && !string.IsNullOrEmpty(DLG_211_EDIT_102.Value))
            {
                if (System.DateTime.TryParse(DLG_211_EDIT_102.Value, out var weisungEnde))
                {
                    internationalPaymentOrderViewModel.DLG_211_EDIT_ENDE = weisungEnde;
                }
                else
                {
                    Log.Warn($"Invalid DateTime for AZV payment order end date: \"{DLG_211_EDIT_102.Value}\"");
                }
            }
        }

        /// <summary>
        /// Returns the key if allowed, else 0. Empty or non-numeric text also gives 0.
        /// </summary>
        private int setDictionarySelectedValue(Dictionary<int, string> dic, string value)
        {
            // For example, "12" gives 12 when key 12 is present. "12" without that key, "x" or ""
            // all give 0.
            if (!int.TryParse(value, out int key))
                return 0;
            if (dic.ContainsKey(key))
                return key;
            else
                return 0;
        }

        /// <summary>
        /// Adds one entry for each listed code that has a caption case, so the dictionary holds
        /// only codes the backend's current list offers.
        /// </summary>
        private void fillDictionary(Dictionary<int, string> dic)
        {
            foreach(string value in dlg_247_LBOX_WIP)
            {
                // Only the text before the first '/' is used. For example, "4 / text" splits to "4
                // ", which trims to "4" and adds key 4 with caption CB_ITEM_04.
                string[] split = value.Split('/');
                // int.Parse throws on a non-numeric prefix, and Add throws if a code appears twice
                // in the list. Codes without a case, such as 5, are skipped.
                switch(int.Parse(split[0].Trim()))
                {
                    case 0:
                        dic.Add(0, Captions.InternationalPaymentOrder_CB_ITEM_00);
                        break;
                    case 2:
                        dic.Add(2, Captions.InternationalPaymentOrder_CB_ITEM_02);
                        break;
                    case 4:
                        dic.Add(4, Captions.InternationalPaymentOrder_CB_ITEM_04);
                        break;
                    case 6:
                        dic.Add(6, Captions.InternationalPaymentOrder_CB_ITEM_06);
                        break;
                    case 7:
                        dic.Add(7, Captions.InternationalPaymentOrder_CB_ITEM_07);
                        break;
                    case 9:
                        dic.Add(9, Captions.InternationalPaymentOrder_CB_ITEM_09);
                        break;
                    case 10:
                        dic.Add(10, Captions.InternationalPaymentOrder_CB_ITEM_10);
                        break;
                    case 11:
                        dic.Add(11, Captions.InternationalPaymentOrder_CB_ITEM_11);
                        break;
                    case 12:
                        dic.Add(12, Captions.InternationalPaymentOrder_CB_ITEM_12);
                        break;
                    case 91:
                        dic.Add(91, Captions.InternationalPaymentOrder_CB_ITEM_91);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the order's values into the dialog members; the caller then presses button 1
        /// through SaveDialog.
        /// </summary>
        private void UebertrageDatenZumBackend(InternationalPaymentOrderViewModel internationalPaymentOrderViewModel)
        {
            DLG_211_EDIT_STELLVERTR.Value = internationalPaymentOrderViewModel.DLG_211_EDIT_STELLVERTR;
            // Codes are written as plain integers, so 4 becomes "4", the same form that
            // setDictionarySelectedValue parses on the read path.
            DLG_211_EDIT_WIP_W1.Value = internationalPaymentOrderViewModel.DLG_211_EDIT_WIP_W1.ToString();
            DLG_211_EDIT_WIP_W2.Value = internationalPaymentOrderViewModel.DLG_211_EDIT_WIP_W2.ToString();
            DLG_211_EDIT_WIP_W3.Value = internationalPaymentOrderViewModel.DLG_211_EDIT_WIP_W3.ToString();
            DLG_211_EDIT_WIP_W4.Value = internationalPaymentOrderViewModel.DLG_211_EDIT_WIP_W4.ToString();
            DLG_211_EDIT_WIP_FAELLIG.Value = internationalPaymentOrderViewModel.DLG_211_EDIT_WIP_FAELLIG;
            DLG_211_LISTBUTTON_101.SelectedItem = internationalPaymentOrderViewModel.DLG_211_LISTBUTTON_101_SEL_ITEM;
            DLG_211_EDIT_WIP_WZUSATZ.Value = internationalPaymentOrderViewModel.DLG_211_EDIT_WIP_WZUSATZ;
            // Dates are written as two-digit day, month and year separated by dots. The end date
            // is written only while the order's IsDateRangeVisible is true; otherwise EDIT_102 is
            // left as it is.
            DLG_211_TEXT_NAE_FAELL.Value = internationalPaymentOrderViewModel.DLG_211_EDIT_BEGINN.ToString("dd.MM.yy");
            if (internationalPaymentOrderViewModel.IsDateRangeVisible)
                DLG_211_EDIT_102.Value = internationalPaymentOrderViewModel.DLG_211_EDIT_ENDE.ToString("dd.MM.yy");
        }

        public static void DatenUebertragen(InternationalPaymentOrderViewModel internationalPaymentOrderViewModel, InternationalPaymentOrderViewModel.Modus modus, string data)
        {
            // A new instance for each call means the dictionaries are empty before they are
            // filled.
            Dlg211_AZV_WeisungsschluesselViewModel dlg211ViewModel = new Dlg211_AZV_WeisungsschluesselViewModel();
            dlg211ViewModel.InitFromModel(data);

            // Only SPEICHERN writes into the backend dialog; every other mode reads from it.
            if (modus == InternationalPaymentOrderViewModel.Modus.SPEICHERN)
            {
                dlg211ViewModel.UebertrageDatenZumBackend(internationalPaymentOrderViewModel);
                dlg211ViewModel.SaveDialog();
            }
            else
            {
                dlg211ViewModel.UebertrageDatenAusBackend(internationalPaymentOrderViewModel);
                dlg211ViewModel.CancelDialog();
            }
            dlg211ViewModel.Close();
        }

        private string CustomCallback(string s, string data)
        {
            // open_dlg_247 passes this instance to the Dlg247 view model, which replaces
            // DLG_247_LBOX_WIP. afterdestroy and unknown names are ignored, and every case returns
            // "0:".
            switch (s)
            {
                case "open_dlg_247":
                    Dlg247_AZV_WeisungsschluesselListViewModel.DatenUebertragen(this, data);
                    break;
                case "afterdestroy":
                default:
                    break;
            }
            return "0:";
        }

        private void PressBackendButton(int buttonId)
        {
            // The result of dlg_button is discarded, so the callers of this helper get no success
            // indication.
            CallBackend(DIALOG_NUMBER, delegate (CDatabaseNative db, nint win)
            {
                db.dlg_button(win, buttonId);
            });
        }
    }
}
