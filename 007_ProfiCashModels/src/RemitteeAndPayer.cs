/*
 * Extends Customer with a list of RemitteeAndPayerAccount objects and keeps Customer's Alias-based
 * equality. HasAccounts is set on its own and is not derived from the list.
 */
namespace ProfiCash.Models
{
    using System;
    using System.Collections.Generic;

    using ProfiCash.Interfaces.Models;


    public class RemitteeAndPayer : Customer, IRemitteeAndPayer
    {
        

      public List<RemitteeAndPayerAccount> RemitteeAndPayerAccounts { get; set; }

        public Boolean HasAccounts { get; set; }
    }
}
