/*
 * Holds the two texts a splash screen shows, a loading caption and a header. Both are filled from
 * the Captions resources when the object is built, and each setter stores the new text and raises
 * a change notification so a bound view shows it.
 */
#region

using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Mvvm;
using ProfiCash.Common;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models.Base;
using ProfiCash.Interfaces.ViewModels.Base;

#endregion

namespace ProfiCash.ViewModels.Base
{
    public class SplashScreenViewModel : PropertyChangedBase, ISplashScreenViewModel
    {
        #region fields

        private string header;

        private string loadingText;

        #endregion fields

        #region constructors

        public SplashScreenViewModel()
        {
            LoadingText = Captions.Spls_Loading;
            Header = Captions.Spls_BePatient;
        }

        #endregion constructors

        #region properties

        public string LoadingText
        {
            get { return loadingText; }
            set
            {
                // There is no equality check, so every assignment raises the notification, even
                // when the text is unchanged.
                loadingText = value;
                RaisePropertyChanged(() => LoadingText);
            }
        }

        public string Header
        {
            get { return header; }
            set
            {
                header = value;
                RaisePropertyChanged(() => Header);
            }
        }

        #endregion properties
    }
}
