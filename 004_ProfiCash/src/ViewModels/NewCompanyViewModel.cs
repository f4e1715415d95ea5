/*
 * Collects a company number, a name, a password and its repetition, validates them on focus loss
 * and on OK, and hands company creation to the assigned login view model. Setting LoginViewModel
 * picks one of two private IModus strategies. That strategy supplies the heading and decides what
 * OK, Cancel and closing do. LoginViewModel must be set before OK, Cancel, ConfirmClose or number
 * validation run, since all of them use it. Passwords are held only as SecureString and converted
 * to plain strings on each read.
 */
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ProfiCash.ViewModels
{
  [IoCRegistration(typeof(INewCompanyViewModel), IoCInstantiationType.Instance)]
  public class NewCompanyViewModel : DockingViewModel, INewCompanyViewModel
  {
    private string firmenNummer;
    private string firmenName;
    /// <summary>
    /// The Pwd and PwdWdh properties marshal these to a string on every get and rebuild them on
    /// every set.
    /// </summary>
    private SecureString pwd;
    private SecureString pwdWdh;
    private string ueberschriftText;

    public string FirmenNummer
    {
      get { return firmenNummer; }
      set { Set(ref firmenNummer, value); }
    }

    public string FirmenName
    {
      get { return firmenName; }
      set { Set(ref firmenName, value); }
    }

    public string Pwd
    {
      get { return AsString(pwd); }
      set
      {
        // Compared as plain text before replacing. The secure string is rebuilt even when the text
        // is unchanged, but PropertyChanged fires only on a real change: setting "abc" twice
        // raises it once.
        var changed = !string.Equals(value, AsString(pwd));
        pwd = ToSecureString(value);
        if (changed) RaisePropertyChanged("Pwd");
      }
    }

    public string PwdWdh
    {
      get { return AsString(pwdWdh); }
      set
      {
        var changed = !string.Equals(value, AsString(pwdWdh));
        pwdWdh = ToSecureString(value);
        if (changed) RaisePropertyChanged("PwdWdh");
      }
    }

    public string UeberschriftText
    {
      get { return ueberschriftText; }
      set { Set(ref ueberschriftText, value); }
    }
    
    public string PasswortAufbau
    {
      // The same text ValidatePwd uses as its error when LoginUtil.checkPwd flags the password.
      get { return LoginUtil.CORRECT_PWD_MESSAGE; }
    }

    #region LostFirmenNummerFocusCommmand

    ICommand lostFirmenNummerFocusCommmand;
    public ICommand LostFirmenNummerFocusCommmand
    {
      get
      {
        return lostFirmenNummerFocusCommmand ?? (lostFirmenNummerFocusCommmand = new DelegateCommand<DependencyPropertyChangedEventArgs>(LostFirmenNummerFocus));
      }
    }

    private void LostFirmenNummerFocus(DependencyPropertyChangedEventArgs obj)
    {
      // NewValue is the new focus state, so only a change to false, that is losing focus, triggers
      // validation.
      if (obj.NewValue.Equals(false))
      {
        ValidateFirmenNummer();
      }
    }

    #endregion LostFirmenNummerFocusCommmand

    #region LostFirmenNameFocusCommmand

    ICommand lostFirmenNameFocusCommmand;
    public ICommand LostFirmenNameFocusCommmand
    {
      get
      {
        return lostFirmenNameFocusCommmand ?? (lostFirmenNameFocusCommmand = new DelegateCommand<DependencyPropertyChangedEventArgs>(LostFirmenNameFocus));
      }
    }

    private void LostFirmenNameFocus(DependencyPropertyChangedEventArgs obj)
    {
      if (obj.NewValue.Equals(false))
      {
        ValidateFirmenName();
      }
    }

    #endregion LostFirmenNameFocusCommmand

    #region LostPwdFocusCommmand

    ICommand lostPwdFocusCommmand;
    public ICommand LostPwdFocusCommmand
    {
      get
      {
        return lostPwdFocusCommmand ?? (lostPwdFocusCommmand = new DelegateCommand<DependencyPropertyChangedEventArgs>(LostPwdFocus));
      }
    }

    private void LostPwdFocus(DependencyPropertyChangedEventArgs obj)
    {
      if (obj.NewValue.Equals(false))
      {
        ValidatePwd();
      }
    }

    #endregion LostPwdFocusCommmand

    #region LostPwdWdhFocusCommmand

    ICommand lostPwdWdhFocusCommmand;
    public ICommand LostPwdWdhFocusCommmand
    {
      get
      {
        return lostPwdWdhFocusCommmand ?? (lostPwdWdhFocusCommmand = new DelegateCommand<DependencyPropertyChangedEventArgs>(LostPwdWdhFocus));
      }
    }

    private void LostPwdWdhFocus(DependencyPropertyChangedEventArgs obj)
    {
      if (obj.NewValue.Equals(false))
      {
        ValidatePwdWdh();
      }
    }

    #endregion LostPwdWdhFocusCommmand

    #region LoginViewModel

    private ILoginViewModel loginViewModel;

    public ILoginViewModel LoginViewModel
    {
      get { return loginViewModel; }
      set
      {
        loginViewModel = value;
        // The value is dereferenced here, so null throws. The initial number is "1" when
        // IsNeuanlageErforderlich is true; otherwise it is the next free number reported by the
        // login view model.
        if (loginViewModel.IsNeuanlageErforderlich)
        {
          AktiverModus = new InitModus(this);
          FirmenNummer = "1";
        }
        else
        {
          AktiverModus = new WeitereFirmaModus(this);
          FirmenNummer = loginViewModel.GetNaechsteFreieFirmennummer();
        }
      }
    }

    #endregion LoginViewModel

    #region Anwender

    /// <summary>
    /// Passed to NeueFirmaAnlegen by both modes; only the setter changes it.
    /// </summary>
    private string anwender = "master";
    public string Anwender
    {
      get { return anwender; }
      set { Set(ref anwender, value); }
    }

    #endregion Anwender

    #region Modus

    private IModus aktiverModus;

    private IModus AktiverModus
    {
      get
      {
        return aktiverModus;
      }
      set
      {
        // Setting the mode also sets the heading, so the two always match.
        aktiverModus = value;
        UeberschriftText = aktiverModus.GetUeberschrift();
      }
    }

    #endregion

    public NewCompanyViewModel() : base(Guid.Empty, Captions.Login_FirmenanlageTitel, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Horizontal)
    {
    }

    public override void Dispose()
    {
      // Both secure strings exist only once the password setters have run, hence the null checks.
      if(pwd != null) pwd.Clear();
      if (pwdWdh != null) pwdWdh.Clear();
      GC.Collect();
    }

    protected override void ExecuteOkCommand()
    {
      // All four validations run before the check, so every field shows its error at once.
      // HasErrors then blocks creation.
      if (ValidierungFehlerhaft())
      {
        return;
      }
      aktiverModus.AnlegenClicked();
    }

    private bool ValidierungFehlerhaft()
    {
      ValidateFirmenNummer();
      ValidateFirmenName();
      ValidatePwd();
      ValidatePwdWdh();
      return HasErrors;
    }

    private void ValidateFirmenNummer()
    {
      // The checks chain through ?., so a later check runs only when the previous Validate call
      // returns non-null. Example: "" and "0" fail the first check. "-3" passes the first check
      // and, if no such company exists, the second, then fails FirmaKleinerGleich0.
      Validate("FirmenNummer", string.IsNullOrEmpty(FirmenNummer) || "0" == FirmenNummer, Captions.Login_CompanyNumberEmpty)
        ?.Validate("FirmenNummer", this.LoginViewModel.FirmaExists(FirmenNummer), string.Format(Captions.Login_CompanyExists, FirmenNummer))
        ?.Validate("FirmenNummer", FirmaKleinerGleich0(), Captions.Login_CompanyZero);
    }

    private bool FirmaKleinerGleich0()
    {
      // Non-numeric text such as "A1" yields false here, so this check does not flag it.
      bool success = Int32.TryParse(FirmenNummer, out int firmennummerAsInt);
      return success && firmennummerAsInt <= 0;
    }

    private void ValidateFirmenName()
    {
      Validate("FirmenName", string.IsNullOrEmpty(FirmenName), Captions.Login_CompanyEmpty);
    }

    public void ValidatePwd()
    {
      var vname = "Pwd";
      Validate(vname, string.IsNullOrEmpty(this.Pwd), Captions.Login_EmptyPwd)
        ?.Validate(vname, LoginUtil.checkPwd(this.Pwd), LoginUtil.CORRECT_PWD_MESSAGE);
      // The repetition is rechecked when it already holds text or when the password is empty.
      // Example: Pwd "abc" with an empty PwdWdh skips it, so no mismatch error appears before the
      // repetition is typed.
      if (!string.IsNullOrEmpty(this.PwdWdh) || string.IsNullOrEmpty(this.Pwd))
      {
        ValidatePwdWdh();
      }
    }

    public void ValidatePwdWdh()
    {
      // Compares the plain strings, so two empty values count as matching here.
      Validate("PwdWdh", this.Pwd != this.PwdWdh, Captions.Login_WrongPwdWdh);
    }


    protected override void ExecuteCancelCommand()
    {
      aktiverModus.AbbrechenClicked();
    }

    public override bool ConfirmClose()
    {
      // Both modes return true, but InitModus may first cancel the login view model.
      return aktiverModus.ConfirmClose();
    }

    private SecureString ToSecureString(string text)
    {
      SecureString secureStr = new SecureString();
      if (!string.IsNullOrEmpty(text))
      {
        foreach (char c in text)
        {
          secureStr.AppendChar(c);
        }
      }
      return secureStr;
    }

    private string AsString(SecureString secureString)
    {
      // Null and empty both map to String.Empty without any unmanaged allocation.
      if (secureString == null || secureString.Length == 0) return String.Empty;
      IntPtr ptr = IntPtr.Zero;
      try
      {
        ptr = Marshal.SecureStringToGlobalAllocUnicode(secureString);
        return Marshal.PtrToStringUni(ptr);
      }
      finally
      {
        // The unmanaged copy is zeroed and freed in finally, even when PtrToStringUni throws; the
        // returned managed string remains.
        Marshal.ZeroFreeGlobalAllocUnicode(ptr);
      }
    }

    private interface IModus
    {
      string GetUeberschrift();

      void AbbrechenClicked();

      void AnlegenClicked();

      bool ConfirmClose();
    }

    private class InitModus : IModus
    {
      private NewCompanyViewModel model;
      /// <summary>
      /// Starts true, so closing before creation completes makes ConfirmClose cancel the login view
      /// model.
      /// </summary>
      public bool LoginViewModelNeedsCancel { get; set; } = true;

      public InitModus(NewCompanyViewModel model)
      {
        this.model = model;
      }

      public void AbbrechenClicked()
      {
        LoginViewModelNeedsCancel = true;
        model.Close();
      }

      public async void AnlegenClicked()
      {
        await model.LoginViewModel.NeueFirmaAnlegen(model.FirmenNummer, model.FirmenName, model.Pwd, model.PwdWdh, model.Anwender);
        // Reached only after NeueFirmaAnlegen completes. If that call throws, the flag stays true
        // and Close is not called.
        LoginViewModelNeedsCancel = false;
        model.Close();
      }

      public string GetUeberschrift()
      {
        return Captions.Login_ErsteFirma;
      }

      public bool ConfirmClose()
      {
        if (LoginViewModelNeedsCancel)
        {
          model.LoginViewModel.Cancel();
        }
        return true;
      }
    }

    private class WeitereFirmaModus : IModus
    {
      private NewCompanyViewModel model;

      public WeitereFirmaModus(NewCompanyViewModel model)
      {
        this.model = model;
      }

      public void AbbrechenClicked()
      {
        model.Close();
      }

      /// <summary>
      /// Unlike InitModus there is no cancel tracking, so closing in this mode never calls Cancel
      /// on the login view model.
      /// </summary>
      public async void AnlegenClicked()
      {
        await model.LoginViewModel.NeueFirmaAnlegen(model.FirmenNummer, model.FirmenName, model.Pwd, model.PwdWdh, model.Anwender);
        model.Close();
      }

      public string GetUeberschrift()
      {
        return Captions.Login_WeitereFirma;
      }

      public bool ConfirmClose()
      {
        return true;
      }
    }
  }
}
