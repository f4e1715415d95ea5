/*
 * Defines the key layouts of the payment-order table as nested Index subclasses. Each passes an
 * index number and its key's field ids to the base constructor, and StoreValues receives the key
 * values in that same order. The field ids are the ones FromCursor and ToCursor use, and every key
 * ends with field 20000, the LfdNr.
 */
using System;
using ProfiCash.Services.Database;

namespace ProfiCash.Services.PaymentOrder
{
    public partial class PaymentOrderService : Service
    {
        // Indicies
        public class IdxIzv0 : Index
        {
            /// <summary>
            /// IdxIzv0 and IdxIzv1 both key on LfdNr alone but under index numbers 0 and 1; the
            /// service's lookups by number use IdxIzv1.
            /// </summary>
            public IdxIzv0(Int64 lfdnr) : base(0, 20000)
            {
                StoreValues(new object[] { lfdnr });
            }

        }

        public class IdxIzv1 : Index
        {
            public IdxIzv1(Int64 lfdnr) : base(1, 20000)
            {
                StoreValues(new object[] { lfdnr });
            }

        }
        public class IdxIzv2 : Index
        {
            /// <summary>
            /// Ordering bank code and account number (20002, 20003), followed by LfdNr.
            /// </summary>
            public IdxIzv2(int ablz, Int64 aktonr, Int64 lfdnr) : base(2, 20002, 20003, 20000)
            {
                StoreValues(new object[] { ablz, aktonr, lfdnr });
            }

        }
        public class IdxIzv3 : Index
        {
            /// <summary>
            /// Payee alias then LfdNr; GetByCustomerAccountPosition seeks it with (alias, 0) and
            /// GetAllOrdersbyAlias with ("", 0).
            /// </summary>
            public IdxIzv3(string ealias, Int64 lfdnr) : base(3, 20004, 20000)
            {
                StoreValues(new object[] { ealias, lfdnr });
            }

        }
        public class IdxIzv4 : Index
        {
            public IdxIzv4(decimal betrag, Int64 lfdnr) : base(4, 20009, 20000)
            {
                StoreValues(new object[] { betrag, lfdnr });
            }

        }
        public class IdxIzv5 : Index
        {
            /// <summary>
            /// Adds the due date 20010 between the ordering account fields and LfdNr.
            /// </summary>
            public IdxIzv5(int ablz, Int64 aktonr, DateTime faellig, Int64 lfdnr) : base(5, 20002, 20003, 20010, 20000)
            {
                StoreValues(new object[] { ablz, aktonr, faellig, lfdnr });
            }

        }
        public class IdxIzv6 : Index
        {
            public IdxIzv6(string aalias, Int64 lfdnr) : base(6, 20001, 20000)
            {
                StoreValues(new object[] { aalias, lfdnr });
            }

        }
        public class IdxIzv7 : Index
        {
            public IdxIzv7(DateTime faellig, Int64 lfdnr) : base(7, 20010, 20000)
            {
                StoreValues(new object[] { faellig, lfdnr });
            }

        }
        public class IdxIzv8 : Index
        {
            public IdxIzv8(int eblz, Int64 ektonr, Int64 lfdnr) : base(8, 20005, 20006, 20000)
            {
                StoreValues(new object[] { eblz, ektonr, lfdnr });
            }

        }
        public class IdxIzv9 : Index
        {
            public IdxIzv9(int gruppe, Int64 lfdnr) : base(9, 20014, 20000)
            {
                StoreValues(new object[] { gruppe, lfdnr });
            }

        }
        public class IdxIzv10 : Index
        {
            public IdxIzv10(string wkz, Int64 lfdnr) : base(10, 20008, 20000)
            {
                StoreValues(new object[] { wkz, lfdnr });
            }

        }
        public class IdxIzv11 : Index
        {
            /// <summary>
            /// Covers IBAN, bank code and account number, three of the fields GetLastPaymentOrder
            /// compares during its backward scan.
            /// </summary>
            public IdxIzv11(string eiban, int eblz, Int64 ektonr, Int64 lfdnr) : base(11, 20007, 20005, 20006, 20000)
            {
                StoreValues(new object[] { eiban, eblz, ektonr, lfdnr });
            }

        }
        public class IdxIzv12 : Index
        {
            /// <summary>
            /// Mandate reference first, then payee alias (20046, 20004), then LfdNr.
            /// </summary>
            public IdxIzv12(string ref_mandat, string ealias, Int64 lfdnr) : base(12, 20046, 20004, 20000)
            {
                StoreValues(new object[] { ref_mandat, ealias, lfdnr });
            }

        }

       
    }
}
