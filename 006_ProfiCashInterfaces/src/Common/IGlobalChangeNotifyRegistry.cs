/*
 * Registry of ChangeHandler listeners, each optionally tagged with hint and identity strings, that
 * broadcasts property changes with old and new values; Suspend and Resume bracket a pause.
 */
using ProfiCash.Common;

namespace ProfiCash.Interfaces.Common
{
    public interface IGlobalChangeNotifyRegistry
    {
        void Init();        

        void AddListener(ChangeHandler sender, string hint = "", string identity = "");

        void RemoveListener(ChangeHandler sender, string hint = "", string identity = "");

        void RaisePropertyChanged(string propertyName, ChangeHandler self = null, string hint = "", string identity = "", object oldv = null, object newv = null);

        void Suspend();

        void Resume();
    }


}
