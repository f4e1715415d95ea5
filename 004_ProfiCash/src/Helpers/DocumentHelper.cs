/*
 * Static helpers for window and document titles and for direct printing: choosing a document name
 * from two titles, building tab titles, checking a company setting for direct printing, and
 * stripping a file extension.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using ProfiCash.Interfaces.Services;

namespace ProfiCash.Helpers
{
    public static class DocumentHelper
    {
        public static string GetDocumentName(string winTitle, string dlgTitle)
        {
            string docName = null;
            // winTitle must not be null; a title matching one of these patterns is kept as the
            // document name, and any other title yields dlgTitle.
            if (
                winTitle.StartsWith("Satzbeschreibung")
                || winTitle == "Lizenzvereinbarung"
                || winTitle == "Informationen zum Fusionsassistenten"
                || winTitle.Contains("nderung EBICS-Hostname")
                || winTitle.Contains("Druckvorschau Umbuchungsvorschl")
                || winTitle.EndsWith("$$$")
                || winTitle == "Protokoll" 
                || winTitle.Contains("Daten FinanzGruppe")) {

                docName = winTitle;

            }
            return docName ?? dlgTitle;
        }

        public static string GetTabTitle(string winTitle)
        {
            return TabLimitHelper.GetTabTitle(null, winTitle);
        }

        public static bool IsDirectPrintable(string filename)
        {
            // A null user service, user or company makes the lifted comparison false, so nothing
            // is direct printable in that case.
            return filename == "Kontroll-Liste"
                   && IoC.Get<IUserService>()?.GetCurrentUser()?.Company?.K_Liste == 0;
        }

        public static bool IsDirectPrintable(int docType)
        {
            return (docType == 2 && IoC.Get<IUserService>()?.GetCurrentUser()?.Company?.K_Liste == 0);
        }

        public static string GetFilenameFromPath(string path)
        {
            // Cuts at the last dot, e.g. "report.pdf" gives "report"; a path with no dot comes
            // back unchanged.
            var lastIndexOf = path.LastIndexOf('.');
            if (lastIndexOf == -1)
            {
                return path;
            }

            return path.Substring(0, lastIndexOf);
        }
    }
}
