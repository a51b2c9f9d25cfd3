// Stand-in for the FreshTinyIoC container of FreshMvvm: constructor injection, where a registered
// type is one instance and an unregistered concrete class is built anew on each resolve.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FreshTinyIoC
{
    public sealed class FreshTinyIoCContainer
    {
        readonly Dictionary<Type, Type> _registrations = new Dictionary<Type, Type>();
        readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public static FreshTinyIoCContainer Current { get; } = new FreshTinyIoCContainer();

        public void Register<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface
        {
            lock (_registrations)
            {
                _registrations[typeof(TInterface)] = typeof(TImplementation);
                _instances.Remove(typeof(TInterface));
            }
        }

        public T Resolve<T>() where T : class
        {
            lock (_registrations)
            {
                return (T)Resolve(typeof(T));
            }
        }

        object Resolve(Type type)
        {
            if (!_registrations.TryGetValue(type, out var implementation))
            {
                return Construct(type);
            }
            if (!_instances.TryGetValue(type, out var instance))
            {
                instance = Construct(implementation);
                _instances[type] = instance;
            }
            return instance;
        }

        object Construct(Type type)
        {
            if (type.IsInterface || type.IsAbstract)
            {
                throw new InvalidOperationException(type.FullName + " is not registered");
            }
            // Only the constructor with the most parameters is tried here, and a parameter that
            // can't be resolved throws, whereas TinyIoC falls back to a shorter constructor it can
            // resolve.
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
        }
    }
}
