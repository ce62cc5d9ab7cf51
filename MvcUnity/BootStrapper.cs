/*
 * Hooks a Unity container into ASP.NET MVC by replacing the global default model binder and
 * controller factory. Each Run overload builds a UnityControllerFactory and registers it with
 * ControllerBuilder.Current. Because both targets are process-wide statics, a later call overrides
 * an earlier one.
 */
using System.Web.Mvc;

using Microsoft.Practices.Unity;
using DependencyInjection;


namespace MvcUnity
{
    public static class BootStrapper
    {
        public static void Run(IUnityContainer container, string configSectionName, string containerName)
        {
            // Defaults injectActionMethods to true, so the binder is replaced.
            Run(container, configSectionName, containerName, true);
        }

        public static void Run(IUnityContainer container, string configSectionName, string containerName, bool injectActionMethods)
        {
            // When false, MVC keeps its existing default binder.
            if (injectActionMethods)
            {
                SetDefaultBinder(container);
            }
            
            var controllerFactory = new UnityControllerFactory(container, configSectionName, containerName);
            SetControllerFactory(controllerFactory);
        }

        public static void Run(IUnityContainer container)
        {
            SetDefaultBinder(container);

            // The factory receives no config section or container name here.
            var controllerFactory = new UnityControllerFactory(container);
            SetControllerFactory(controllerFactory);
        }
        private static void SetDefaultBinder(IUnityContainer container)
        {
            // Affects every model type lacking its own registered binder.
            ModelBinders.Binders.DefaultBinder = new ModelBinder(container);
        }

        private static void SetControllerFactory(IControllerFactory factory)
        {
            ControllerBuilder.Current.SetControllerFactory(factory);
        }
    }
}
