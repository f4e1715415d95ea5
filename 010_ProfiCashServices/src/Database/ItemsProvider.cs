/*
 * Fills an observable collection page by page in the background. The constructor starts a
 * BackgroundWorker that calls getNextFunc(index, count), starting at index 0 with a page size of
 * 1000. Each finished page is appended to Items in the completion handler. A full page triggers a
 * request for the next offset, and a shorter page ends loading and raises Completed. The function
 * and range travel through the worker's argument and result arrays, so the handler knows which
 * offset comes next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models.Base;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Services.Database
{
    public class ItemsProvider<T, T2> : IItemsProvider<T, T2>
        where T : IModel
        where T2 : IViewModelItemBase<T>
    {
        /// <summary>
        /// get items in pages of 1000
        /// </summary>
        private const int Limit = 1000;

        /// <summary>
        /// Receives the start index and the page size, and returns at most that many items.
        /// </summary>
        private readonly Func<int, int, IEnumerable<T2>> getNextFunc;

        private BackgroundWorker backgroundWorker;

        private ObservableRangeCollection<T2> items;

        public ItemsProvider(Func<int, int, IEnumerable<T2>> getNextFunc)
        {
            this.getNextFunc = getNextFunc;

            Load();
        }

        public event EventHandler Completed;

        /// <summary>
        /// ObservableCollection that holds the fetched items
        /// </summary>
        public ObservableRangeCollection<T2> Items => this.items ?? (this.items = new ObservableRangeCollection<T2>());

        /// <summary>
        /// The worker is created and its handlers wired only on the first call. Later calls reuse
        /// it after requesting cancellation.
        /// </summary>
        private void Load()
        {
            if (this.backgroundWorker == null)
            {
                this.backgroundWorker = new BackgroundWorker() { WorkerSupportsCancellation = true };
                this.backgroundWorker.DoWork += this.BackgroundWorker_DoWork;
                this.backgroundWorker.RunWorkerCompleted += this.BackgroundWorker_RunWorkerCompleted;
            }
            else
            {
                // Cancel current background task
                this.backgroundWorker.CancelAsync();
            }

            // start async task
            this.backgroundWorker.RunWorkerAsync(new object[] { this.getNextFunc, 0, Limit });
        }

        /// <summary>
        /// If getNextFunc threw, loading stops here: no more pages are requested and Completed is
        /// not raised.
        /// </summary>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                return;
            }

            var result = (object[])e.Result;
            // after loading finished -> keep filled page as new page

            var data = ((IEnumerable<T2>)result[0]).ToArray();
            var index = (int)result[1];
            var interval = (int)result[2];

            // For example, a first page of 1000 items leads to a request at index 1000. A
            // following page of 400 is appended, and then Completed fires.
            Items.AddRange(data);

            // if another page may be available
            if (data.Length >= interval)
            {
                // work next background task
                backgroundWorker.RunWorkerAsync(new object[] { getNextFunc, index + interval, interval });
            }
            else
            {
                // cancel current background task
                backgroundWorker.CancelAsync();
                OnCompleted();
            }
        }

        /// <summary>
        /// Runs on a worker thread. The index and page size are echoed in Result so the completion
        /// handler can compute the next offset.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var data = (object[])e.Argument;
            var getNextFunc = (Func<int, int, IEnumerable<T2>>)data[0];
            var index = (int)data[1];
            var interval = (int)data[2];

            var result = getNextFunc.Invoke(index, interval);
            e.Result = new object[] { result, index, interval };
        }

        /// <summary>
        /// Raised once, after the first page that holds fewer items than the page size.
        /// </summary>
        protected virtual void OnCompleted()
        {
            Completed?.Invoke(this, EventArgs.Empty);
        }
    }
}
