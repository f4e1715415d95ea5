/*
 * Drives a pick-list dialog over a native DOC_PICKLIST record. InitFromPicklist stores the record
 * and sets label and checkbox visibility from its mode and tag. It then parses the native string
 * list into PickList, takes the preselection into SelectionList, and builds the grid columns. Each
 * list entry is a tab-separated key split into the Section fields of a PickListItem. On OK the
 * selection is joined back with tabs into a new native list whose values are the rows' PickList
 * positions, date and checkbox state go into the record and the configuration, and ok becomes 1;
 * cancel and close leave ok at 0.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using DatabaseNative;
using DatabaseWrapper;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Datatypes;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Resolved as IPicklistDialogViewModel through the factory registration. One instance serves
    /// one dialog, because InitFromPicklist only adds to PickList and SelectionList and never
    /// clears them. The commands and helpers read DocPickList, so InitFromPicklist must run first.
    /// </summary>
    [IoCRegistration(typeof(IPicklistDialogViewModel), IoCInstantiationType.Factory)]
    public class PicklistDialogViewModel : DockingViewModel, IPicklistDialogViewModel
    {
        #region constant declarations

        /// <summary>
        /// Compared with lbox_ctl_id; only this value turns on multi-selection.
        /// </summary>
        private const int DLG_158_LBOX_MULTIPLE = 4;

        /// <summary>
        /// Tag value that brings up the date and bank checkboxes; ExecuteOkCommand tests the same
        /// value as the literal 2.
        /// </summary>
        private const int SEPA = 2;

        /// <summary>
        /// Tag value that fills label slots 0 and 1 with the account-file text.
        /// </summary>
        private const int STA = 6;

        /// <summary>
        /// Mode value that fills all three label slots with the new-account text.
        /// </summary>
        private const int NEW_KTO = 1;

        /// <summary>
        /// Shown in label slot 0 only when tag is 1362.
        /// </summary>
        private const string DLG_158_KTO_LABEL2 = "Bitte beachten Sie, dass in einen SEPA-Auftrag maximal 140 Zeichen Verwendungszweck übernommen werden können!";

        private const string DLG_158_KTO_LABEL3 = "";

        #endregion

        #region Properties

        /// <summary>
        /// Native record given to InitFromPicklist; its ok, slist, index, datum and bankverwaltet
        /// fields are rewritten here as the dialog's result.
        /// </summary>
        private DOC_PICKLIST DocPickList;

        private readonly IConfigurationService configService;

        /// <summary>
        /// Built once by CreateColumns; each FieldName is the name of a Section property of
        /// PickListItem.
        /// </summary>
        public ObservableCollection<Column> Columns { get; private set; }

        /// <summary>
        /// Three label slots; only slot 0 decides LabelAreaVisible.
        /// </summary>
        public bool[] LabelVisible { get; private set; } = new bool[3];
        public string[] LabelContent { get; private set; } = { string.Empty, string.Empty, string.Empty };
        public bool LabelAreaVisible { get; private set; }

        /// <summary>
        /// True only for the SEPA tag and 1362.
        /// </summary>
        public bool ControlAreaVisible { get; private set; }

        /// <summary>
        /// Every row parsed from the native list, in list order; these positions become the values
        /// written back on OK.
        /// </summary>
        public ObservableCollection<PickListItem> PickList { get; set; } = new ObservableCollection<PickListItem>();

        /// <summary>
        /// Rows the user has selected, preloaded from slist_old or from index during
        /// initialization.
        /// </summary>
        public ObservableCollection<PickListItem> SelectionList { get; set; } = new ObservableCollection<PickListItem>();

        public bool ChangeDateVisible { get; private set; }
        /// <summary>
        /// Shown only when the native version check returns 1, and only for the SEPA tag and 1362.
        /// </summary>
        public bool BankManagedVisible { get; private set; }

        /// <summary>
        /// Start value comes from ReadIniValues; WriteIniValues stores it back on OK.
        /// </summary>
        public bool ChangeDateChecked { get; set; }
        public bool BankManagedChecked { get; set; }

        /// <summary>
        /// Focused row; its PickList position is returned as DocPickList.index, or -1 when it is
        /// null.
        /// </summary>
        public PickListItem CurrentItem { get; set; }

        public bool IsMultiSelectAllowed { get; set; }

        public int ButtonPressed { get; private set; }

        /// <summary>
        /// Set to true on OK, cancel and close alike, so only DocPickList.ok shows whether the user
        /// confirmed.
        /// </summary>
        public bool PickSuccess { get; private set; }

        /// <summary>
        /// Defaults to the moment the view model is created; copied into datum only when
        /// ChangeDateChecked is set on OK.
        /// </summary>
        public DateTime ExecutioneDate { get; set; } = DateTime.Now;

        #endregion



        /// <summary>
        /// The base receives a new Guid per instance and an empty string; configService is later
        /// used to read and write the D158 settings.
        /// </summary>
        public PicklistDialogViewModel(IConfigurationService configService)
            : base(Guid.NewGuid(), string.Empty)
        {
            this.configService = configService;
        }

        public void InitFromPicklist(DOC_PICKLIST picklist)
        {
            DocPickList = picklist;
            // Cleared so the record reads as not confirmed unless ExecuteOkCommand later sets it
            // to 1.
            DocPickList.ok = 0;
            picklist.chg_datum = 1;

            // Example: lbox_ctl_id 4 allows multi-select; any other value allows one row.
            IsMultiSelectAllowed = DocPickList.lbox_ctl_id == DLG_158_LBOX_MULTIPLE;

            // The label blocks run in order, and later blocks overwrite earlier slots. With mode
            // NEW_KTO and tag STA, slots 0 and 1 show the STA text while slot 2 keeps the
            // new-account text.
            if (DocPickList.mode == NEW_KTO)
            {
                LabelContent[0] =
                    "Es wurden neue, in Profi cash noch nicht angelegte Konten zurückgemeldet. Bitte markieren Sie die Konten, die neu angelegt werden sollen. Mit der Neuanlage werden für diese Konten automatisch Umsatzabfrage-Jobs erstellt.";
                LabelVisible[0] = true;
                LabelContent[1] =
                    "Lassen Sie sich vom Anwender 'master' Berechtigungen für diese Konten zuordnen.";
                LabelVisible[1] = true;
                LabelContent[2] =
                    "Diese automatische Anzeige neuer Konten kann unter 'HBCI Verwaltung' deaktiviert werden.";
                LabelVisible[2] = true;
            }

            if (DocPickList.tag == STA)
            {
                LabelContent[0] =
                    "Die Angabe eines Kontos ist nur für den Fall relevant, dass die CAMT / STA - Datei keine Kontoverbindungen enthält. Sind in der STA-Datei Kontoverbindungen hinterlegt, so werden die Umsatzdaten auf diese Konten eingelesen.";
                LabelVisible[0] = true;
                LabelContent[1] =
                    "Nicht vorhandene Konten werden automatisch angelegt.";
                LabelVisible[1] = true;
            }

            // Both tags get the checkbox area. The checkbox start state is read from the
            // configuration before the visibility flags are set.
            if (DocPickList.tag == SEPA || DocPickList.tag == 1362)
            {
                ReadIniValues();

                // Replaces slot 0 even if the NEW_KTO block already wrote it.
                if (DocPickList.tag == 1362)
                {
                    LabelContent[0] = DLG_158_KTO_LABEL2;
                    LabelVisible[0] = true;
                }

                ChangeDateVisible = true;

                var nativeDatabase = new CDatabaseNative();

                // Any return value other than 1 leaves the bank checkbox hidden.
                if (nativeDatabase.gad_version_check(2) == 1)
                {
                    BankManagedVisible = true;
                }

                ControlAreaVisible = true;

            }

            // Each block that fills a label also fills slot 0. For tag SEPA without mode NEW_KTO,
            // no label is set, so the label area stays hidden while the control area shows.
            LabelAreaVisible = LabelVisible[0];

            SListToObservableCollection();

            // Runs after parsing; for more than seven counted tab stops it throws after PickList
            // and SelectionList are already filled.
            CreateColumns();
        }

        /// <summary>
        /// Copies the native list into PickList and picks the starting selection, from slist_old
        /// when present and otherwise from index. First() returning false leaves PickList empty.
        /// MapSListToObservableCollection continues from the entry First() positioned.
        /// </summary>
        private void SListToObservableCollection()
        {
            // The wrapper gets false as its second argument and is disposed at the end of the
            // block, after kto_vorbeleg has used its handle.
            using (var csList = new CSList(DocPickList.slist, false))
            {
                if (csList.First())
                {
                    MapSListToObservableCollection(csList, PickList);
                }

                // A previous selection takes precedence, and in that branch index is ignored and
                // CurrentItem stays unset. Its rows are new PickListItem instances rather than
                // those in PickList, so PickList.IndexOf gives -1 for them on OK unless the view
                // replaces them.
                if (DocPickList.slist_old != IntPtr.Zero)
                {
                    using (var csListOld = new CSList(DocPickList.slist_old, false))
                    {
                        if (csListOld.First())
                        {
                            MapSListToObservableCollection(csListOld, SelectionList);
                        }
                    }
                }
                else
                {
                    int rc = 0;

                    // Tag 0 skips the native call; otherwise kto_vorbeleg receives the tag and the
                    // handle taken from csList.
                    if (DocPickList.tag != 0)
                    {
                        var nativeDatabase = new CDatabaseNative();
                        rc = nativeDatabase.kto_vorbeleg(DocPickList.tag, 1, IntPtr.Zero, csList.GetSList());
                    }

                    // Index -1 selects every row. Index 2 with five rows selects only the third
                    // row. Any other index outside 0 to Count-1 selects nothing.
                    if (DocPickList.index == -1)
                    {
                        foreach (var item in PickList)
                        {
                            SelectionList.Add(item);
                        }
                    }
                    else
                    {
                        if (DocPickList.index >= 0 && DocPickList.index < PickList.Count)
                        {
                            SelectionList.Add(PickList[DocPickList.index]);
                        }
                    }

                    // ElementAtOrDefault returns null for -1 or an out-of-range index, so then no
                    // row is focused.
                    CurrentItem = PickList.ElementAtOrDefault(DocPickList.index);
                }
            }

            // The record stops pointing at the input list. ObservableCollectionToSList assigns a
            // newly built list on OK, while cancel leaves slist at zero.
            DocPickList.slist = IntPtr.Zero;
        }

        /// <summary>
        /// The column count is one more than the number of TabStops entries strictly between 0 and
        /// 100. TabStops 30, 60, 0, 150 count 2 and give three columns, Section0 to Section2,
        /// headed 1. to 3. Spalte. Rows are split by AnzTabStops instead, so when the two counts
        /// differ, the columns and the filled Section fields do not line up.
        /// </summary>
        private void CreateColumns()
        {
            switch (DocPickList.TabStops.Where(n => n > 0 && n < 100).Count())
            {
                case 0:
                    Columns = new ObservableCollection<Column>
                    {
                        new Column
                        {
                            FieldName = "Section0",
                            Header = "1. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        }
                    };
                    break;
                case 1:
                    Columns = new ObservableCollection<Column>
                    {
                        new Column
                        {
                            FieldName = "Section0",
                            Header = "1. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section1",
                            Header = "2. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        }
                    };
                    break;
                case 2:
                    Columns = new ObservableCollection<Column>
                    {
                        new Column
                        {
                            FieldName = "Section0",
                            Header = "1. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section1",
                            Header = "2. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section2",
                            Header = "3. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        }
                    };
                    break;
                case 3:
                    Columns = new ObservableCollection<Column>
                    {
                        new Column
                        {
                            FieldName = "Section0",
                            Header = "1. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section1",
                            Header = "2. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section2",
                            Header = "3. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section3",
                            Header = "4. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        }
                    };
                    break;
                case 4:
                    Columns = new ObservableCollection<Column>
                    {
                        new Column
                        {
                            FieldName = "Section0",
                            Header = "1. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section1",
                            Header = "2. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section2",
                            Header = "3. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section3",
                            Header = "4. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section4",
                            Header = "5. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        }
                    };
                    break;
                case 5:
                    Columns = new ObservableCollection<Column>
                    {
                        new Column
                        {
                            FieldName = "Section0",
                            Header = "1. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section1",
                            Header = "2. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section2",
                            Header = "3. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section3",
                            Header = "4. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section4",
                            Header = "5. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section5",
                            Header = "6. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        }
                    };
                    break;
                case 6:
                    Columns = new ObservableCollection<Column>
                    {
                        new Column
                        {
                            FieldName = "Section0",
                            Header = "1. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section1",
                            Header = "2. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section2",
                            Header = "3. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section3",
                            Header = "4. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section4",
                            Header = "5. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section5",
                            Header = "6. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section6",
                            Header = "7. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        }
                    };
                    break;
                case 7:
                    Columns = new ObservableCollection<Column>
                    {
                        new Column
                        {
                            FieldName = "Section0",
                            Header = "1. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section1",
                            Header = "2. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section2",
                            Header = "3. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section3",
                            Header = "4. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section4",
                            Header = "5. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section5",
                            Header = "6. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section6",
                            Header = "7. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        },
                        new Column
                        {
                            FieldName = "Section7",
                            Header = "8. Spalte",
                            ShowInColumnChooser = true,
                            Visible = true
                        }
                    };
                    break;
                default:
                    // A count cannot be negative, so only counts above seven reach this branch.
                    throw new ArgumentOutOfRangeException("AnzTabStops is greater than seven.", innerException: null);
            }
        }

        /// <summary>
        /// Rebuilds the native result list from SelectionList. Each row's first AnzTabStops+1
        /// Section fields are joined with tabs as the key, and its PickList position is the value.
        /// Example: AnzTabStops 1, Section0 A and Section1 B at PickList position 3 add key A\tB
        /// with value 3. A null Section concatenates as empty text.
        /// </summary>
        private void ObservableCollectionToSList()
        {
            // CSList(true) starts a new list; GetSList hands its handle to the record before the
            // using block disposes the wrapper.
            using (var csList = new CSList(true))
            {
                // One builder is reused across rows and cleared after each Add, so keys never run
                // together.
                var sb = new StringBuilder();

                for (int i = 0; i < SelectionList.Count; i++)
                {
                    // Read on every row. A value outside 0 to 7 throws on the first row, and an
                    // empty selection never reaches this switch.
                    switch (DocPickList.AnzTabStops)
                    {
                        case 0:
                            sb.Append(SelectionList[i].Section0 + "");
                            break;
                        case 1:
                            sb.Append(SelectionList[i].Section0 + "\t" + SelectionList[i].Section1);
                            break;
                        case 2:
                            sb.Append(SelectionList[i].Section0 + "\t" + SelectionList[i].Section1 + "\t" + SelectionList[i].Section2);
                            break;
                        case 3:
                            sb.Append(SelectionList[i].Section0 + "\t" + SelectionList[i].Section1 + "\t" + SelectionList[i].Section2 + "\t" + SelectionList[i].Section3);
                            break;
                        case 4:
                            sb.Append(SelectionList[i].Section0 + "\t" + SelectionList[i].Section1 + "\t" + SelectionList[i].Section2 + "\t" + SelectionList[i].Section3 + "\t" + SelectionList[i].Section4);
                            break;
                        case 5:
                            sb.Append(SelectionList[i].Section0 + "\t" + SelectionList[i].Section1 + "\t" + SelectionList[i].Section2 + "\t" + SelectionList[i].Section3 + "\t" + SelectionList[i].Section4 + "\t" + SelectionList[i].Section5);
                            break;
                        case 6:
                            sb.Append(SelectionList[i].Section0 + "\t" + SelectionList[i].Section1 + "\t" + SelectionList[i].Section2 + "\t" + SelectionList[i].Section3 + "\t" + SelectionList[i].Section4 + "\t" + SelectionList[i].Section5 + "\t" + SelectionList[i].Section6);
                            break;
                        case 7:
                            sb.Append(SelectionList[i].Section0 + "\t" + SelectionList[i].Section1 + "\t" + SelectionList[i].Section2 + "\t" + SelectionList[i].Section3 + "\t" + SelectionList[i].Section4 + "\t" + SelectionList[i].Section5 + "\t" + SelectionList[i].Section6 + "\t" + SelectionList[i].Section7);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("AnzTabStops is greater than seven.", innerException: null);
                    }

                    // PickListItem does not override equality, so IndexOf compares references, and
                    // a row not held in PickList gets -1.
                    csList.Add(sb.ToString(), PickList.IndexOf(SelectionList[i]));

                    sb.Clear();
                }


                // Assigned only after every row is added; index becomes -1 when CurrentItem is
                // null.
                DocPickList.slist = csList.GetSList();
                DocPickList.index = PickList.IndexOf(CurrentItem);
            }
        }

        /// <summary>
        /// Appends one PickListItem per list entry, starting at the entry the caller positioned
        /// with First() and advancing until Next() returns false. Each key is split on tabs, and
        /// the first AnzTabStops+1 parts fill Section0 onward; extra parts are ignored.
        /// </summary>
        private void MapSListToObservableCollection(CSList slist, ObservableCollection<PickListItem> collection)
        {
            try
            {
                // The same tab character ObservableCollectionToSList joins with, so keys split
                // here and rebuilt there match field for field.
                var delimiter = new[] { '\t' };

                if (slist != null)
                {
                    do
                    {
                        var key = slist.GetKey();
                        var pickListRow = key.Split(delimiter);

                        // A key with fewer than AnzTabStops+1 parts throws
                        // IndexOutOfRangeException, for example a key with no tab when AnzTabStops
                        // is 1.
                        switch (DocPickList.AnzTabStops)
                        {
                            case 0:
                                collection.Add(new PickListItem { Section0 = pickListRow[0] });
                                break;
                            case 1:
                                collection.Add(new PickListItem { Section0 = pickListRow[0], Section1 = pickListRow[1] });
                                break;
                            case 2:
                                collection.Add(new PickListItem { Section0 = pickListRow[0], Section1 = pickListRow[1], Section2 = pickListRow[2] });
                                break;
                            case 3:
                                collection.Add(new PickListItem { Section0 = pickListRow[0], Section1 = pickListRow[1], Section2 = pickListRow[2], Section3 = pickListRow[3] });
                                break;
                            case 4:
                                collection.Add(new PickListItem { Section0 = pickListRow[0], Section1 = pickListRow[1], Section2 = pickListRow[2], Section3 = pickListRow[3], Section4 = pickListRow[4] });
                                break;
                            case 5:
                                collection.Add(new PickListItem { Section0 = pickListRow[0], Section1 = pickListRow[1], Section2 = pickListRow[2], Section3 = pickListRow[3], Section4 = pickListRow[4], Section5 = pickListRow[5] });
                                break;
                            case 6:
                                collection.Add(new PickListItem { Section0 = pickListRow[0], Section1 = pickListRow[1], Section2 = pickListRow[2], Section3 = pickListRow[3], Section4 = pickListRow[4], Section5 = pickListRow[5], Section6 = pickListRow[6] });
                                break;
                            case 7:
                                collection.Add(new PickListItem { Section0 = pickListRow[0], Section1 = pickListRow[1], Section2 = pickListRow[2], Section3 = pickListRow[3], Section4 = pickListRow[4], Section5 = pickListRow[5], Section6 = pickListRow[6], Section7 = pickListRow[7] });
                                break;
                            default:
                                throw new ArgumentOutOfRangeException("AnzTabStops is greater than seven.", innerException: null);
                        }
                    } while (slist.Next());
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a short key or AnzTabStops above seven, is logged and
                // ends the walk. Rows added before it stay in the collection and nothing
                // propagates to InitFromPicklist.
                Log.Info(ex);
            }
        }

        /// <summary>
        /// Checkbox start state comes from section D158 of the ProfiCash configuration; only a
        /// stored 1 means checked.
        /// </summary>
        private void ReadIniValues()
        {
            ChangeDateChecked = configService.GetValue<int>("ausdatum_aendern", "D158", ConfigFile.ProfiCash) == 1;
            BankManagedChecked = configService.GetValue<int>("bankverwaltet", "D158", ConfigFile.ProfiCash) == 1;
        }

        /// <summary>
        /// Stores each checkbox as 1 or 0 under the keys ReadIniValues reads; called only from the
        /// OK path for the SEPA tag and 1362.
        /// </summary>
        private void WriteIniValues()
        {
            configService.SetValue<int>("ausdatum_aendern", ChangeDateChecked ? 1 : 0, "D158", ConfigFile.ProfiCash);
            configService.SetValue<int>("bankverwaltet", BankManagedChecked ? 1 : 0, "D158", ConfigFile.ProfiCash);
        }

        #region RowDoubleClickCommand
        private ICommand rowDoubleClickCommand;

        /// <summary>
        /// Created on first access and then reused; a double-click on a row confirms exactly like
        /// OK.
        /// </summary>
        public ICommand RowDoubleClickCommand
        {
            get
            {
                return rowDoubleClickCommand ?? (rowDoubleClickCommand = new DelegateCommand(OnRowDoubleClick));
            }
        }

        private void OnRowDoubleClick()
        {
            ExecuteOkCommand();
        }
        #endregion

        /// <summary>
        /// Order matters: date, bank flag and settings are written first, then the selection list,
        /// and only then is ok set to 1 before the dialog closes.
        /// </summary>
        protected override void ExecuteOkCommand()
        {
            if (DocPickList.tag == 2 || DocPickList.tag == 1362)
            {
                if (ChangeDateChecked)
                {
                    // yyyyMMdd in invariant culture gives eight digits, so the parsed int equals
                    // year*10000 + month*100 + day.
                    string date = ExecutioneDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                    DocPickList.datum = int.Parse(date);
                }

                // Written even when the bank checkbox was hidden, from the state ReadIniValues
                // loaded.
                DocPickList.bankverwaltet = BankManagedChecked ? 1 : 0;

                WriteIniValues();
            }

            ObservableCollectionToSList();

            DocPickList.ok = 1;
            PickSuccess = true;
            Close();
        }

        /// <summary>
        /// Leaves ok at 0 and slist at zero from initialization, so the caller receives no
        /// selection.
        /// </summary>
        protected override void ExecuteCancelCommand()
        {
            PickSuccess = true;
            Close();
        }

        public override void OnClosed()
        {
            // Sets PickSuccess before the base close handling runs, as the two commands also do.
            PickSuccess = true;
            base.OnClosed();
        }
    }

    /// <summary>
    /// One dialog row split from a tab-separated key. Section0 is filled for every parsed row,
    /// while later fields are filled only up to AnzTabStops and otherwise stay null.
    /// </summary>
    public class PickListItem
    {
        public string Section0 { get; set; }

        public string Section1 { get; set; }

        public string Section2 { get; set; }

        public string Section3 { get; set; }

        public string Section4 { get; set; }

        public string Section5 { get; set; }

        public string Section6 { get; set; }

        public string Section7 { get; set; }
    }

    /// <summary>
    /// One grid column. FieldName names the PickListItem property it shows, and CreateColumns sets
    /// ShowInColumnChooser and Visible to true for every column.
    /// </summary>
    public class Column
    {
        public string FieldName { get; set; }

        public string Header { get; set; }

        public bool ShowInColumnChooser { get; set; }

        public bool Visible { get; set; }
    }
}
