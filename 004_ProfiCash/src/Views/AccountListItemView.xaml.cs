/*
 * Constructs the account list item view, loading its XAML-declared layout through
 * InitializeComponent.
 */
using System.Windows;

namespace ProfiCash.Views
{
    public partial class AccountListItemView
    {
        public AccountListItemView()
        {
            InitializeComponent();
        }
    }
}
