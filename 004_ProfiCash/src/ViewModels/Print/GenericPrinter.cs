/*
 * Wraps a Document's rows in a DevExpress CollectionViewLink for preview and printing, rendering
 * each row with the GenericPrintLineTemplate resource. A page header and footer are added only
 * when the document allows them. The footer carries the current time, the application title, and
 * the current user's company and user value.
 */
using DevExpress.Xpf.Printing;

using ProfiCash.Helpers;

using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System;

using Caliburn.Micro;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;

namespace ProfiCash.ViewModels.Print
{
  public class GenericPrinter
  {
    public CollectionViewLink PreparePrintData(Document document)
    {
      var docLink = new CollectionViewLink() { DetailTemplate = ResourceHelper.GetResource<DataTemplate>("GenericPrintLineTemplate") };

      var viewSource = new CollectionViewSource { Source = document.PrintRows };
      docLink.CollectionView = viewSource.View;

      var docName = document.DocumentName;

      if (document.ShowPageAndFooterHeader)
      {
        docLink.PageHeaderTemplate = ResourceHelper.GetResource<DataTemplate>("PageHeaderTemplate");
        docLink.PageHeaderData = new PageHeaderData(BankHelper.BankLogoFilename, docName, "ProfiCashLogo", new List<string>());

        string footerUser = "";
        string footerCompany = "";

        // Company and user stay empty when no current user is returned.
        IUser user = IoC.Get<IUserService>().GetCurrentUser();
        if (user != null)
        {
          ICompany cmp = IoC.Get<ICompanyService>().GetByPK(user.FrmNr);
          footerCompany = cmp.Name;
          footerUser = user.UserValue;
        }

        docLink.PageFooterTemplate = ResourceHelper.GetResource<DataTemplate>("PageFooterTemplate");
        // {0:g} formats the current date and time in the general short pattern of the current
        // culture.
        docLink.PageFooterData = new PageFooterData(String.Format( "{0:g}", DateTime.Now), VersionHelper.ApplicationTitleAndVersion, footerCompany, footerUser);
      }

      docLink.DocumentName = docName;

      docLink.ApplySavedPageSettings();

      return docLink;
    }
  }
}
