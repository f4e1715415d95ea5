using System.Collections.ObjectModel;

namespace ProfiCash.Common.Collections
{
    /// <summary>
    /// An observable collection whose items are set through the indexer.
    /// </summary>
    public class ExtObservableCollection<T> : ObservableCollection<T>
    {
    }
}
