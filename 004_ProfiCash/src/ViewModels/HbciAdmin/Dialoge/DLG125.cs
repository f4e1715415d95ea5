using System;

using System.Collections.Generic;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.HbciAdmin.Dialoge
{
    /// <summary>
    /// One row of the TAN media list. AsString keeps the raw backend line so that row can be
    /// selected again.
    /// </summary>
    public class TanMedium
    {
        public string Art { get; set; }
        public string Status { get; set; }
        public string Nummer { get; set; }
        public string Folgenummer { get; set; }
        public string Bezeichnung { get; set; }
        public string AsString { get; set; }
    }
    
    /// <summary>
    /// TANMedien-Verwaltung
    /// </summary>
    public class DLG125 : ProfiCash.ViewModels.Base.BackendViewModel
    {
        /// <summary>
        /// Returns the live list itself, not a copy. It is refilled in place each time the stock is
        /// fetched.
        /// </summary>
        public List<TanMedium> TanMedienList()
        {
            return tanMedienList;
        }
        /// <summary> //@fld PUSHBUTTON_ABBR
        /// Tagbezeichnung: 
        /// Abbrechen
        /// </summary>
        public CaptionMember DLG_CANCEL { get; } = new CaptionMember {Id = 2}; //@fld PUSHBUTTON_ABBR

        /// <summary> //@fld PUSHBUTTON_HOLEN
        /// Tagbezeichnung: 
        /// Abholen-Button
        /// </summary>
        public CaptionMember DLG_125_PUSHBUTTON_HOLEN { get;} = new CaptionMember { Id = 1, Default = ""};
        
        /// <summary> //@fld PUSHBUTTON_LOE
        /// Tagbezeichnung: 
        /// Entfernen
        /// </summary>
        public CaptionMember DLG_125_PUSHBUTTON_LOE { get;} = new CaptionMember { Id = 5, Default = ""};
        
        /// <summary> //@fld PUSHBUTTON_UMMELDEN
        /// Tagbezeichnung: 
        /// aktivieren
        /// </summary>
        public CaptionMember DLG_125_PUSHBUTTON_UMMELDEN { get;} = new CaptionMember { Id = 6, Default = ""};
        
        /// <summary> //@fld PUSHBUTTON_SYN
        /// Tagbezeichnung: 
        /// synchronisieren
        /// </summary>
        public CaptionMember DLG_125_PUSHBUTTON_SYN { get;} = new CaptionMember { Id = 7, Default = ""};
        
        /// <summary> //@fld PUSHBUTTON_MTA
        /// Tagbezeichnung: 
        /// MTA ändern
        /// </summary>
        public CaptionMember DLG_125_PUSHBUTTON_MTA { get;} = new CaptionMember { Id = 8, Default = ""};
        
        /// <summary> //@fld LBOX_MEDIEN
        /// Tagbezeichnung: 
        /// Medienliste
        /// type: native Listview
        /// complex <br/>
        /// column 0: Art<br/>
        /// column 1: Status<br/>
        /// column 2: Nummer<br/>
        /// column 3: Folgenummer<br/>
        /// column 4: MTA<br/>
        /// column 5: Bezeichnung<br/>
        /// </summary>
        public SListMember DLG_125_LBOX_MEDIEN { get; } = new SListMember {Id = 3};
        /// <summary> //@fld GROUPBOX_15
        /// Tagbezeichnung: 
        /// Box mit TAN-Medium-Kopfzeilen
        /// </summary>
        public StringMember DLG_125_GROUPBOX_15 { get; } = new StringMember {Id = 4};
        /// <summary> //@fld TEXT_14
        /// Tagbezeichnung: 
        /// Details-Text
        /// </summary>
        public StringMember DLG_125_TEXT_14 { get; } = new StringMember {Id = 9};
        /// <summary> //@fld TEXT_20
        /// Tagbezeichnung: 
        /// Art:
        /// </summary>
        public StringMember DLG_125_TEXT_20 { get; } = new StringMember {Id = 10};
        /// <summary> //@fld TEXT_21
        /// Tagbezeichnung: 
        /// Status:
        /// </summary>
        public StringMember DLG_125_TEXT_21 { get; } = new StringMember {Id = 11};
        /// <summary> //@fld TEXT_22
        /// Tagbezeichnung: 
        /// Kartennummer:
        /// </summary>
        public StringMember DLG_125_TEXT_22 { get; } = new StringMember {Id = 12};
        /// <summary> //@fld TEXT_23
        /// Tagbezeichnung: 
        /// Folgenummer:
        /// </summary>
        public StringMember DLG_125_TEXT_23 { get; } = new StringMember {Id = 13};
        /// <summary> //@fld TEXT_24
        /// Tagbezeichnung: 
        /// Bezeichnung:
        /// </summary>
        public StringMember DLG_125_TEXT_24 { get; } = new StringMember {Id = 14};

        /// <summary>
        /// Dialog number used to route every backend call to dialog 125.
        /// </summary>
        private static int DLGNUM = 125;
        /// <summary>
        /// Creates this instance.
        /// </summary>
        public DLG125(string data) : base("DLG125")
        {
            InitFromModel("");
            // The callback must be registered before CREATE, so that callbacks raised while the
            // dialog opens are handled.
            RegisterCustomCallback(CustomCallback);
            CREATE(data);
        }

        private List<TanMedium> tanMedienList = new List<TanMedium>();
        /// <summary>
        /// Beenden
        /// </summary>
        public int Close()
        {
            return this.CallBackend(DLGNUM, (db, win) => { db.dlg_button(win, 2); }, "", false);
        }

        public void SelectTanMedium(TanMedium tm)
        {
            // Selection is made by matching the raw row text. Only an unchanged AsString from the
            // current list matches.
            DLG_125_LBOX_MEDIEN.SelectedItem = tm.AsString;
            // Selects the row in the backend through the list control's id, 3.
            LBOX_MEDIEN();
        }

        // private
        private void CREATE(string data)
        {
            CallBackend(DLGNUM,
                        (db, win) => { },
                        data,
                        false);
        }

        // eigene Zusatzfunktion
        /// <summary>
        /// Die Beenden-Funktion bewirkt das das Fenster geschlossen wird.
        /// </summary>
        public void BEENDEN()
        {
            CallBackend(DLGNUM, (db, win) => { db.dlg_button(win, 2); }, "", false);
            base.Close();
        }

        // Manager Function of CONTROL 3
        /// <summary>
        /// Lbox_Mediens this instance.
        /// </summary>
        public void LBOX_MEDIEN()
        {
            CallBackend(DLGNUM, (db, win) => { db.dlg_button(win, 3); }, "", false);
        }
        
        public event EventHandler TanMedienBestandAbgeholt;
        private void tanMedienBestandAbgeholt()
        {
            if (TanMedienBestandAbgeholt != null)
            {
                TanMedienBestandAbgeholt.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// The backend calls back by name. "BestandAbholen" reloads the media list; every other
        /// name opens navigation and data transfer.
        /// </summary>
        private string CustomCallback(string s, string data)
        {
            if (s == "BestandAbholen")
            {
                // Rows are rebuilt from the list box contents. The refill replaces the rows
                // instead of adding to them.
                tanMedienList.Clear();
                foreach (var item in DLG_125_LBOX_MEDIEN.AsEnumerable)
                {
                    // Art	Status	Nummer	Folgenummer	Bezeichnung
                    var itemArray = item.Split('\t');
                    TanMedium tm = new TanMedium();
                    tm.Art = itemArray[0];
                    tm.Status = itemArray[1];
                    tm.Nummer = itemArray[2];
                    tm.Folgenummer = itemArray[3];
                    tm.Bezeichnung = itemArray[4];
                    tm.AsString = item;
                    tanMedienList.Add(tm);
                }
                // Subscribers are notified only after the whole list has been rebuilt.
                tanMedienBestandAbgeholt();
            }
            else
            {
                DataTransferViewModel.OpenNavAndDatatransfer(this, s, data);
            }

            // The same reply is returned to the backend for every callback name.
            return "0:";
        }

        /// <summary>
        /// Buttons 1 and 5 to 8 are the ids of the matching CaptionMember fields above.
        /// </summary>
        public void BestandAbholen()
        {
            CallBackend(DLGNUM, (db, win) => { db.dlg_button(win, 1); }, "", false);
        }
        public void Deaktivieren()
        {
            CallBackend(DLGNUM, (db, win) => { db.dlg_button(win, 5); }, "", false);
        }
        public void Ummelden()
        {
            CallBackend(DLGNUM, (db, win) => { db.dlg_button(win, 6); }, "", false);
        }
        public void Synchronisieren()
        {
            CallBackend(DLGNUM, (db, win) => { db.dlg_button(win, 7); }, "", false);
        }
        public void BezeichnungAendern()
        {
            CallBackend(DLGNUM, (db, win) => { db.dlg_button(win, 8); }, "", false);
        }

    }
}
