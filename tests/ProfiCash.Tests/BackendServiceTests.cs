using System;
using Caliburn.Micro;

namespace ProfiCash.Tests
{
    /// <summary>
    /// Base of the tests that take services from the container as the program registers them, over
    /// the database layer and the native backend's record store. The backend is started by
    /// DatabaseLayerTests' own setup (an instance of it per test), on an empty temp data folder.
    /// </summary>
    public abstract class BackendServiceTests : IDisposable
    {
        protected readonly DatabaseLayerTests backend = new DatabaseLayerTests();
        protected readonly SimpleContainer services = IoCRegistrationTests.Container();

        public virtual void Dispose() => backend.Dispose();

        protected T Get<T>() => (T)services.GetInstance(typeof(T), null);
    }
}
