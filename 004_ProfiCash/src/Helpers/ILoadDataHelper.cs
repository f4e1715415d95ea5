/*
 * Runs cancellable loads for view models, so that starting a new load for a view model first
 * cancels and waits out the load already running for it. LoadData registers a record with the view
 * model, its cancellation source and an end-of-load signal in a shared set. It then runs the
 * caller's task and, when the task finishes, removes the record, hides the loading panel and sets
 * the signal. AbortLoading finds that record, cancels it and waits on the signal on a pool thread.
 * One semaphore keeps the lookup in AbortLoading and the cleanup in LoadData from overlapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ProfiCash.Common;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Helpers
{
    public static class ILoadDataHelper
    {
        static Logger Log = Logger.Get("ILoadDataHelper");

        static HashSet<LoadDataViewModelObject> ViewModelObjects = new HashSet<LoadDataViewModelObject>();

        private class LoadDataViewModelObject
        {
            public ILoadDataViewModel ViewModel { get; set; }
            public CancellationTokenSource CancelTokenSource { get; set; }
            /// <summary>
            /// Starts signalled; AbortLoading resets it before cancelling, so its wait lasts until
            /// LoadData's finally block sets it again.
            /// </summary>
            public AutoResetEvent LoadingEndedEvent { get; set; }
        }

        public static async Task LoadData(this ILoadDataViewModel source, Func<CancellationTokenSource, Task> task)
        {
            // Awaited before the panel is shown, so an older load's cleanup, which hides the
            // panel, cannot run after this load has shown it.
            await AbortLoading(source);
            source.ShowLoadingPanel = true;

            CancellationTokenSource tks = new CancellationTokenSource();

            LoadDataViewModelObject vmo = new LoadDataViewModelObject()
            {
                ViewModel = source,
                CancelTokenSource = tks,
                LoadingEndedEvent = new AutoResetEvent(true)
            };
            ViewModelObjects.Add(vmo);

            try
            {
                await task(vmo.CancelTokenSource);
                // Turns a cancellation that the task ignored into OperationCanceledException,
                // which the next catch swallows like any other cancel.
                tks.Token.ThrowIfCancellationRequested();
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                Log.Debug("LoadData: " + e.ToString());
            }
            finally
            {
                await semaphore.WaitAsync();
                vmo.CancelTokenSource = null;
                ViewModelObjects.Remove(vmo);
                source.ShowLoadingPanel = false;
                tks.Dispose();
                vmo.LoadingEndedEvent.Set();
                semaphore.Release();
            }
        }

        private static readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        public static async Task AbortLoading(ILoadDataViewModel source)
        {
            await semaphore.WaitAsync();
            LoadDataViewModelObject vmo = ViewModelObjects.FirstOrDefault(x => x.ViewModel == source);
            if (vmo != null && vmo.CancelTokenSource != null)
            {
                vmo.LoadingEndedEvent.Reset();
                vmo.CancelTokenSource.Cancel();
                semaphore.Release();

                await Task.Run(() =>
                {
                    vmo.LoadingEndedEvent.WaitOne();
                    // Passing the signal on releases any other abort waiting for the same load.
                    vmo.LoadingEndedEvent.Set();
                });
            }
            else
            {
                semaphore.Release();
            }
        }
    }
}
