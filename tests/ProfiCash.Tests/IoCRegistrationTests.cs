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
    /// registers them (004 does not build under Mono, so the lines that walk the attributes are
    /// repeated here), resolved from a Caliburn SimpleContainer.
    /// </summary>
    public class IoCRegistrationTests
    {
        /// <summary>Implements a method with WPF types in its signature: cannot load under Mono.</summary>
        private static readonly string[] NeedsWpf = { "INavigationService" };

        [Fact]
        public void EveryMarkedServiceResolvesAsTheKindItsAttributeNames()
        {
            var container = new SimpleContainer();
            var skipped = new List<Type>();
            var registered = new Dictionary<Type, IoCRegistrationAttribute>();

            // Bootstrapper.RegisterByIoCRegistrationAttribute, over the ProfiCash.Services assembly
            foreach (var type in Assembly.Load("ProfiCash.Services").GetTypes())
            {
                var ioCRegistrationAttribute = type.GetCustomAttribute<IoCRegistrationAttribute>(false);
                if (ioCRegistrationAttribute is null)
                {
                    continue;
                }
                Assert.False(registered.ContainsKey(ioCRegistrationAttribute.Interface), ioCRegistrationAttribute.Interface.Name + " registered twice");

                switch (ioCRegistrationAttribute.InstantiationType)
                {
                    case IoCInstantiationType.SingleInstance:
                        container.RegisterSingleton(ioCRegistrationAttribute.Interface, null, type);
                        break;
                    case IoCInstantiationType.MultiInstance:
                        container.RegisterPerRequest(ioCRegistrationAttribute.Interface, null, type);
                        break;
                    default:
                        skipped.Add(type);
                        continue;
                }
                registered.Add(ioCRegistrationAttribute.Interface, ioCRegistrationAttribute);
            }

            Assert.Empty(skipped);
            Assert.NotEmpty(registered);
            foreach (var entry in registered.Where(r => !NeedsWpf.Contains(r.Key.Name)))
            {
                var first = container.GetInstance(entry.Key, null);
                var second = container.GetInstance(entry.Key, null);
                Assert.IsAssignableFrom(entry.Key, first);
                if (entry.Value.InstantiationType == IoCInstantiationType.SingleInstance)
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
