/*
 * Tests the member types that each carry one dialog field. A member's Callback takes a command and
 * a value: wv writes, rv reads, tx sets the text, en enables, vi shows or hides, and fo focuses.
 * Values are parsed and formatted in the current culture, so the first test pins de-DE.
 * Property-change notifications from callbacks are held back until the parent container runs its
 * delayed actions. The last test checks that a validation error shows through HasErrors and
 * GetErrors while the IDataErrorInfo indexer stays empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using ProfiCash.Models;
using ProfiCash.ViewModels.Base;
using Xunit;

namespace ProfiCash.Tests
{
    /// <summary>
    /// The members through which a native dialog reads and writes the fields of its view model:
    /// BackendHelper hands each callback for a control id to Member.Callback, which answers in the
    /// backend's text ("0:" and the value, "1:" for a command it does not know).
    /// </summary>
    public class MemberClassesTests
    {
        /// <summary>
        /// Minimal parent for a member. InvokeDelayed only queues actions, so the test decides when
        /// held-back notifications run, and Focus records which member asked for focus. Helper is
        /// null, and the callbacks tested here run without it.
        /// </summary>
        private sealed class Container : IMemberContainer
        {
            /// <summary>
            /// Actions in the order they were queued; the second test runs them with ForEach to
            /// release the notifications.
            /// </summary>
            public readonly List<Action> Delayed = new List<Action>();
            public Member Focused;

            public void InvokeDelayed(Action action) => Delayed.Add(action);
            public void Focus(Member m) => Focused = m;
            public BackendHelper Helper => null;
        }

        [Fact]
        public void Callback_ReadsAndWritesEachFieldInTheBackendsText()
        {
            var saved = Thread.CurrentThread.CurrentCulture;
            // German culture means comma decimals, dot grouping and day.month.year dates; the
            // previous culture is restored in finally so later tests on this thread keep theirs.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var date = new DateMember();
                // A two-digit year is accepted on write and read back in the same short form.
                Assert.Equal("0:", date.Callback(null, "wv", "31.12.24"));
                Assert.Equal(new DateTime(2024, 12, 31), date.Value);
                Assert.Equal("0:31.12.24", date.Callback(null, "rv", null));
                date.Callback(null, "wv", "01.02.2025");
                Assert.Equal(new DateTime(2025, 2, 1), date.Value);
                // An empty string clears the date to DateTime.MinValue, which reads back as an
                // empty value rather than as a formatted minimum date.
                date.Callback(null, "wv", "");
                Assert.Equal(DateTime.MinValue, date.Value);
                Assert.Equal("0:", date.Callback(null, "rv", null));

                var amount = new DecimalMember();
                // In de-DE, 1.234,56 is parsed as 1234.56; reading back drops the group separator
                // but keeps the comma.
                amount.Callback(null, "wv", "1.234,56");
                Assert.Equal(1234.56m, amount.Value);
                Assert.Equal("0:1234,56", amount.Callback(null, "rv", null));
                // Unparsable text leaves zero rather than the previous value or an exception.
                amount.Callback(null, "wv", "abc");
                Assert.Equal(0m, amount.Value);

                var number = new IntMember();
                number.Callback(null, "wv", "42");
                Assert.Equal("0:42", number.Callback(null, "rv", null));
                // A number followed by a letter also gives 0, so no leading digits are salvaged.
                number.Callback(null, "wv", "4x");
                Assert.Equal(0, number.Value);

                // Unlike IntMember, this member reads back with the culture's group separator, so
                // 12500 is returned as 12.500.
                var grouped = new FormattedIntMember();
                grouped.Callback(null, "wv", "12.500");
                Assert.Equal(12500, grouped.Value);
                Assert.Equal("0:12.500", grouped.Callback(null, "rv", null));

                // Checked holds the box state written as 1 or 0. Value is a separate text that
                // starts from Default and is replaced only by tx.
                var check = new CheckbuttonMember { Default = "Sammler" };
                check.Callback(null, "wv", "1");
                Assert.True(check.Checked);
                Assert.Equal("0:1", check.Callback(null, "rv", null));
                check.Callback(null, "wv", "0");
                Assert.Equal("0:0", check.Callback(null, "rv", null));
                Assert.Equal("Sammler", check.Value);
                check.Callback(null, "tx", "Einzeln");
                Assert.Equal("Einzeln", check.Value);

                var text = new StringMember();
                Assert.Equal("0:", text.Callback(null, "rv", null));
                // The secure string member returns its plain text on rv.
                var pin = new SecureStringMember();
                pin.Callback(null, "wv", "geheim");
                Assert.Equal("0:geheim", pin.Callback(null, "rv", null));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void Callback_SwitchesAndFocusesTheControl_AndDefersItsChangesDuringABackendCall()
        {
            var container = new Container();
            // The fake container is the parent so that focus requests and queued notifications can
            // be observed. Every PropertyChanged name is recorded in order.
            var member = new StringMember { Parent = container };
            var changed = new List<string>();
            member.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // en with 0 disables the control and en with 1 enables it.
            Assert.Equal("0:", member.Callback(null, "en", "0"));
            Assert.False(member.Enabled);
            member.Callback(null, "en", "1");
            Assert.True(member.Enabled);
            // vi with an empty value hides the control.
            member.Callback(null, "vi", "");
            Assert.False(member.Visible);
            member.Callback(null, "fo", null);
            Assert.Same(member, container.Focused);
            Assert.Equal("1:", member.Callback(null, "xx", null));

            // Deferral is on by default, so none of these changes has raised PropertyChanged yet.
            // Running the queue replays one notification per change, including both Enabled
            // changes; focus raises none.
            member.Callback(null, "wv", "Text");
            Assert.Empty(changed);
            container.Delayed.ForEach(a => a());
            Assert.Equal(new[] { "Enabled", "Enabled", "Visible", "Value" }, changed);

            // With deferral off the notification is raised at once and becomes the fifth entry.
            member.DeferredPropertyChangeEvents = false;
            member.Callback(null, "wv", "Neu");
            Assert.Equal("Value", changed[4]);

            // Init resets the member: it is visible again and Value is back to null.
            member.Init();
            Assert.True(member.Visible);
            Assert.Null(member.Value);
        }

        /// <summary>
        /// A view model item whose CheckName sets or clears an error for Name through the base
        /// class's Validate.
        /// </summary>
        private sealed class Checked : ViewModelItemBase<ForeignOrders>
        {
            public void CheckName(bool error) => Validate("Name", error, "bad");
        }

        [Fact]
        public void ValidationChainError_StaysWhenTheBindingAsksTheIndexer()
        {
            var vm = new Checked();
            vm.CheckName(true);
            // The indexer returns an empty string even while the error stands, and asking it does
            // not remove the error from HasErrors or GetErrors.
            Assert.Equal(string.Empty, ((IDataErrorInfo)vm)["Name"]);
            Assert.True(vm.HasErrors);
            Assert.Equal(new[] { "bad" }, vm.GetErrors("Name"));
            // Validating again without an error clears it.
            vm.CheckName(false);
            Assert.False(vm.HasErrors);
        }
    }
}
