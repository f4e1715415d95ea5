/*
 * When the begin or end date editor opens its popup, this code-behind moves that calendar's focus
 * to the date held as text in the matching view model field. Both handlers assume DataContext is
 * the view model and the popup is a DateNavigator; otherwise the casts throw.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.DateNavigator;

using ProfiCash.ViewModels;

namespace ProfiCash.Views
{
    public partial class ManagementReturnableSepaDebitsView : UserControl
    {
        public ManagementReturnableSepaDebitsView()
        {
            InitializeComponent();
        }

        private void BeginDatePickerOpened(object sender, RoutedEventArgs e)
        {
            var viewmodel = (ManagementReturnableSepaDebitsViewModel)DataContext;
            var dateEdit = (DateEdit)sender;
            var dateNavigator = (DateNavigator)dateEdit.PopupElement;

            var date = viewmodel.WIN_235_EDIT_DATUMV.Value;
            // An unset field leaves the calendar on its default focus, while text that is set must
            // parse as a date under the current culture.
            if(date!=null)
                dateNavigator.FocusedDate = DateTime.Parse(date);
        }

        private void EndDatePickerOpened(object sender, RoutedEventArgs e)
        {
            var viewmodel = (ManagementReturnableSepaDebitsViewModel)DataContext;
            var dateEdit = (DateEdit)sender;
            var dateNavigator = (DateNavigator)dateEdit.PopupElement;

            var date = viewmodel.WIN_235_EDIT_DATUMB.Value;
            if (date != null)
                dateNavigator.FocusedDate = DateTime.Parse(date);
        }

    }

}
