using System;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels {
  /// <summary>
  /// Combines Account and Customer or BankDetail information.
  /// </summary>
  public class CustomerAndAccountViewModel : PropertyChangedBase, ICustomerAndAccountViewModel {
    #region Properties
    /// <summary>
    /// The Customer information.
    /// </summary>
    public ICustomer Customer { get; set; }

    /// <summary>
    /// The <see cref="CustomerAccount"/> information.
    /// </summary>
    public ICustomerAccount CustomerAccount { get; set; }

    /// <summary>
    /// The <see cref="Bank"/> information.
    /// </summary>
    public IBank Bank { get; set; }
    #endregion

    #region Implementation of ICustomerAndAccountViewModel

    /// <summary>
    /// The backing fields hold fallback values that are used only when the related model object is
    /// null, or when its value is null.
    /// </summary>
    private int nr;
    private string alias;
    private string name;
    private long? ktoNr;
    private string ktoBez;
    private string iban;
    private string bic;
    private int? blz;
    private string bankName;
    private string zusatz;
    private string adresse;
    private string kndnr;

    /// <summary>
    /// Gets the <see cref="Customer.Alias"/>.
    /// </summary>
    public string Alias {
      // Once Customer is set, the setter no longer affects what the getter returns, unless the
      // customer's value is null; PropertyChanged still fires.
      get => Customer?.Alias ?? alias;
      set => Set(ref alias, value, nameof(Alias));
        
    }

    /// <summary>
    /// Gets the <see cref="Customer.Name"/>.
    /// </summary>
    public string Name {
      get => Customer?.Name ?? name;
      set => Set(ref name, value, nameof(Name));
        
    }

    /// <summary>
    /// Gets the <see cref="CustomerAccount.KtoNr"/>.
    /// </summary>
    public long? KtoNr {
      get => CustomerAccount?.KtoNr ?? ktoNr;
      set => Set(ref ktoNr, value, nameof(KtoNr));
        
    }

    /// <summary>
    /// Gets the <see cref="CustomerAccount.Nr"/>.
    /// </summary>
    public int Nr {
      // Because Nr is a non-nullable int, the fallback here applies only when CustomerAccount
      // itself is null.
      get => CustomerAccount?.Nr ?? nr;
      set => Set(ref nr, value, nameof(Nr));
    }

    /// <summary>
    /// Gets the <see cref="CustomerAccount.Bezeichng"/>.
    /// </summary>
    public string KtoBez {
      get => CustomerAccount?.Bezeichng ?? ktoBez;
      set => Set(ref ktoBez, value, nameof(KtoBez));
        
    }

    /// <summary>
    /// Gets the <see cref="CustomerAccount.IBAN"/>.
    /// </summary>
    public string Iban {
      get => CustomerAccount?.IBAN ?? iban;
      set => Set(ref iban, value, nameof(Iban));
    }

    /// <summary>
    /// Gets the <see cref="CustomerAccount.Swift"/>.
    /// </summary>
    public string Bic {
      get => CustomerAccount?.Swift ?? bic;
      set => Set(ref bic, value, nameof(Bic));
        
    }

    /// <summary>
    /// Gets the <see cref="CustomerAccount.BLZ"/>.
    /// </summary>
    public int? Blz {
      get => CustomerAccount?.BLZ ?? blz;
      set => Set(ref blz, value, nameof(Blz));
        
    }

    /// <summary>
    /// Gets the <see cref="Bank.Name"/>.
    /// </summary>
    public string BankName {
      get => Bank?.Name ?? bankName;
      set => Set(ref bankName, value, nameof(BankName));
        
    }

    /// <summary>
    /// Gets the <see cref="Customer.Zusatz"/>.
    /// </summary>
    public string Zusatz {
      get => Customer?.Zusatz ?? zusatz;
      set => Set(ref zusatz, value, nameof(Zusatz));
        
    }

    /// <summary>
    /// Gets the Complete address out of the <see cref="Customer.Addr1"/>
    /// and <see cref="Customer.Addr2"/>.
    /// </summary>
    public string Adresse {
      // Addr1 and Addr2 are joined with ", ". For example, "Main St 1" and "12345 Town" give "Main
      // St 1, 12345 Town". If only Addr2 is set, the result starts with ", ".
      get {
        var adresse = string.Empty;
        if (!string.IsNullOrEmpty(Customer?.Addr1)) {
          adresse += Customer.Addr1;
        }

        if (!string.IsNullOrEmpty(Customer?.Addr2)) {
          adresse += "\n" + Customer.Addr2;
        }
                    
        // Line breaks already inside Addr1 or Addr2 are turned into ", " as well, so the result is
        // always a single line.
        adresse = adresse.Replace("\n", ", ");

        // The backing field is used only when both address lines are empty or the customer is
        // null.
        return string.IsNullOrEmpty(adresse) ? this.adresse : adresse;
      }
      set => Set(ref adresse, value, nameof(Adresse));
    }

    /// <summary>
    /// Gets the <see cref="Customer.Kndnr"/>.
    /// </summary>
    public string KndNr {
      get => Customer?.Kndnr ?? kndnr;
      set => Set(ref kndnr, value, nameof(KndNr));
        
    }
    #endregion
  }
}
