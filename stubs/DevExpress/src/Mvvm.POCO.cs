// Stand-in for DevExpress MVVM's POCO view models (DevExpress.Mvvm.POCO.ViewModelSource), written
// from the project's callers. WPF does not run here; this part is non-visual and does its work:
// it generates at run time a subclass of the view model class that
//  - raises INotifyPropertyChanged.PropertyChanged when a public virtual property is set to a new value,
//  - answers a virtual get-only property of an interface type (a service such as IMessageBoxService)
//    from the view model's service container (ISupportServices),
//  - offers a command property "XCommand" for each public parameterless void method X
//    (can-execute from a method "bool CanX()" where the class has one).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Input;

namespace DevExpress.Mvvm.POCO
{
    public static class ViewModelSource
    {
        private static readonly Dictionary<Type, Type> generatedTypes = new Dictionary<Type, Type>();
        private static ModuleBuilder module;

        public static T Create<T>(Expression<Func<T>> constructorExpression) where T : class
        {
            var newExpression = constructorExpression.Body as NewExpression;
            if (newExpression == null)
            {
                throw new ArgumentException("The expression must call a constructor.", nameof(constructorExpression));
            }
            var arguments = newExpression.Arguments
                .Select(a => Expression.Lambda<Func<object>>(Expression.Convert(a, typeof(object))).Compile()())
                .ToArray();
            var parameterTypes = newExpression.Constructor.GetParameters().Select(p => p.ParameterType).ToArray();
            var constructor = GetPOCOType(typeof(T)).GetConstructor(parameterTypes);
            try
            {
                return (T)constructor.Invoke(arguments);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                throw ex.InnerException;
            }
        }

        /// <summary>The view model of the given type made with its parameterless (possibly protected) constructor.</summary>
        internal static object Create(Type type)
        {
            try
            {
                return Activator.CreateInstance(GetPOCOType(type));
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                throw ex.InnerException;
            }
        }

        private static Type GetPOCOType(Type type)
        {
            lock (generatedTypes)
            {
                if (!generatedTypes.TryGetValue(type, out var generated))
                {
                    generated = Generate(type);
                    generatedTypes.Add(type, generated);
                }
                return generated;
            }
        }

        private static Type Generate(Type baseType)
        {
            if (module == null)
            {
                var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("DevExpress.Mvvm.POCO.Generated"), AssemblyBuilderAccess.Run);
                module = assembly.DefineDynamicModule("DevExpress.Mvvm.POCO.Generated");
            }

            var builder = module.DefineType(baseType.FullName + "_" + Guid.NewGuid().ToString("N"), TypeAttributes.Public | TypeAttributes.Class, baseType);

            foreach (var constructor in baseType.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(c => c.IsPublic || c.IsFamily || c.IsFamilyOrAssembly))
            {
                DefineConstructor(builder, constructor);
            }

            var raise = DefinePropertyChanged(builder, baseType);
            var serviceContainer = DefineServiceContainer(builder, baseType);

            const BindingFlags instanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var property in baseType.GetProperties(instanceMembers).Where(p => p.GetIndexParameters().Length == 0))
            {
                var getter = property.GetGetMethod(true);
                var setter = property.GetSetMethod(true);
                if (setter != null && getter != null && !getter.IsPrivate && property.GetSetMethod() != null && IsOverridable(setter) && raise != null)
                {
                    OverrideSetter(builder, property, getter, setter, raise);
                }
                else if (setter == null && getter != null && IsOverridable(getter) && property.PropertyType.IsInterface && serviceContainer != null)
                {
                    OverrideServiceGetter(builder, property, getter, serviceContainer);
                }
            }

            var propertyNames = new HashSet<string>(baseType.GetProperties(instanceMembers).Select(p => p.Name));
            foreach (var method in baseType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                // In this stub, methods that take a parameter or return a value get no command.
                // DevExpress MVVM also makes commands for methods with one parameter, and
                // asynchronous commands for methods that return a Task.
                if (method.IsSpecialName || method.ReturnType != typeof(void) || method.GetParameters().Length != 0 || method.IsGenericMethodDefinition
                    || propertyNames.Contains(method.Name + "Command"))
                {
                    continue;
                }
                var canExecute = baseType.GetMethod("Can" + method.Name, instanceMembers, null, Type.EmptyTypes, null);
                DefineCommand(builder, method, canExecute != null && canExecute.ReturnType == typeof(bool) ? canExecute : null);
            }

