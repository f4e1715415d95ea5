using System.Windows;

namespace ProfiCash.Common
{
    /// <summary>
    /// https://stackoverflow.com/questions/1092758/can-bindings-ignore-datacontext-when-the-datacontext-is-inherited
    /// </summary>
    public class BindingProxy : Freezable
    {
        #region Overrides of Freezable

        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        #endregion

        #region Data

        /// <summary>
        /// Kept in resources as a Freezable, it receives the inherited DataContext, so elements
        /// outside the visual tree can bind through Data.
        /// </summary>
        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Data.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));

        #endregion
    }
}
