using System.Collections.Generic;
using System.Linq;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Common;

namespace ProfiCash.Services
{
    /// <summary>
    /// App-wide registry of change listeners. A listener names the hint it listens to (a type name
    /// such as "IPaymentOrder", or the table ident of a data service such as "14000") and
    /// optionally an identity; a change raised with that hint reaches it, unless the listener
    /// names another identity than the change or is the sender itself.
    /// </summary>
    [IoCRegistration(typeof(IGlobalChangeNotifyRegistry), IoCInstantiationType.SingleInstance)]
    public class GlobalChangeNotifyRegistry : IGlobalChangeNotifyRegistry
    {
        private readonly List<Listener> listeners = new List<Listener>();
        private readonly List<KeyValuePair<ChangeHandler, ChangeArgs>> heldChanges = new List<KeyValuePair<ChangeHandler, ChangeArgs>>();
        private int suspendCount;

        /// <summary>
        /// Hands the registry to the data services, whose change notices and listeners go through
        /// it.
        /// </summary>
        public void Init()
        {
            Service.registerNotify(this);
        }

        public void AddListener(ChangeHandler sender, string hint = "", string identity = "")
        {
            lock (listeners)
            {
                if (!listeners.Any(x => x.Matches(sender, hint, identity)))
                {
                    listeners.Add(new Listener(sender, hint, identity));
                }
            }
        }

        public void RemoveListener(ChangeHandler sender, string hint = "", string identity = "")
        {
            lock (listeners)
            {
                listeners.RemoveAll(x => x.Matches(sender, hint, identity));
            }
        }

        public void RaisePropertyChanged(string propertyName, ChangeHandler self = null, string hint = "", string identity = "", object oldv = null, object newv = null)
        {
            var change = new ChangeArgs { PropertyName = propertyName, Hint = hint ?? string.Empty, Identity = identity ?? string.Empty, OldValue = oldv, NewValue = newv };

            // While suspended, changes are held and passed on when notification resumes.
            if (suspendCount > 0)
            {
                heldChanges.Add(new KeyValuePair<ChangeHandler, ChangeArgs>(self, change));
                return;
            }

            Notify(self, change);
        }

        public void Suspend()
        {
            suspendCount++;
        }

        /// <summary>
        /// Ends one Suspend; when the last one ends, the changes held meanwhile are passed on,
        /// each distinct change once.
        /// </summary>
        public void Resume()
        {
            if (suspendCount > 0)
            {
                suspendCount--;
            }

            if (suspendCount == 0)
            {
                var held = heldChanges.ToList();
                heldChanges.Clear();
                foreach (var item in held.GroupBy(x => new { x.Value.PropertyName, x.Value.Hint, x.Value.Identity }).Select(x => x.Last()))
                {
                    Notify(item.Key, item.Value);
                }
            }
        }

        private void Notify(ChangeHandler self, ChangeArgs change)
        {
            // Changes also come from backend callbacks on other threads. A copy is notified, so
            // that listeners may add or remove listeners while they are notified.
            List<Listener> current;
            lock (listeners)
            {
                current = listeners.ToList();
            }

            foreach (var listener in current)
            {
                if (listener.Hint == change.Hint
                    && (listener.Identity.Length == 0 || listener.Identity == change.Identity)
                    && (self == null || listener.Handler != self))
                {
                    listener.Handler((object)self ?? this, change);
                }
            }
        }

        private class Listener
        {
            public Listener(ChangeHandler handler, string hint, string identity)
            {
                Handler = handler;
                Hint = hint ?? string.Empty;
                Identity = identity ?? string.Empty;
            }

            public ChangeHandler Handler { get; }

            public string Hint { get; }

            public string Identity { get; }

            public bool Matches(ChangeHandler handler, string hint, string identity)
            {
                return Handler == handler && Hint == (hint ?? string.Empty) && Identity == (identity ?? string.Empty);
            }
        }
    }
}