            return builder.CreateType();
        }

        private static bool IsOverridable(MethodInfo method)
        {
            return method.IsVirtual && !method.IsFinal && (method.IsPublic || method.IsFamily || method.IsFamilyOrAssembly);
        }

        private static MethodAttributes OverrideAttributes(MethodInfo method)
        {
            var access = method.Attributes & MethodAttributes.MemberAccessMask;
            if (access == MethodAttributes.FamORAssem)
            {
                access = MethodAttributes.Family;
            }
            return access | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
        }

        private static void DefineConstructor(TypeBuilder builder, ConstructorInfo constructor)
        {
            var parameters = constructor.GetParameters();
            var ctor = builder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, parameters.Select(p => p.ParameterType).ToArray());
            var il = ctor.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            for (short i = 1; i <= parameters.Length; i++)
            {
                il.Emit(OpCodes.Ldarg, i);
            }
            il.Emit(OpCodes.Call, constructor);
            il.Emit(OpCodes.Ret);
        }

        // Adds the PropertyChanged event (unless the class has INotifyPropertyChanged already) and
        // returns a method (string propertyName) that raises it; null where the class raises its own.
        private static MethodInfo DefinePropertyChanged(TypeBuilder builder, Type baseType)
        {
            if (typeof(INotifyPropertyChanged).IsAssignableFrom(baseType))
            {
                return null;
            }
            builder.AddInterfaceImplementation(typeof(INotifyPropertyChanged));
            var handlerField = builder.DefineField("propertyChanged", typeof(PropertyChangedEventHandler), FieldAttributes.Private);

            var eventBuilder = builder.DefineEvent(nameof(INotifyPropertyChanged.PropertyChanged), EventAttributes.None, typeof(PropertyChangedEventHandler));
            eventBuilder.SetAddOnMethod(DefineHandlerAccessor(builder, handlerField, "add_PropertyChanged", nameof(Delegate.Combine)));
            eventBuilder.SetRemoveOnMethod(DefineHandlerAccessor(builder, handlerField, "remove_PropertyChanged", nameof(Delegate.Remove)));

            var raise = builder.DefineMethod("RaisePropertyChanged", MethodAttributes.Private | MethodAttributes.HideBySig, typeof(void), new[] { typeof(string) });
            var il = raise.GetILGenerator();
            var done = il.DefineLabel();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, handlerField);
            il.Emit(OpCodes.Brfalse_S, done);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, handlerField);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Newobj, typeof(PropertyChangedEventArgs).GetConstructor(new[] { typeof(string) }));
            il.Emit(OpCodes.Callvirt, typeof(PropertyChangedEventHandler).GetMethod(nameof(PropertyChangedEventHandler.Invoke)));
            il.MarkLabel(done);
            il.Emit(OpCodes.Ret);
            return raise;
        }

        private static MethodBuilder DefineHandlerAccessor(TypeBuilder builder, FieldInfo handlerField, string name, string delegateMethod)
        {
            var accessor = builder.DefineMethod(name,
                MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.SpecialName | MethodAttributes.NewSlot,
                typeof(void), new[] { typeof(PropertyChangedEventHandler) });
            var il = accessor.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, handlerField);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Call, typeof(Delegate).GetMethod(delegateMethod, new[] { typeof(Delegate), typeof(Delegate) }));
            il.Emit(OpCodes.Castclass, typeof(PropertyChangedEventHandler));
            il.Emit(OpCodes.Stfld, handlerField);
            il.Emit(OpCodes.Ret);
            builder.DefineMethodOverride(accessor, typeof(INotifyPropertyChanged).GetMethod(name));
            return accessor;
        }

        // Adds ISupportServices (unless the class has it already) and returns the getter of its
        // ServiceContainer; null where the class has no way to hold services.
        private static MethodInfo DefineServiceContainer(TypeBuilder builder, Type baseType)
        {
            if (typeof(ISupportServices).IsAssignableFrom(baseType))
            {
                return typeof(ISupportServices).GetProperty(nameof(ISupportServices.ServiceContainer)).GetGetMethod();
            }
            builder.AddInterfaceImplementation(typeof(ISupportServices));
            var containerField = builder.DefineField("serviceContainer", typeof(IServiceContainer), FieldAttributes.Private);
            var getter = builder.DefineMethod("get_ServiceContainer",
                MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.SpecialName | MethodAttributes.NewSlot,
                typeof(IServiceContainer), Type.EmptyTypes);
            var il = getter.GetILGenerator();
            var ready = il.DefineLabel();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, containerField);
            il.Emit(OpCodes.Brtrue_S, ready);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Newobj, typeof(ServiceContainer).GetConstructor(new[] { typeof(object) }));
            il.Emit(OpCodes.Stfld, containerField);
            il.MarkLabel(ready);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, containerField);
            il.Emit(OpCodes.Ret);
            var property = builder.DefineProperty(nameof(ISupportServices.ServiceContainer), PropertyAttributes.None, typeof(IServiceContainer), Type.EmptyTypes);
            property.SetGetMethod(getter);
            builder.DefineMethodOverride(getter, typeof(ISupportServices).GetProperty(nameof(ISupportServices.ServiceContainer)).GetGetMethod());
            return getter;
        }

        /// <summary>
        /// The generated setter compares the old and new values with object.Equals, stores the new
        /// one and raises PropertyChanged. Unlike DevExpress MVVM, it calls no method of the class
        /// named after the property, such as OnNameChanged or OnNameChanging, which DevExpress
        /// calls by convention.
        /// </summary>
        private static void OverrideSetter(TypeBuilder builder, PropertyInfo property, MethodInfo getter, MethodInfo setter, MethodInfo raise)
        {
            var type = property.PropertyType;
            var method = builder.DefineMethod(setter.Name, OverrideAttributes(setter), typeof(void), new[] { type });
            var il = method.GetILGenerator();
            var done = il.DefineLabel();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Call, getter);
            if (type.IsValueType)
            {
                il.Emit(OpCodes.Box, type);
            }
            il.Emit(OpCodes.Ldarg_1);
            if (type.IsValueType)
            {
                il.Emit(OpCodes.Box, type);
            }
            il.Emit(OpCodes.Call, typeof(object).GetMethod(nameof(object.Equals), BindingFlags.Public | BindingFlags.Static));
            il.Emit(OpCodes.Brtrue_S, done);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Call, setter);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldstr, property.Name);
            il.Emit(OpCodes.Call, raise);
            il.MarkLabel(done);
            il.Emit(OpCodes.Ret);
            builder.DefineMethodOverride(method, setter);
        }

        private static void OverrideServiceGetter(TypeBuilder builder, PropertyInfo property, MethodInfo getter, MethodInfo serviceContainer)
        {
            var method = builder.DefineMethod(getter.Name, OverrideAttributes(getter), property.PropertyType, Type.EmptyTypes);
            var il = method.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(serviceContainer is MethodBuilder ? OpCodes.Call : OpCodes.Callvirt, serviceContainer);
            il.Emit(OpCodes.Callvirt, typeof(IServiceContainer).GetMethod(nameof(IServiceContainer.GetService), Type.EmptyTypes).MakeGenericMethod(property.PropertyType));
            il.Emit(OpCodes.Ret);
            builder.DefineMethodOverride(method, getter);
        }

        private static void DefineCommand(TypeBuilder builder, MethodInfo method, MethodInfo canExecute)
        {
            var name = method.Name + "Command";
            var field = builder.DefineField("command" + method.Name, typeof(DelegateCommand), FieldAttributes.Private);
            var getter = builder.DefineMethod("get_" + name, MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.SpecialName, typeof(ICommand), Type.EmptyTypes);
            var il = getter.GetILGenerator();
            var ready = il.DefineLabel();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, field);
            il.Emit(OpCodes.Brtrue_S, ready);
            il.Emit(OpCodes.Ldarg_0);
            EmitDelegate(il, method, typeof(Action));
            if (canExecute != null)
            {
                EmitDelegate(il, canExecute, typeof(Func<bool>));
            }
            else
            {
                il.Emit(OpCodes.Ldnull);
            }
            il.Emit(OpCodes.Newobj, typeof(DelegateCommand).GetConstructor(new[] { typeof(Action), typeof(Func<bool>) }));
            il.Emit(OpCodes.Stfld, field);
            il.MarkLabel(ready);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, field);
            il.Emit(OpCodes.Ret);
            var property = builder.DefineProperty(name, PropertyAttributes.None, typeof(ICommand), Type.EmptyTypes);
            property.SetGetMethod(getter);
        }

        private static void EmitDelegate(ILGenerator il, MethodInfo method, Type delegateType)
        {
            il.Emit(OpCodes.Ldarg_0);
            if (method.IsVirtual)
            {
                il.Emit(OpCodes.Dup);
                il.Emit(OpCodes.Ldvirtftn, method);
            }
            else
            {
                il.Emit(OpCodes.Ldftn, method);
            }
            il.Emit(OpCodes.Newobj, delegateType.GetConstructor(new[] { typeof(object), typeof(IntPtr) }));
        }
    }
}
