/*
 * Base class for services. It gives each service a logger created on first use, a ContextChanged
 * event, and access to one change-notification registry shared by all services. The registry is
 * set through registerNotify, and until then every notify call does nothing.
 */
using System;
using System.Reflection;
using ProfiCash.Common;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Services
{
    public abstract class Service : IService
    {
        public event EventHandler ContextChanged;

        private static IGlobalChangeNotifyRegistry notify;

        public static void registerNotify( IGlobalChangeNotifyRegistry n )
        {
            notify = n;
        }

        /// <summary>
        /// Registers only when the concrete type has a public property named Ident, whose value
        /// becomes the owner key. Without that property the call does nothing.
        /// </summary>
        public void AddNotifyListener(ChangeHandler handler, string identity = "")
        {
            var ip = GetType().GetProperty("Ident");
            if (ip != null)
            {
                var myself = ip.GetValue(this).ToString();
                notify?.AddListener(handler, myself, identity);
            }
        }

        public void RemoveNotifyListener(ChangeHandler handler, string identity = "")
        {
            var ip = GetType().GetProperty("Ident");
            if (ip != null)
            {
                var myself = ip.GetValue(this).ToString();
                notify?.RemoveListener(handler, myself, identity);
            }
        }

        private Common.Logger logger;
        /// <summary>
        /// The logger is named after the concrete type and created on first access.
        /// </summary>
        protected Common.Logger Log => logger ?? (logger = Common.Logger.Get(GetType()));
        protected Service()
        {            
        }        

        protected virtual void OnContextChanged()
        {
            ContextChanged?.Invoke(this, EventArgs.Empty);
        }

        protected void Notify(string propertyName, ChangeHandler self = null, string hint = "", string identity = "", object oldv= null, object newv = null)
        {
            notify?.RaisePropertyChanged(propertyName, self, hint, identity, oldv, newv);
        }
    }
}
