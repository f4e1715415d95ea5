/*
 * Builds a Caliburn.Micro SimpleContainer by scanning every type in ProfiCash.Services for an
 * IoCRegistrationAttribute and registering the type under the attribute's interface, either as a
 * singleton or per request. Container also reports back which types it skipped and which lifetime
 * each interface got. The test uses those reports to check that each registered interface resolves
 * to an instance of itself with the lifetime its attribute names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Caliburn.Micro;
using ProfiCash.Common.Attributes;
using Xunit;

namespace ProfiCash.Tests
{
    /// <summary>
    /// The services of ProfiCash.Services as 004's Bootstrapper.RegisterByIoCRegistrationAttribute
    /// registers them in a Caliburn SimpleContainer (004 does not build under Mono, so the lines
    /// that walk the attributes are repeated here). The service tests take their services from it.
    /// </summary>
    public class IoCRegistrationTests
    {
        /// <summary>Implements a method with WPF types in its signature: cannot load under Mono.</summary>
        private static readonly string[] NeedsWpf = { "INavigationService" };

        /// <summary>
        /// Both lists are optional: skipped collects types whose attribute names neither lifetime,
        /// and kinds maps each registered interface to its lifetime. With null arguments, nothing
        /// is collected.
        /// </summary>
        internal static SimpleContainer Container(List<Type> skipped = null, Dictionary<Type, IoCInstantiationType> kinds = null)
        {
            var container = new SimpleContainer();
            var registeredTypes = new HashSet<Type>();

            foreach (var type in Assembly.Load("ProfiCash.Services").GetTypes())
            {
                // With inherit set to false, only an attribute declared on the type itself counts,
                // so a subclass of a marked service is not registered a second time.
                var ioCRegistrationAttribute = type.GetCustomAttribute<IoCRegistrationAttribute>(false);
                if (ioCRegistrationAttribute is null)
                {
                    continue;
                }
                // A second type claiming an interface that is already registered makes the whole
                // build throw instead of letting one registration silently replace the other.
                if (registeredTypes.Contains(ioCRegistrationAttribute.Interface))
                {
                    throw new InvalidOperationException($"{ioCRegistrationAttribute.Interface.Name} has already been registered in the IoC container!");
                }

                switch (ioCRegistrationAttribute.InstantiationType)
                {
                    case IoCInstantiationType.SingleInstance:
                        // The null key registers the implementation by interface type alone, which
                        // is how GetInstance(entry.Key, null) finds it below.
                        container.RegisterSingleton(ioCRegistrationAttribute.Interface, null, type);
                        break;
                    case IoCInstantiationType.MultiInstance:
                        container.RegisterPerRequest(ioCRegistrationAttribute.Interface, null, type);
                        break;
                    default:
                        skipped?.Add(type);
                        // The continue skips the bookkeeping below, so a skipped type neither
                        // reserves its interface nor shows up in kinds.
                        continue;
                }
                registeredTypes.Add(ioCRegistrationAttribute.Interface);
                kinds?.Add(ioCRegistrationAttribute.Interface, ioCRegistrationAttribute.InstantiationType);
            }
            return container;
        }

        [Fact]
        public void EveryMarkedServiceResolvesAsTheKindItsAttributeNames()
        {
            var skipped = new List<Type>();
            var kinds = new Dictionary<Type, IoCInstantiationType>();
            var container = Container(skipped, kinds);

            // Every attribute in the assembly must name one of the two handled lifetimes.
            Assert.Empty(skipped);
            Assert.NotEmpty(kinds);
            // The filter matches the interface's simple name against NeedsWpf.
            foreach (var entry in kinds.Where(r => !NeedsWpf.Contains(r.Key.Name)))
            {
                // Resolving twice and comparing identity is what separates a singleton from a
                // per-request registration.
                var first = container.GetInstance(entry.Key, null);
                var second = container.GetInstance(entry.Key, null);
                Assert.IsAssignableFrom(entry.Key, first);
                if (entry.Value == IoCInstantiationType.SingleInstance)
                {
                    Assert.Same(first, second);
                }
                else
                {
                    Assert.NotSame(first, second);
                }
            }
        }
    }
}
