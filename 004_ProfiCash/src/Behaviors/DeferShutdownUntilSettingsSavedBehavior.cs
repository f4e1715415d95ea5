/*
 * On the main window's first close, it saves the window state to Settings, and also the position
 * and size unless the window is minimized, then saves the ribbon layout and cancels the close. It
 * then awaits CloseAllDockingViews. Only if that succeeds and the native ClosePrg(1) returns 1
 * does it wait for Settings.Default.IsActive to turn false and close again, and the isClosing flag
 * lets that second close through.
 */
using System;
using System.Windows;
using System.Threading.Tasks;

using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core;

using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Properties;
using System.ComponentModel;
using DatabaseNative;

namespace ProfiCash.Behaviors
{
	// Applies to Window Class
	public class DeferShutdownUntilSettingsSavedBehavior : Behavior<DXWindow>
	{
		bool isClosing;

		protected override void OnAttached()
		{
			base.OnAttached();
			AssociatedObject.Closing += MainWindow_Closing;
		}

		protected override void OnDetaching()
		{
			base.OnDetaching();
			AssociatedObject.Closing -= MainWindow_Closing;
		}

		private async void MainWindow_Closing(object sender, CancelEventArgs e)
		{
			// If we are already in the middle of being closed, let the window close
			if (isClosing)
				return;

			isClosing = true;

			Settings.Default.MainWindowState = ((IMainWindowViewModel)AssociatedObject.DataContext).MainWindowState;
			if (((IMainWindowViewModel)AssociatedObject.DataContext).MainWindowState != WindowState.Minimized)
			{
				Settings.Default.MainWindowLeft = ((IMainWindowViewModel)AssociatedObject.DataContext).MainWindowLeft;
				Settings.Default.MainWindowTop = ((IMainWindowViewModel)AssociatedObject.DataContext).MainWindowTop;
				Settings.Default.MainWindowWidth = ((IMainWindowViewModel)AssociatedObject.DataContext).MainWindowWidth;
				Settings.Default.MainWindowHeight = ((IMainWindowViewModel)AssociatedObject.DataContext).MainWindowHeight;
			}
			Settings.Default.Save();

			((IMainWindowViewModel)AssociatedObject.DataContext).SaveRibbonLayout();
			// This must be set before the first await, since the async void handler hands control
			// back to the window there.
			e.Cancel = true;

			var result = await ((IMainWindowViewModel)AssociatedObject.DataContext).CloseAllDockingViews();
			if (result)
			{
				// Task.Run keeps the native call off the UI thread while it is awaited.
				int iResult = await Task.Run(() => { return new CDatabaseNative().ClosePrg(1); });

				if (iResult == 1)
				{
					// This blocks the UI thread, checking every millisecond, until IsActive
					// becomes false.
					while (ProfiCash.Properties.Settings.Default.IsActive)
					{
						System.Threading.Thread.Sleep(1);
					}
					AssociatedObject.Close();
					return;
				}
			}
			// Reached when the docking views or ClosePrg refused to close; clearing the flag makes
			// the next close attempt run the whole sequence again.
			isClosing = false;
		}
	}
}
