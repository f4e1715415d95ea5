/*
 * Contract for a docked, data-loading log view, set up with a window title and either a native
 * pointer or a file.
 */
namespace ProfiCash.Interfaces.ViewModels
{
    using System;
    using System.Text;

    using ViewModels.Base;

    public interface ILogViewModel : IDockingViewModel, ILoadDataViewModel
    {
        void OnInit(IntPtr pDoc, string winTitle);

        void OnInit(string file, string winTitle);

        void OnInit(string file, Encoding encoding, string winTitle);
    }
}
