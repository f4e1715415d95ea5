/*
 * Lets a view model drive a grid from outside itself: edit, cancel, commit or add rows, open and
 * close editing, expand or collapse one or all master rows, and print.
 */
using ProfiCash.Interfaces.ViewModels.Base;
using System;
using DevExpress.Xpf.Printing;

namespace ProfiCash.Interfaces.Behaviors
{
    public interface IGridControlService
    {
        void EditRow(IViewModelBase itemViewModel);
        void CancelRow();
        void CommitRow();
        void NewRow<T>(T templateViewModel)
            where T : IViewModelBase;
        /// <summary>
        /// The setup function receives the print link and returns the link to use; showModal is
        /// false unless passed.
        /// </summary>
        void PrintGrid(Func<TemplatedLink, TemplatedLink> setupFunc, bool showModal = false);
        void BeginEdit();
        void EndEdit();
        void ExpandRow<T>(T itemViewModel)
            where T : IMasterRowViewModel;
        void CollapseRow<T>(T itemViewModel)
            where T : IMasterRowViewModel;
        void ExpandAllMasterRows();
        void CollapseAllMasterRows();



    }
}
