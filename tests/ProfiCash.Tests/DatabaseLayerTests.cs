/*
 * Each instance sets WPCINIPATH to a wpc.ini in its own temp folder that names a data folder. It
 * then registers a delegate that records every DataChanged as "mode:ident" and starts the backend.
 * Dispose undoes these steps in reverse order: close the backend, clear the callback, restore the
 * variable, delete the folder. The tests drive services, cursors and backend functions as the
 * program does, and check both the answers and the recorded changes. BackendServiceTests reuses
 * this setup by holding an instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DatabaseCallbacks;
using DatabaseNative;
using ProfiCash.Common.Extensions;
using ProfiCash.Interfaces.Models;
using ProfiCash.Models;
using ProfiCash.Services;
using ProfiCash.Services.Database;
using Xunit;

namespace ProfiCash.Tests
{
    /// <summary>
    /// The services over the database layer and the native backend's record store, joined as
    /// the program joins them: the DataChanged callback registered and the backend started
    /// (InitPrg), on a data folder that a wpc.ini under a temp folder names.
    /// </summary>
    [Collection("Native backend")]
    public class DatabaseLayerTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "pc-db-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The earlier value is kept for Dispose, because the process environment is shared by
        /// every test.
        /// </summary>
        private readonly string savedIniPath = Environment.GetEnvironmentVariable("WPCINIPATH");
        private readonly CDatabaseNative native = new CDatabaseNative();
        private readonly List<string> changes = new List<string>();
        /// <summary>
        /// Held in a field for the life of the instance, so the delegate stays reachable for as
        /// long as it is registered.
        /// </summary>
        private readonly DelegateDataChangedCallback dataChanged;

        public DatabaseLayerTests()
        {
            Directory.CreateDirectory(root);
            File.WriteAllText(Path.Combine(root, "wpc.ini"), "[INI]\ndaten=" + Path.Combine(root, "daten") + "\n");
            Environment.SetEnvironmentVariable("WPCINIPATH", Path.Combine(root, "wpc.ini"));
            dataChanged = (mode, pdbf, prec, ident) => changes.Add(mode + ":" + ident);
            new CDatabaseCallbacks().SetDelegateDataChangedCallback(dataChanged);
            // InitPrg ignores its three arguments and resets the record store, so null is enough
            // here.
            native.InitPrg(null, null, null);
        }

        public void Dispose()
        {
            // ClosePrg resets the store too. The callback is cleared only after the backend is
            // closed.
            native.ClosePrg(1);
            new CDatabaseCallbacks().SetDelegateDataChangedCallback(null);
            Environment.SetEnvironmentVariable("WPCINIPATH", savedIniPath);
            Directory.Delete(root, true);
        }

        private static IBank Bank(int blz, string name, string ort) => new Bank { BLZ = blz, Name = name, Ort = ort, PZV = "", BIC = "" };

        [Fact]
        public void BankService_UpdatesReadsListsAndDeletes_AndASecondRunReadsWhatTheFirstWrote()
        {
            var banks = new BankService();
            // The banks are written out of code order, and 10010000 twice. The second write
            // replaces the first, as GetByPK and the code-ordered GetAll show.
            Assert.True(banks.Update(Bank(30010000, "Bank C", "Köln")));
            Assert.True(banks.Update(Bank(10010000, "Bank A", "Berlin")));
            Assert.True(banks.Update(Bank(20010000, "Bank B", "Aachen")));
            Assert.True(banks.Update(Bank(10010000, "Bank A2", "Berlin")));

            Assert.Equal("Bank A2", banks.GetByPK(10010000).Name);
            Assert.Equal(new[] { 10010000, 20010000, 30010000 }, banks.GetAll().Select(b => b.BLZ).ToArray());
            Assert.Equal("Bank B", banks.GetBankName(20010000));
            // An unknown code gives a text built from the code, or the fallback name when one is
            // passed.
            Assert.Equal("Bank mit Bankleitzahl 99999999", banks.GetBankName(99999999));
            Assert.Equal("Sparkasse", banks.GetBankName(99999999, "Sparkasse"));

            Assert.True(banks.Delete(Bank(20010000, "", "")));
            Assert.Null(banks.GetByPK(20010000));
            // Deleting a bank that is no longer there answers false.
            Assert.False(banks.Delete(Bank(20010000, "", "")));
            // The list shows mode 1 for the first write of each of the three codes, mode 2 for the
            // rewrite of 10010000 and mode 3 for the delete. The failed delete raises nothing.
            Assert.Equal(new[] { "1:15000", "1:15000", "1:15000", "2:15000", "3:15000" }, changes);

            // After the backend is restarted, a new service still reads what the first one wrote,
            // without the deleted bank and with Köln as the town.
            native.ClosePrg(1);
            native.InitPrg(null, null, null);

            var again = new BankService();
            Assert.Equal(new[] { "Bank A2", "Bank C" }, again.GetAll().Select(b => b.Name).ToArray());
            Assert.Equal("Köln", again.GetByPK(30010000).Ort);
        }

        [Fact]
        public void BankService_InADialogContext_WritesThroughTheDialogsRecord()
        {
            IntPtr window = IntPtr.Zero;
            // dlg_create fills in the window handle that the DbContext below uses to write through
            // the dialog's record.
            native.dlg_create(ref window, 113);
            var context = new DbContext(native, Constants.BnkIdent, window);
            var banks = new BankService();

            Assert.True(banks.Update(context, Bank(50010000, "Neu", "Bonn")));
            Assert.True(banks.Update(context, Bank(50010000, "Neu 2", "Bonn")));
            Assert.Equal("Neu 2", banks.GetByBlz(context, 50010000).Name);
            native.dlg_destroy(window);

            // Once the dialog is gone, the two writes through it show up as a single bank with the
            // later name.
            Assert.Equal(new[] { "Neu 2" }, banks.GetAll().Select(b => b.Name).ToArray());
        }

        [Fact]
        public void Cursor_SeeksMovesAndWrites_AsTheServicesRelyOn()
        {
            var banks = new BankService();
            banks.Update(Bank(10010000, "A", "Essen"));
            banks.Update(Bank(30010000, "C", "Aachen"));
            banks.Update(Bank(20010000, "B", "Aachen"));

            // an Equal seek that misses yields nothing; a GreaterOrEqual one lands on the next key
            Assert.Empty(DatabaseConnector.OpenCursor(Constants.BnkIdent, 1, -1, 0, false, new BankService.IdxBnk1(15000000), QueryOperator.Equal));
            Assert.Equal(new[] { 20010000, 30010000 }, DatabaseConnector.OpenCursor(Constants.BnkIdent, 1, -1, 0, false, new BankService.IdxBnk1(15000000), QueryOperator.GreaterOrEqual).Select(c => c.GetInt(Constants.BnkBlz)).ToArray());
            // another index orders by its own key fields, and paging skips in that order
            Assert.Equal(new[] { 30010000, 10010000 }, DatabaseConnector.OpenCursor(Constants.BnkIdent, 2, -1, 1, false, new BankService.IdxBnk2("", 0), QueryOperator.GreaterOrEqual).Select(c => c.GetInt(Constants.BnkBlz)).ToArray());
            // With the fifth argument true and no key, the cursor walks index 1 from the end, so
            // the highest code comes first.
            Assert.Equal(new[] { 30010000, 20010000, 10010000 }, DatabaseConnector.OpenCursor(Constants.BnkIdent, 1, -1, 0, true, null, QueryOperator.Equal).Select(c => c.GetInt(Constants.BnkBlz)).ToArray());

            using (var db = DatabaseConnector.Get())
            using (var table = db.OpenTable(Constants.BnkIdent))
            {
                // Index 1 is the one keyed by bank code, as the seeks below show.
                var cursor = table.OpenCursor(1);
                // a failed seek keeps the searched key in the record and the cursor at the
                // insertion point: Previous gives the next lower key
                Assert.False(cursor.IdxEqual(new BankService.IdxBnk1(25000000)));
                Assert.Equal(25000000, cursor.GetInt(Constants.BnkBlz));
                Assert.True(cursor.Previous());
                Assert.Equal("B", cursor.GetString(Constants.BnkName));
                // The master variants behave alike. A miss below the lowest code leaves nothing
                // before it, so PreviousMaster fails, yet the searched key still stays in the
                // record.
                Assert.False(cursor.IdxEqualMaster(new BankService.IdxBnk1(5000000)));
                Assert.False(cursor.PreviousMaster());
                Assert.Equal(5000000, cursor.GetInt(Constants.BnkBlz));

                // Update rewrites the current record; Clear then Update inserts a new one
                Assert.True(cursor.IdxEqual(new BankService.IdxBnk1(10010000)));
                // The unchanged record number after Update proves a rewrite. After Top and Clear,
                // the new record with only 40010000 set gets a different number.
                int recordNr = cursor.RecordNr();
                cursor.SetString(Constants.BnkName, "A2");
                Assert.True(cursor.Update());
                Assert.Equal(recordNr, cursor.RecordNr());
                Assert.True(cursor.Top());
                Assert.True(cursor.Clear());
                cursor.SetInt(Constants.BnkBlz, 40010000);
                Assert.True(cursor.Update());
                Assert.NotEqual(recordNr, cursor.RecordNr());

                // a field never set reads empty, never null; an empty date reads as DateTime.MinValue
                Assert.Equal("", cursor.GetString(Constants.BnkName));
                Assert.Equal(DateTime.MinValue, cursor.GetDateTime(Constants.BnkName));
            }

            // In code order: the rewritten A2, then B and C, then 40010000 with its name never
            // set, read as empty.
            Assert.Equal(new[] { "A2", "B", "C", "" }, banks.GetAll().Select(b => b.Name).ToArray());
        }

        [Fact]
        public void BankingHelpers_GiveTheIbanOfABankCodeAndAccount_AndTheBankByBankCodeOrBic()
        {
            new BankService().Update(new Bank { BLZ = 37040044, Name = "Bank K", Ort = "Köln", PZV = "", BIC = "COBADEFFXXX" });
            byte[] iban = new byte[64], name = new byte[64], bic = new byte[64];

            // The IBAN is built from the bank code and the account without its leading zero.
            native.berechne_iban_DE(iban, 37040044, 532013000);
            Assert.Equal("DE89370400440532013000", iban.AsString());
            // With an empty BIC argument the bank is found by code and its BIC is filled in; the
            // name buffer may be null.
            native.get_bankname_bic("".AsCString(), 37040044, "1".AsCString(), null, bic);
            Assert.Equal("COBADEFFXXX", bic.AsString());
            // Searching by a lower-case BIC still finds the bank, so that lookup ignores case.
            native.get_bankname_bic("cobadeffxxx".AsCString(), 0, "1".AsCString(), name, new byte[64]);
            Assert.Equal("Bank K", name.AsString());
            // The stored code answers 1, and 3704004 answers 0.
            Assert.Equal(new[] { 1, 0 }, new[] { native.blz_ok(37040044), native.blz_ok(3704004) });
        }

        private class CountingNode : IDisposable
        {
            public int Disposed;
            public void Dispose() => Disposed++;
        }

        [Fact]
        public void MarshalContext_DisposedTwice_DisposesItsNodesOnce()
        {
            // marshal_context is reached by name through reflection, and its private
            // _clean_up_list gets a node that counts how often it is disposed.
            var type = typeof(CDatabaseCallbacks).Assembly.GetType("msclr.interop.marshal_context");
            var context = (IDisposable)Activator.CreateInstance(type);
            var node = new CountingNode();
            ((LinkedList<object>)type.GetField("_clean_up_list", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(context)).AddLast(node);

            // Disposing twice must not dispose the node a second time.
            context.Dispose();
            context.Dispose();
            Assert.Equal(1, node.Disposed);
        }
    }
}
