using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;

namespace ProfiCash.Services
{
    /// <summary>
    /// Collects the print documents of a run (for example the control lists of a data transfer)
    /// and shows them together in one document selection.
    /// </summary>
    [IoCRegistration(typeof(IPrintCollection), IoCInstantiationType.SingleInstance)]
    public class PrintCollection : IPrintCollection
    {
        private readonly IMainWindowViewModel mainWindowViewModel;
        private readonly List<IDocument> collectedDocuments = new List<IDocument>();
        private bool started;

        public PrintCollection(IMainWindowViewModel mainWindowViewModel)
        {
            this.mainWindowViewModel = mainWindowViewModel;
        }

        public void Add(IDocument document)
        {
            collectedDocuments.Add(document);
        }

        /// <summary>
        /// From now on print previews are collected instead of shown. With reset the documents
        /// collected before are dropped.
        /// </summary>
        public void Start(bool reset)
        {
            if (reset)
            {
                collectedDocuments.Clear();
            }

            started = true;
        }

        /// <summary>
        /// Ends the collecting and shows the collected documents in a new document selection;
        /// they are handed over to it, so the collection is empty afterwards. Without documents
        /// nothing is shown.
        /// </summary>
        public void Show()
        {
            started = false;

            if (!collectedDocuments.Any())
            {
                return;
            }

            var documents = collectedDocuments.ToList();
            collectedDocuments.Clear();

            // Callers include backend callbacks, so the view is opened on the UI thread.
            Application.Current.Dispatcher.Invoke(async () =>
            {
                await mainWindowViewModel.SelectAndAddViewModelIfNotExists<IPrintDocumentSelectionViewModel>(
                    null,
                    (vm, isNew) => vm.LoadData(documents),
                    Guid.NewGuid().ToString());
            });
        }

        public bool IsStarted()
        {
            return started;
        }

        /// <summary>
        /// A copy of the documents collected so far.
        /// </summary>
        public IReadOnlyList<IDocument> GetDocuments()
        {
            return collectedDocuments.ToList();
        }
    }
}
