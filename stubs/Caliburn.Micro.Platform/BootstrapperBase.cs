// Stand-in for BootstrapperBase of Caliburn.Micro's WPF part (package Caliburn.Micro, not served).
// Written from its one user, 004's Bootstrapper: ctor(bool useApplication), Application,
// Initialize, and the overridden Configure, GetInstance, GetAllInstances, BuildUp and OnStartup.
using System;
using System.Collections.Generic;
using System.Windows;

namespace Caliburn.Micro
{
    public abstract class BootstrapperBase
    {
        private readonly bool useApplication;
        private bool isInitialized;

        protected BootstrapperBase(bool useApplication = true)
        {
            this.useApplication = useApplication;
        }

        /// <summary>The running application, taken in Initialize when the bootstrapper uses it.</summary>
        protected Application Application { get; set; }

        /// <summary>
        /// Points IoC at GetInstance, GetAllInstances and BuildUp, calls Configure and, when the
        /// bootstrapper uses the application, has OnStartup run on the application's Startup. Runs
        /// once; later calls do nothing.
        /// </summary>
        public void Initialize()
        {
            if (isInitialized)
            {
                return;
            }

            isInitialized = true;

            IoC.GetInstance = GetInstance;
            IoC.GetAllInstances = GetAllInstances;
            IoC.BuildUp = BuildUp;

            if (useApplication)
            {
                PrepareApplication();
            }

            Configure();
        }

        private void PrepareApplication()
        {
            Application = Application.Current;
            if (Application != null)
            {
                Application.Startup += OnStartup;
            }
        }

        protected virtual void Configure()
        {
        }

        protected virtual void OnStartup(object sender, StartupEventArgs e)
        {
        }

        protected abstract object GetInstance(Type service, string key);

        protected abstract IEnumerable<object> GetAllInstances(Type service);

        protected abstract void BuildUp(object instance);
    }
}
