/*
 * Code-behind for the reservation position view that holds no logic beyond calling
 * InitializeComponent when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views.TransactionVolume
{
    /// <summary>
    /// Interaction logic for ReservationPositionView
    /// </summary>
    public partial class ReservationPositionView
    {
        public ReservationPositionView()
        {
            InitializeComponent();
        }
    }
}
