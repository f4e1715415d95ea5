/*
 * Base for docking view models that talk to the native backend through a BackendHelper.
 * InitFromModel creates the helper, and the other members call through it, so it must run before
 * them. CallBackend returns 0 once the view model is destroyed, and both OnClosed and Dispose
 * dispose the helper.
 */
using DatabaseNative;
using DevExpress.Xpf.LayoutControl;
using System;
using System.Windows.Controls;

namespace ProfiCash.ViewModels.Base
{
	public class BackendViewModel : DockingViewModel
	{
		protected BackendHelper helper;

		public BackendHelper Helper => helper;

		public BackendViewModel(string displayName) : base (Guid.NewGuid(), displayName, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Horizontal)
		{

		}

		public virtual void InitFromModel(string t = "")
		{
			helper = new BackendHelper(this);
		}

		protected int CallBackend(int dlgNr, Action<CDatabaseNative, IntPtr> func, string param = "", bool forceCreate = false)
		{
			if (IsDestroyed)
				return 0;

			return helper.CallBackend(dlgNr, func, param, forceCreate);
		}

		public override void OnClosed()
		{
			helper.Dispose();

			base.OnClosed();
		}

		public void RegisterCustomCallback(Func<string, string, string> callback)
		{
			helper.RegisterCustomCallback(callback);
		}

		public void InvokeDelayed(Action action)
		{
			helper.InvokeDelayed(action);
		}

		public int Reinit(int dlgNr, string parameter)
		{
			return helper.Reinit(dlgNr, parameter);
		}

		public int ReInitWithMember(int dlgNr, string parameter)
		{
			// Member.Init runs on every Member property before the dialog is destroyed and created
			// again.
			helper.InitMember(this);
			return Reinit(dlgNr, parameter);
		}

		public override void Dispose()
		{
			helper.Dispose();
			base.Dispose();
		}
	}
}
