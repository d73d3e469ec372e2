/*
 * Keeps a static, type-keyed registry of lazy singletons. Register stores a factory for T and
 * replaces any earlier one. Resolve runs the factory on the first request and then returns that
 * same object. An unregistered type, or a factory that throws, yields null.
 */
using Telbera.MobileAction.Models;
using System;
using System.Collections.Generic;

namespace Telbera.MobileAction.DependencyService
{
    public static class ServiceContainer
    {
        static readonly Dictionary<Type, Lazy<object>> services = new Dictionary<Type, Lazy<object>>();

        public static void Register<T>(Func<T> function)
        {
            services[typeof(T)] = new Lazy<object>(() => function());
        }

        public static T Resolve<T>()
        {
            return (T)Resolve(typeof(T));
        }

        public static object Resolve(Type type)
        {
            try
            {
                if (services.TryGetValue(type, out var service))
                {
                    return service.Value;
                }
                throw new KeyNotFoundException(type.Name);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
