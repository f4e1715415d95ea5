/*
 * Copies a Bank's code, BIC, name and place, putting German placeholder text in place of each null
 * field, and builds two display strings from the result.
 */
using ProfiCash.Models;

namespace ProfiCash.ViewModels.HbciAdmin.Common
{
    public class BankInfo : Bank
    {
        public string Info { get; set; }
        public string SubInfo { get; set; }

        public BankInfo(Bank bank)
        {
            this.BLZ = bank.BLZ;
            this.BIC = bank.BIC != null ? bank.BIC : "unbekannte BIC";
            this.Name = bank.Name != null ? bank.Name : "unbekannter Bankname";
            this.Ort = bank.Ort != null ? bank.Ort : "unbekannter Ort";

            // Both strings use the values after substitution; Info starts with the bank code and
            // SubInfo is the same text without it.
            this.Info = $"{this.BLZ} {this.BIC} {this.Name} {this.Ort}";
            this.SubInfo = $"{this.BIC} {this.Name} {this.Ort}";
        }
    }
}
