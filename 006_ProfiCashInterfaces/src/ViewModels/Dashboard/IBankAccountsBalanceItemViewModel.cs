/*
 * One balance row built from an IBalance and an IApplicantAccount. Alias, Datum, EndSldAsDecimal
 * and WKZ have no setter, so the interface's only way to supply them is
 * CreateFromBalanceAndAccount.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;
using System;

namespace ProfiCash.Interfaces.ViewModels.Dashboard
{
    public interface IBankAccountsBalanceItemViewModel : IPropertyChangedBase
    {
        int Nr { get; set; }
        string Alias { get; }
        DateTime Datum { get; }
        decimal EndSldAsDecimal { get; }
        string WKZ { get; }
        string Inhaber { get; set; }

        void CreateFromBalanceAndAccount(IBalance balance, IApplicantAccount account);
    }
}
