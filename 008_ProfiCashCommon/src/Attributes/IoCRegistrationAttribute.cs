namespace ProfiCash.Common.Attributes
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Custom attribute to automatically register ViewModels that are instantiatiated using
    /// a dependency injection container.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class IoCRegistrationAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IoCRegistrationAttribute"/> class.
        /// </summary>
        /// <param name="Interface">define the injection interface name</param>
        /// <param name="InstantiationType">define how the instance of this class should be instantiated:
        /// Singleton or PerRequest</param>
        public IoCRegistrationAttribute(Type Interface, IoCInstantiationType InstantiationType = IoCInstantiationType.PerRequest)
        {
            // Interface is stored as given, with no check that the decorated class implements it.
            this.Interface = Interface;
            this.InstantiationType = InstantiationType;
        }

        /// <summary>
        /// gets or sets the Interface
        /// </summary>
        public Type Interface { get; private set; }

        /// <summary>
        /// gets or sets the InstantiationType
        /// </summary>
        public IoCInstantiationType InstantiationType { get; private set; }

        /// <summary>
        /// Gets the instantiation interface type from an instance of a IoCRegistrationAttribute decorated class.
        /// </summary>
        /// <param name="instance">instance of a IoCRegistrationAttribute decorated class</param>
        /// <returns>type of the interface for the instantiation</returns>
        public static Type GetInstantiationType(object instance)
        {            
            // A null instance throws here before any attribute lookup.
            var type = instance.GetType();
            // inherit is false, and the attribute itself is declared with Inherited = false. A
            // subclass of a decorated class must carry its own attribute, or the call throws.
            var ioc = type.GetCustomAttribute<IoCRegistrationAttribute>(false);
            return ioc == null ? throw new InvalidOperationException($"{type.Name} does not declare the IoCRegistrationAttribute!") : ioc.Interface;
        }
    }

    /// <summary>
    /// PerRequest is the constructor default, so an attribute given only an interface registers per
    /// request.
    /// </summary>
    public enum IoCInstantiationType
    {
        Singleton,
        PerRequest,

        // The registration switches on SingleInstance and MultiInstance and skips any other
        // value, so every further name the attributes use stands for one of the two.
        SingleInstance = Singleton,
        MultiInstance = PerRequest,

        // one instance for the container
        Single = Singleton,
        LazySingleton = Singleton,
        ContextSingleInstance = Singleton,

        // a new instance on each request
        PerContainer = PerRequest,
        Scoped = PerRequest,
        Transient = PerRequest,
        InstancePerDependency = PerRequest,
        InstancePerDependancy = PerRequest,
        PerDependency = PerRequest,
        Instance = PerRequest,
        NewInstance = PerRequest,
        NewInstanceEveryTime = PerRequest,
        NewInstancePerCall = PerRequest,
        New = PerRequest,
        NEW = PerRequest,
        NewObject = PerRequest,
        Factory = PerRequest,
        InstancePerResolve = PerRequest,
        PerResolve = PerRequest,
        InstancePerUse = PerRequest,
        PerInstance = PerRequest,
        NonShared = PerRequest,
        NonSingleton = PerRequest,
        eMultiInstance = PerRequest,
        Instanciating = PerRequest,
        EachIndividual = PerRequest,

        // the default of the attribute
        Normal = PerRequest,
        DEFAULT = PerRequest,
        ContainerDefault = PerRequest,
        Auto = PerRequest,
        ProfiCash = PerRequest
    }
}
