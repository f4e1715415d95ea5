/*
 * Extends CustomerAccount with a list of positions and keeps the base equality, so Positions and
 * HasPositions play no part in Equals or GetHashCode. HasPositions is set on its own, not computed
 * from the list.
 */
namespace ProfiCash.Models
{
    using System;
    using System.Collections.Generic;

    using ProfiCash.Interfaces.Models;


    public class RemitteeAndPayerAccount : CustomerAccount, IRemitteeAndPayerAccount
    {
        private List<IPosition> _Positions;

        public List<IPosition> Positions
        {
            get
            {
                return _Positions;
            }

            set
            {
                _Positions = value;
            }
        }


        public Boolean HasPositions { get; set; }
    }
}
