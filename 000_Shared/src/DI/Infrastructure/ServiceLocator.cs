using Microsoft.Extensions.DependencyInjection;
using System;

namespace Shared.DI.Infrastructure
{
    /// <summary>
    /// Gives classes that the container does not build access to its services. The client app
    /// hands over its provider with SetServiceProvider at start-up.
    /// </summary>
    public static class ServiceLocator
    {
        private static IServiceProvider? _serviceProvider;

        public static void SetServiceProvider(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public static T GetRequiredService<T>() where T : notnull
        {
            return _serviceProvider!.GetRequiredService<T>();
        }
    }
}
