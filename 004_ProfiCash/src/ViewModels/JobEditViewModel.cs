/*
 * Edits a backend job dialog through a view model. The DLG_134 members mirror dialog controls by
 * numeric id, and the backend fills them during InitFromModel. The commands and handlers pass user
 * actions back to the same dialog as button clicks, using CallBackend with DIALOG_ID.
 * AuszugLabelVisible follows the visibility of three members. The ART value picks the display
 * path: for values starting with CU3 or CU4, Anzeigen builds a list document itself and opens it
 * in a PDF print preview instead of asking the backend.
 */
using Caliburn.Micro;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.ViewModels.Base;
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace ProfiCash.ViewModels
{
  [IoCRegistration(typeof(IJobEditViewModel), IoCInstantiationType.Instance)]
  public class JobEditViewModel : BackendViewModel, IJobEditViewModel
  {
    /// <summary>
    /// Every CallBackend in this class targets this dialog id, which matches the 134 in the member
    /// names. The button ids sent with it line up with the Id values of the members below, e.g. 28
    /// with DLG_134_PUSHBUTTON_SPEI.
    /// </summary>
    private const int DIALOG_ID = 134;

    private bool _AuszugLabelVisible;
    public bool AuszugLabelVisible
    {
      get
      {
        return _AuszugLabelVisible;
      }
      set
      {
        // Compares before assigning so PropertyChanged fires only on a real change. The handler
        // recomputes this value on every Visible change of the three members, often to the same
        // value.
        if (_AuszugLabelVisible != value)
        {
          _AuszugLabelVisible = value;
          RaisePropertyChanged(() => AuszugLabelVisible);
        }
      }
    }

    #region VMs

    /// <summary>
    /// Ids 28, 27 and 1 here are the ones db.dlg_button sends below: 28 on OK, 27 from
    /// Unterschrift, and 1 from the dashboard action and from Anzeigen for non-CU3/CU4 types.
    /// </summary>
    public CaptionMember DLG_134_PUSHBUTTON_SPEI { get; } = new CaptionMember { Id = 28, Default = "" };
    public CaptionMember DLG_134_PUSHBUTTON_LIST { get; } = new CaptionMember { Id = 1, Default=""};
    public CaptionMember DLG_134_PUSHBUTTON_UNTERSCHRIFT { get; } = new CaptionMember { Id = 27, Default=""};

    /// <summary>
    /// Id 4 is also the button id sent by JobChange and by every property change of this member.
    /// </summary>
    public SListMember DLG_134_LISTBUTTON_JOB { get; } = new SListMember { Id = 4 };

    public CheckbuttonMember DLG_134_CHECKBOX_OHNE_EU { get; } = new CheckbuttonMember { Id = 7, Default = Captions.JobEdit_OHNE_UNTERSCHRIFTEN };
    public CheckbuttonMember DLG_134_CHECKBOX_TORDEREL { get; } = new CheckbuttonMember { Id = 8, Default = Captions.JobEdit_OHNE_TORDEREL_AUSGABE };
    public CheckbuttonMember DLG_134_CHECKBOX_BISHEUTE { get; } = new CheckbuttonMember { Id = 22 };
    public CheckbuttonMember DLG_134_CHECKBOX_DATUM_SPEICHERN { get; } = new CheckbuttonMember { Id = 26 };
    public CheckbuttonMember DLG_134_CHECKBOX_NO_BATCH { get; } = new CheckbuttonMember { Id = 58, Default = Captions.JobEdit_AUFTRAEGE_EINZELN_BUCHEN };

    public CaptionMember DLG_134_TEXT_29 { get; } = new CaptionMember { Id = 3 , Default = Captions.JobEdit_KONTOAUSZUEGE_AB};

    public CaptionMember DLG_134_PUSHBUTTON_PFAD { get; } = new CaptionMember { Id = 5, Default="" };

    /// <summary>
    /// Its Value is passed to printVorabliste as file.
    /// </summary>
    public StringMember DLG_134_EDIT_DATEI { get; } = new StringMember { Id = 6 };

    public CaptionMember DLG_134_TEXT_141 { get; } = new CaptionMember { Id = 9 , Default=""};

    public DateMember DLG_134_EDIT_AUSDATUM { get; } = new DateMember { Id = 10 };

    public CaptionMember DLG_134_PUSHBUTTON_AUSDATUM { get; } = new CaptionMember { Id = 11 , Default=""};

    public CaptionMember DLG_134_TEXT_7 { get; } = new CaptionMember { Id = 12 , Default=""};

    public DateMember DLG_134_EDIT_FAELLIG { get; } = new DateMember { Id = 13 };

    public CaptionMember DLG_134_PUSHBUTTON_DATUM_FAELLIG { get; } = new CaptionMember { Id = 14 , Default=""};

    public CaptionMember DLG_134_TEXT_12 { get; } = new CaptionMember { Id = 15 , Default=""};

    public SListMember DLG_134_LISTBUTTON_TURNUS { get; } = new SListMember { Id = 16 };

    public CaptionMember DLG_134_TEXT_11 { get; } = new CaptionMember { Id = 17 , Default=""};

    public DateMember DLG_134_EDIT_VONDAT { get; } = new DateMember { Id = 18 };

    public CaptionMember DLG_134_PUSHBUTTON_DATUM_VON { get; } = new CaptionMember { Id = 19 , Default=""};

    public StringMember DLG_134_EDIT_AUSZUGNUMMER { get; } = new StringMember { Id = 20 };

    public StringMember DLG_134_EDIT_AUSZUGJAHR { get; } = new StringMember { Id = 21 };

    public CaptionMember DLG_134_TEXT_48 { get; } = new CaptionMember { Id = 23 , Default = Captions.JobEdit_BIS};

    public DateMember DLG_134_EDIT_BISDAT { get; } = new DateMember { Id = 24 };

    public CaptionMember DLG_134_PUSHBUTTON_DATUM_BIS { get; } = new CaptionMember { Id = 25 , Default=""};

    public StringMember DLG_134_EDIT_BLZ { get; } = new StringMember { Id = 29 };

    public StringMember DLG_134_EDIT_KTO { get; } = new StringMember { Id = 30 };

    public StringMember DLG_134_EDIT_VERFAHREN { get; } = new StringMember { Id = 31 };

    public StringMember DLG_134_EDIT_SUM_LAST { get; } = new StringMember { Id = 32 };

    /// <summary>
    /// Its Value is read with StartsWith in InitFromModel and Anzeigen, so it decides both the
    /// label text and which display path Anzeigen takes.
    /// </summary>
    public StringMember DLG_134_EDIT_ART { get; } = new StringMember { Id = 33 };

    public StringMember DLG_134_EDIT_SUM_UEB { get; } = new StringMember { Id = 34 };

    /// <summary>
    /// Its Value is passed to printVorabliste as bpdname.
    /// </summary>
    public StringMember DLG_134_EDIT_STEUERDATEI { get; } = new StringMember { Id = 35 };

    public StringMember DLG_134_EDIT_EU_USER1 { get; } = new StringMember { Id = 36 };

    public StringMember DLG_134_EDIT_EU_USER2 { get; } = new StringMember { Id = 37 };

    public StringMember DLG_134_EDIT_EU_USER3 { get; } = new StringMember { Id = 38 };

    public StringMember DLG_134_EDIT_LDATUM { get; } = new StringMember { Id = 39 };

    public StringMember DLG_134_EDIT_NICHTOK { get; } = new StringMember { Id = 40 };

    public StringMember DLG_134_EDIT_ERRCODE { get; } = new StringMember { Id = 41 };

    public StringMember DLG_134_EDIT_ERRMELD { get; } = new StringMember { Id = 42 };

    public CaptionMember DLG_134_TEXT_5 { get; } = new CaptionMember { Id = 43 };

    public CaptionMember DLG_134_TEXT_6 { get; } = new CaptionMember { Id = 44 };

    public CaptionMember DLG_134_TEXT_8 { get; } = new CaptionMember { Id = 45 };

    public CaptionMember DLG_134_TEXT_9 { get; } = new CaptionMember { Id = 46 };

    public CaptionMember DLG_134_TEXT_10 { get; } = new CaptionMember { Id = 47 };

    public CaptionMember DLG_134_TEXT_32 { get; } = new CaptionMember { Id = 48 };

    public CaptionMember DLG_134_TEXT_33 { get; } = new CaptionMember { Id = 49 };

    public CaptionMember DLG_134_TEXT_U1 { get; } = new CaptionMember { Id = 50 };

    public CaptionMember DLG_134_TEXT_U2 { get; } = new CaptionMember { Id = 51 };

    public CaptionMember DLG_134_TEXT_U3 { get; } = new CaptionMember { Id = 52 };

    public CaptionMember DLG_134_TEXT_18 { get; } = new CaptionMember { Id = 53 };

    public CaptionMember DLG_134_TEXT_27 { get; } = new CaptionMember { Id = 54 };

    public CaptionMember DLG_134_TEXT_13 { get; } = new CaptionMember { Id = 55 };

    public CaptionMember DLG_134_TEXT_136 { get; } = new CaptionMember { Id = 56 };
    /// <summary>
    /// Its Value is passed to printVorabliste as user.
    /// </summary>
    public CaptionMember DLG_134_TEXT_ANWENDER { get; } = new CaptionMember { Id = 57 };

    #endregion

    public JobEditViewModel() : base(String.Empty)
    {
    }

    public override void InitFromModel(string t = "")
    {
      base.InitFromModel(t);

      // The callback does nothing of its own. This call hands t to the backend for DIALOG_ID and
      // runs before any handler below is attached.
      CallBackend(DIALOG_ID, (db, win) => { }, t);

      // Attached after the backend call, so values set during initialization do not send button 4
      // back. After this, every PropertyChanged of the member sends it, whatever property changed.
      DLG_134_LISTBUTTON_JOB.PropertyChanged += DLG_134_LISTBUTTON_JOB_PropertyChanged;

      DLG_134_EDIT_VONDAT.PropertyChanged += AuszugLabelVisibilityChanged;
      DLG_134_EDIT_AUSZUGNUMMER.PropertyChanged += AuszugLabelVisibilityChanged;
      DLG_134_EDIT_AUSZUGJAHR.PropertyChanged += AuszugLabelVisibilityChanged;
      // Computed by hand once, because changes made during the backend call happened before the
      // handlers existed. Example: if only AUSZUGJAHR is visible the label shows; it hides only
      // when all three are hidden.
      AuszugLabelVisible = DLG_134_EDIT_VONDAT.Visible || DLG_134_EDIT_AUSZUGNUMMER.Visible || DLG_134_EDIT_AUSZUGJAHR.Visible;

      // Only a CU3 prefix changes the label; CU4 and other types keep
      // Captions.JobEdit_LASTSCHRIFTEN.
      if (DLG_134_EDIT_ART.Value.StartsWith("CU3"))
      {
        LabelLastschriftSumme = "Zahlungsanforderungen";
      }
    }

    /// <summary>
    /// Sends button 1, the same click Anzeigen sends for non-CU3/CU4 types, but does not close this
    /// view model.
    /// </summary>
    public void ExecuteDashboardAction()
    {
      CallBackend(DIALOG_ID, (db, win) =>
      {
        //CALLBACK_TYPE_CLICK_BUTTON
        db.dlg_button(win, 1);
      });
    }

    #region LabelLastschriftSumme

    /// <summary>
    /// Default caption, replaced in InitFromModel when ART starts with CU3.
    /// </summary>
    private string labelLastschriftSumme = Captions.JobEdit_LASTSCHRIFTEN;
    public string LabelLastschriftSumme
    {
      get { return labelLastschriftSumme; }
      set { Set(ref labelLastschriftSumme, value); }
    }

    #endregion LabelLastschriftSumme

    #region OpenFileCommand

    private ICommand openFileCommand;
    public ICommand OpenFileCommand
    {
      get
      {
        // Created on first access and cached, so bindings keep getting the same command instance.
        return openFileCommand ?? (openFileCommand = new DelegateCommand(ShowFileDialog));
      }
    }

    #endregion OpenFileCommand

    #region UnterschriftCommand

    private ICommand unterschriftCommand;
    public ICommand UnterschriftCommand
    {
      get
      {
        return unterschriftCommand ?? (unterschriftCommand = new DelegateCommand(Unterschrift));
      }
    }

    #endregion UnterschriftCommand

    #region AnzeigenCommand

    private ICommand anzeigenCommand;
    public ICommand AnzeigenCommand
    {
      get
      {
        return anzeigenCommand ?? (anzeigenCommand = new DelegateCommand(Anzeigen));
      }
    }

    #endregion AnzeigenCommand

    #region JobChangeCommand

    private ICommand jobChangeCommand;
    public ICommand JobChangeCommand
    {
      get
      {
        return jobChangeCommand ?? (jobChangeCommand = new DelegateCommand(JobChange));
      }
    }

    #endregion JobChangeCommand

    /// <summary>
    /// Sends 28, the id of DLG_134_PUSHBUTTON_SPEI. Close then follows unconditionally; no result
    /// from the backend is checked.
    /// </summary>
    protected override void ExecuteOkCommand()
    {
      CallBackend(DIALOG_ID, (db, win) =>
      {
        //CALLBACK_TYPE_CLICK_BUTTON
        db.dlg_button(win, 28);
      });
      Close();
    }

    /// <summary>
    /// Button 2 matches no member id in this class; the view model closes after sending it.
    /// </summary>
    protected override void ExecuteCancelCommand()
    {
      CallBackend(DIALOG_ID, (db, win) =>
      {
        //CALLBACK_TYPE_CLICK_BUTTON
        db.dlg_button(win, 2);
      });
      Close();
    }

    /// <summary>
    /// Sends 27, the id of DLG_134_PUSHBUTTON_UNTERSCHRIFT; the view model stays open.
    /// </summary>
    private void Unterschrift()
    {
      CallBackend(DIALOG_ID, (db, win) =>
      {
        //CALLBACK_TYPE_CLICK_BUTTON
        db.dlg_button(win, 27);
      });
    }

    private void Anzeigen()
    {
      // CU3 and CU4 both take the local path. printVorabliste then splits them again: CU3 versus
      // everything else.
      if (DLG_134_EDIT_ART.Value.StartsWith("CU3") || DLG_134_EDIT_ART.Value.StartsWith("CU4"))
      {
        // The list helpers take the selected job text, which must parse as an integer; a
        // non-numeric selection produces no preview in printVorabliste.
        printVorabliste(DLG_134_EDIT_ART.Value,
          DLG_134_LISTBUTTON_JOB.SelectedItem,
          DLG_134_TEXT_ANWENDER.Value,
          DLG_134_EDIT_STEUERDATEI.Value,
          DLG_134_EDIT_DATEI.Value);
      }
      else
      {
        CallBackend(DIALOG_ID, (db, win) =>
        {
          //CALLBACK_TYPE_CLICK_BUTTON
          db.dlg_button(win, 1);
        });
      }
      // Runs on both paths. On the local path printVorabliste is async void, so Close runs once it
      // returns at its first await. By then the document is built and the preview request has
      // started; if the job number does not parse, Close runs at once.
      Close();
    }

    private void JobChange()
    {
      CallBackend(DIALOG_ID, (db, win) =>
      {
        //CALLBACK_TYPE_CLICK_BUTTON
        db.dlg_button(win, 4);
      });
    }

    /// <summary>
    /// Reacts to any property change of the list member, not only the selection, and sends the same
    /// button 4 as JobChange.
    /// </summary>
    private void DLG_134_LISTBUTTON_JOB_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      CallBackend(DIALOG_ID, (db, win) =>
      {
        //CALLBACK_TYPE_CLICK_BUTTON
        db.dlg_button(win, 4);
      });
    }

    /// <summary>
    /// No dialog is opened here. The request goes to the backend as button 5, the id of
    /// DLG_134_PUSHBUTTON_PFAD.
    /// </summary>
    private void ShowFileDialog()
    {
      CallBackend(DIALOG_ID, (db, win) =>
      {
        //CALLBACK_TYPE_CLICK_BUTTON
        db.dlg_button(win, 5);
      });
    }

    private void AuszugLabelVisibilityChanged(object sender, PropertyChangedEventArgs e)
    {
      // Filtering by property name means value edits in the date and text members are ignored;
      // only Visible changes recompute the label.
      if (e.PropertyName == nameof(Member.Visible))
      {
        AuszugLabelVisible = DLG_134_EDIT_VONDAT.Visible || DLG_134_EDIT_AUSZUGNUMMER.Visible || DLG_134_EDIT_AUSZUGJAHR.Visible;
      }
    }

    #region printing

    /// <summary>
    /// async void: exceptions are not observable by the caller; a jobnr that is not an integer
    /// opens no preview. CU3 builds the request-to-pay pre-list, anything else the
    /// request-to-pay answer list.
    /// </summary>
    private async void printVorabliste(string art, string jobnr, string user, string bpdname, string file)
    {
      var displayname = string.Empty;
      IDocument document = null;
      int jobNumber;
      // TryParse fails on null, empty or text like "12a", and the method then returns silently.
      if (!int.TryParse(jobnr, out jobNumber))
      {
        return;
      }
      if (art.StartsWith("CU3"))   // Vorabliste Zahlungsanforderung
      {
        // Example: art "CU3x" and jobnr "17" give jobNumber 17 and the display name "Job Nr. 17
        // Vorabliste Zahlungsanforderung".
        document = RequestToPayFileHelper.createListe(jobNumber, user, bpdname, file, 0);
        displayname = $"Job Nr. {jobnr} Vorabliste Zahlungsanforderung";
      }
      else   // Antwort Zahlungsanforderung
      {
        document = RequestToPayStatusFileHelper.CreateListe(jobNumber, user, bpdname, file);
        displayname = $"Job Nr. {jobnr} Antwort Zahlungsanforderung";
      }

      // Either helper may return null, and then nothing is shown.
      if (document!=null)
      {
        // A fresh Guid string is passed on every call. The load callback ignores exists and loads
        // the document into whichever view model it receives.
        await IoC.Get<IMainWindowViewModel>().SelectAndAddViewModelIfNotExists<IPdfPrintPreviewViewModel>(vm => vm.DisplayName = displayname, (vm, exists) =>
        {
          vm.LoadData(document);
        }, Guid.NewGuid().ToString());
      }
    }
    #endregion printing
  }
}
