/*
 * Collects print documents. Start takes a reset flag and IsStarted returns a bool. Add takes one
 * IDocument and Show displays the collection. GetDocuments returns a read-only list.
 */
using ProfiCash.Interfaces.ViewModels.Print;
using System.Collections.Generic;

namespace ProfiCash.Interfaces.Services
{
    public interface IPrintCollection
    {
        void Add(IDocument document);
        void Start(bool reset);
        void Show();
        bool IsStarted();
        IReadOnlyList<IDocument> GetDocuments();
    }
}
