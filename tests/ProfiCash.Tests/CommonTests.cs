/*
 * Checks helpers from ProfiCash.Common against files in a temp folder of its own: the INI reader
 * and writer, the IBAN checks and the split of a German IBAN, the conversion between strings and
 * zero-terminated byte arrays, and a collection that reports changes of the items it holds. xUnit
 * makes one instance per test. The constructor creates that instance's folder, and Dispose deletes
 * it with everything in it, so no test sees another's files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using ProfiCash.Common;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Extensions;
using Xunit;

namespace ProfiCash.Tests
{
    public class CommonTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" form is 32 hex digits without dashes, so each instance gets a folder
        /// name of its own under the temp path.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "pc-common-" + Guid.NewGuid().ToString("N"));

        public CommonTests() => Directory.CreateDirectory(root);

        public void Dispose() => Directory.Delete(root, true);

        [Fact]
        public void IniFileHelper_ReadsSectionsAndKeys_StaticAndInstance_AndWritesValues()
        {
            string path = Path.Combine(root, "bank.ini");
            // The file mixes a comment line, spaces around a key and its value, and a value that
            // itself holds semicolons, and the reads below depend on each of these.
            File.WriteAllLines(path, new[]
            {
                "; comment",
                "[INI]",
                " Daten = C:\\PC\\daten ",
                "[PPDS1]",
                "V=1",
                "Mobilfunk_A=1;A;B;N;5;10;",
                "[PPDS2]",
                "V=2",
            });

            // Section and key are matched without regard to case, and the value comes back with
            // the spaces around it trimmed.
            Assert.Equal("C:\\PC\\daten", IniFileHelper.ReadValue("ini", "DATEN", path, "x"));
            // A missing key and a missing file both give back the default that is passed last.
            Assert.Equal("x", IniFileHelper.ReadValue("INI", "fehlt", path, "x"));
            Assert.Equal("x", IniFileHelper.ReadValue("INI", "Daten", Path.Combine(root, "none.ini"), "x"));

            var ini = new IniFileHelper(path);
            Assert.Equal("2", ini.IniReadValue("PPDS2", "V"));
            // The instance reader answers an empty string, not null, for a section that is not in
            // the file.
            Assert.Equal("", ini.IniReadValue("PPDS3", "V"));
            Assert.Equal(new[] { "INI", "PPDS1", "PPDS2" }, ini.ReadSections().ToArray());
            // Keys come back in file order, and the section name is matched without case here too.
            Assert.Equal(new[] { "V", "Mobilfunk_A" }, ini.ReadKeys("ppds1").ToArray());
            // A file that does not exist gives no sections rather than an exception.
            Assert.Empty(new IniFileHelper(Path.Combine(root, "none.ini")).ReadSections());

            // Writing "v" rewrites the existing "V" in place instead of adding a second key. "Neu"
            // is appended after PPDS1's keys and D11 becomes a new section. The asserts below
            // check that order and that PPDS2 stays untouched.
            ini.IniWriteValue("PPDS1", "v", "3");
            ini.IniWriteValue("PPDS1", "Neu", "4");
            ini.IniWriteValue("D11", "HBCI", "1");
            Assert.Equal("3", ini.IniReadValue("PPDS1", "V"));
            Assert.Equal(new[] { "V", "Mobilfunk_A", "Neu" }, ini.ReadKeys("PPDS1").ToArray());
            Assert.Equal("2", ini.IniReadValue("PPDS2", "V"));
            Assert.Equal("1", ini.IniReadValue("D11", "HBCI"));
        }

        [Fact]
        public void SepaTools_ChecksIbans_AndSplitsAGermanIban()
        {
            var tools = SepaTools.Instance;
            // Spaces inside an IBAN are accepted, as the GB value shows, while a dash gives a
            // parameter error. A wrong check number, an unknown country prefix and a DE value one
            // digit short each map to their own code.
            Assert.Equal((int)SepaTools.ErrorCode.ALL_OK, tools.CheckIban("DE89370400440532013000"));
            Assert.Equal((int)SepaTools.ErrorCode.ALL_OK, tools.CheckIban("GB29 NWBK 6016 1331 9268 19"));
            Assert.Equal((int)SepaTools.ErrorCode.CHECKSUM, tools.CheckIban("DE88370400440532013000"));
            Assert.Equal((int)SepaTools.ErrorCode.ISOLKZ, tools.CheckIban("XY89370400440532013000"));
            Assert.Equal((int)SepaTools.ErrorCode.NOTSUPPORTED, tools.CheckIban("DE8937040044053201300"));
            Assert.Equal((int)SepaTools.ErrorCode.PARAMERROR, tools.CheckIban("DE89-370400440532013000"));
            // The country check takes a lower-case code and answers a non-negative value for it.
            Assert.True(tools.CheckIbanLand("de", 1) >= 0);
            Assert.Equal((int)SepaTools.ErrorCode.ISOLKZ, tools.CheckIbanLand("XY", 1));

            var blzKonto = new SepaTools.BlzKontoStruct();
            // For this German IBAN the bank code is the eight digits after the check digits and
            // the account is the remaining ten, leading zero kept. A wrong check number makes the
            // split fail with the same code that CheckIban gives.
            Assert.Equal(0, tools.GetBlzKonto("DE89370400440532013000", ref blzKonto));
            Assert.Equal("37040044", blzKonto.BLZ);
            Assert.Equal("0532013000", blzKonto.Konto);
            Assert.Equal((int)SepaTools.ErrorCode.CHECKSUM, tools.GetBlzKonto("DE88370400440532013000", ref blzKonto));

            string blz = "37040044", kto = "532013000", bic = "", iban = "";
            // The account goes in without its leading zero and is padded back to ten digits in the
            // IBAN built from it.
            Assert.Equal(0, tools.ConvertBlzKonto(ref blz, ref kto, ref bic, ref iban));
            Assert.Equal("DE89370400440532013000", iban);
        }

        [Fact]
        public void Extensions_ConvertToAndFromCStrings()
        {
            // "Müller" gives seven bytes, one per character plus the closing zero, with ü as the
            // single byte 0xFC rather than a multi-byte sequence.
            byte[] bytes = "Müller".AsCString();
            Assert.Equal(7, bytes.Length);
            Assert.Equal(0, bytes[6]);
            Assert.Equal(0xFC, bytes[1]);

            var buffer = new byte[512];
            Array.Copy(bytes, buffer, bytes.Length);
            // A byte after the terminator must not show up, so AsString stops at the first zero.
            // An array with no zero at all, such as "abc", is read to its end.
            buffer[20] = (byte)'x';
            Assert.Equal("Müller", buffer.AsString());
            Assert.Equal("abc", new byte[] { 97, 98, 99 }.AsString());
            Assert.Equal(new byte[] { 0 }, ((string)null).AsCString());
        }

        /// <summary>
        /// Item raises PropertyChanged only when Change is called, so the test decides exactly when
        /// an item changes.
        /// </summary>
        private class Item : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;

            public void Change() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Value"));
        }

        [Fact]
        public void TrulyObservableCollection_ReportsChangesOfTheItemsItHolds()
        {
            var item = new Item();
            var items = new TrulyObservableCollection<Item>(new[] { item });
            var changed = new List<Item>();
            items.ItemChanged += (sender, e) => changed.Add(e.ChangedItem);

            // Once Clear has removed the item, the collection must stop listening to it, so only
            // the first Change is recorded.
            item.Change();
            items.Clear();
            item.Change();

            Assert.Equal(new[] { item }, changed);
        }
    }
}
