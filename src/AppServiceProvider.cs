/*
 * Keeps a type-to-instance dictionary so that code expecting an IServiceProvider, such as the XNA
 * ContentManager, can look services up by type. AddService checks its arguments before storing,
 * GetService reads an entry back, and RemoveService drops one.
 */
using System;
using System.Collections.Generic;

namespace MobileGame
{
    /// <summary>
    /// An implementation of IServiceProvider.
    /// </summary>
    public class AppServiceProvider : IServiceProvider
    {
        /// <summary>
        /// Adds a service to the collection.
        /// </summary>
        public void AddService(Type serviceType, object service)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }

            if (service == null)
            {
                throw new ArgumentNullException("service");
            }

            // An instance whose runtime type is not serviceType, and does not derive from or
            // implement it, is refused, so callers can cast what GetService returns to the
            // requested type.
            if (!serviceType.IsAssignableFrom(service.GetType()))
            {
                throw new ArgumentException("service does not match the specified serviceType");
            }

            // Dictionary.Add throws ArgumentException when the type is already registered, so an
            // existing service must be removed before it can be replaced.
            services.Add(serviceType, service);
        }

        /// <summary>
        /// Gets the specified service.
        /// </summary>
        public object GetService(Type serviceType)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }

            // The indexer throws KeyNotFoundException for an unregistered type instead of
            // returning null.
            return services[serviceType];
        }

        /// <summary>
        /// Removes a service to the collection.
        /// </summary>
        public void RemoveService(Type serviceType)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }

            // Removing a type that was never registered does nothing.
            services.Remove(serviceType);
        }


        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
    }
}
