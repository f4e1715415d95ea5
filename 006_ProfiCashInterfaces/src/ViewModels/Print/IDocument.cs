/*
 * Describes a printable document: its name and title, font size, print options, a read-only line
 * count, and flags and text tied to protocol output.
 */
namespace ProfiCash.Interfaces.ViewModels.Print
{
    public interface IDocument
    {
        string CryptInitVector { get; set; }
        string DocumentName { get; set; }
        string DocumentTitle { get; set; }
        int NumberOfLines { get; }
        string DlgBoxTitle { get; }
        bool IsProtocolFile { get; }
        int FontSize { get; set; }
        bool ShowPageAndFooterHeader { get; set; }
        bool IsDirectPrint { get; set; }
        string PtkReturnText { get; set; }
    }
}
