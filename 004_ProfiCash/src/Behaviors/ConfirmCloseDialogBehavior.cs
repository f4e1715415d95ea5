/*
 * Attached to a DXWindow, it makes closing a dialog ask the dialog's view model first, which is
 * the DataContext of the window's Content. For view models that also load data, it cancels the
 * first close, awaits AbortLoading and then closes again, with a flag set so that pass skips
 * confirmation. On Closed it notifies the view model and unlinks it from ViewRegistry.
 */
using System.Windows;
using System.Windows.Controls;

using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core;

using ProfiCash.Helpers;
using ProfiCash.Interfaces.ViewModels.Base;
using System.Windows.Input;
using System.Threading.Tasks;

namespace ProfiCash.Behaviors
{
	// Applies to Window Class
	public class ConfirmCloseDialogBehavior : Behavior<DXWindow>
	{
		protected override void OnAttached()
		{
			base.OnAttached();
			AssociatedObject.Closing += OnClosing;
			AssociatedObject.Closed += OnClosed;
			AssociatedObject.PreviewKeyDown += OnPreviewKeyDown;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.Closing -= OnClosing;
			AssociatedObject.Closed -= OnClosed;
			AssociatedObject.PreviewKeyDown -= OnPreviewKeyDown;
			base.OnDetaching();
		}

		bool isAlreadyClosing;

		private async void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			var content = AssociatedObject.Content as FrameworkElement;
			var view = content?.DataContext as IDialogViewModel;
			if (view != null)
			{
				if (!isAlreadyClosing)
					e.Cancel = !view.ConfirmClose();
			}
			if (!isAlreadyClosing && view is ILoadDataViewModel loadingViewModel)
			{
				if (!e.Cancel)
				{
					// The cancel must come before the first await, because the async void handler
					// returns to the window there and the close would otherwise go ahead before
					// loading is aborted.
					e.Cancel = true;
					isAlreadyClosing = true;
					await loadingViewModel.AbortLoading();
					// The continuation resumes only after the current Closing event has returned,
					// even when AbortLoading finished synchronously, so Close is not called from
					// inside Closing.
					await Task.Delay(1);
					AssociatedObject.Close();
				}
			}
		}

		private void OnClosed(object sender, System.EventArgs e)
		{
			var content = AssociatedObject.Content as FrameworkElement;
			var view = content?.DataContext as IDialogViewModel;
			if (view != null)
			{
				view.OnClosed();
				ViewRegistry.Instance.UnlinkView(view);
			}
		}

		private void OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				// Escape goes through Close, so the Closing confirmation applies to it too.
				AssociatedObject.Close();
				e.Handled = true;
			}
		}
	}
}
