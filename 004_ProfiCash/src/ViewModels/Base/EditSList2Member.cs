/*
 * Offers the keys of a DatabaseWrapper.CSList as choices for a string member and keeps the chosen
 * key in the inherited field v. The backend reaches it through Callback: "rp" hands over the list
 * pointer and "nl" asks the view to re-read AsEnumerable. Views read and write the choice through
 * SelectedItem.
 */
using System.Collections.Generic;
using ProfiCash.Common;
using ProfiCash.Common.Resources;

namespace ProfiCash.ViewModels.Base
{
    public class EditSList2Member : TMember<string>
    {
        /// <summary>
        /// Only a real change raises a notice, and that notice is for Value. It is handed to
        /// Parent.InvokeDelayed rather than raised here.
        /// </summary>
        public string SelectedItem
        {
            get => v;
            set
            {
                if (SetX(ref v, value))
                {
                    Parent.InvokeDelayed(() => RaisePropertyChanged(() => Value));
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                List.Dispose();
                base.Dispose(disposing);
            }
        }

        public override void FromString(string value)
        {
            SelectedItem = value;
        }

        public override string AsString()
        {
            // Null and empty both come back as "", so callers never receive null.
            if (!string.IsNullOrEmpty(v))
            {
                return v;
            }
            return "";
        }

        private void updateList()
        {
            Parent.InvokeDelayed(() =>
            {
                RaisePropertyChanged(() => AsEnumerable);
            });
        }

        public IEnumerable<string> AsEnumerable
        {
            get
            {
                // The walk uses the list's own cursor, so any other loop over List moves the same
                // position. Enumeration is lazy, so the first-key default below is applied only
                // when a consumer actually iterates.
                if (List.First())
                {
                    do
                    {
                        var v = List.GetKey();
                        // The local v shadows the field, and this.v is the stored selection. While
                        // it is null, the key being yielded is assigned to Value as a default.
                        if (this.v == null)
                        {
                            Value = v;
                        }
                        yield return v;
                    }
                    while (List.Next());
                }
            }
        }

        public override string Callback(DatabaseWrapper.CDataTransfer dt, string command, string parameter)
        {
            switch (command)
            {
                case "rp":
                    {
                        dt.WritePointer(List.GetSList());
                        return "0:";
                    }
                case "nl":
                    updateList();
                    return "0:";
                case "rm":
                    // Always answers "0:0", the same reply SListMember gives in single-selection
                    // mode.
                    return "0:0";
                case "ns":
                    return "0:";
                default:
                    return base.Callback(dt, command, parameter);
            }
        }

        public DatabaseWrapper.CSList List = new DatabaseWrapper.CSList();

        public override void Init()
        {
            List = new DatabaseWrapper.CSList();
        }
    }
}
