/*
 * Offers the keys of a DatabaseWrapper.CSList as choices for a string member and keeps the chosen
 * key in the inherited field v. That key is reachable only through SelectedItem, FromString and
 * AsString, because Value throws. The backend drives it through Callback: "rp" passes the list
 * pointer and "nl" schedules a re-read of AsEnumerable. AsEnumerable lists the keys and, while
 * nothing is chosen, picks the first one.
 */
using System.Collections.Generic;
using ProfiCash.Common;
using ProfiCash.Common.Resources;

namespace ProfiCash.ViewModels.Base
{
    public class EditSListMember : TMember<string>
    {
        /// <summary>
        /// Both accessors throw NotSupportedException with a caption text, so code that handles
        /// members generically through Value fails for this type.
        /// </summary>
        public override string Value { get => throw new System.NotSupportedException(Captions.EditSListMemberValueExceptionText); set => throw new System.NotSupportedException(Captions.EditSListMemberValueExceptionText); }
        public string SelectedItem
        {
            get => v;
            set => SetX(ref v, value);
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
                // oldValue is captured before the loop because SelectedItem may be assigned inside
                // it. Trace with keys A and B: if v is "C" the yield is A, B, C; if v is "B" it is
                // A, B. If v is null, SelectedItem becomes A, which makes the field non-null, and
                // only A, B are yielded.
                var oldValue = v;
                var foundOld = false;
                if (List.First())
                {
                    do
                    {
                        // The local v shadows the field, so this.v and oldValue refer to the
                        // stored selection while v is the current key.
                        var v = List.GetKey();
                        if (this.v == null)
                        {
                            SelectedItem = v;
                        }
                        if (oldValue != null && oldValue == v)
                        {
                            foundOld = true;
                        }
                        yield return v;
                    }
                    while (List.Next());
                }
                if (!foundOld && oldValue != null)
                {
                    // Value is invalid; insert it into the list so it can be displayed.
                    yield return oldValue;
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
