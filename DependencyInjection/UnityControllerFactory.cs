/*
 * Supplies MVC with controllers built by a Unity container instead of by default construction.
 * Either constructor first registers every type in the assembly holding this factory that
 * implements IController, with a new instance per resolve; the three-argument form first applies a
 * named container from a configuration section. GetControllerInstance then resolves each requested
 * controller type from that container, so constructor dependencies come from its registrations.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Configuration;
using System.Reflection;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;



namespace DependencyInjection
{
    public class UnityControllerFactory : DefaultControllerFactory
    {
        private readonly string configSectionName;
        private readonly string containerName;
        private readonly IUnityContainer container;

        public UnityControllerFactory(IUnityContainer container, string configSectionName, string containerName)
        {
            // All three arguments are needed because Initialise reads the section and container
            // names straight away.
            if (container == null)
                throw new ArgumentNullException("container");
            if (configSectionName == null)
                throw new ArgumentNullException("configSectionName");
            if (containerName == null)
                throw new ArgumentNullException("containerName");

            this.configSectionName = configSectionName;
            this.containerName = containerName;
            this.container = container;

            Initialise();
        }

        /// <summary>
        /// Leaves both configuration names null; nothing on this path reads them.
        /// </summary>
        public UnityControllerFactory(IUnityContainer container)
        {
            if (container == null)
                throw new ArgumentNullException("container");

            this.container = container;

            RegisterControllers(container);
        }

        protected override IController GetControllerInstance(RequestContext requestContext, Type controllerType)
        {
            // MVC passes a null type when no controller matches the route, so the request becomes
            // a 404.
            if (controllerType == null)
                throw new HttpException(404, "No controller was found for the requested path");

            if (!typeof(IController).IsAssignableFrom(controllerType))
                throw new ArgumentException(string.Format("Type requested is not a controller: {0}", controllerType.Name), "controllerType");

            // The check above guarantees the type is a controller, so the cast yields null only if
            // the container hands back some other object.
            return container.Resolve(controllerType) as IController;
        }

        private static void RegisterControllers(IUnityContainer container)
        {
            // Scans only the assembly that contains this factory; controllers in other assemblies
            // get no registration here.
            var controllers =
                Assembly.GetExecutingAssembly()
                        .GetTypes()
                        .Where(t => typeof(IController).IsAssignableFrom(t));
            
            foreach (var controllerType in controllers)
            {
                container
                    .RegisterType(
                        controllerType, 
                        new TransientLifetimeManager()
                    );
            }
        }

        private void Initialise()
        {
            // Configuration runs first, so each controller's transient registration is the last
            // one made for its type.
            ConfigureContainer();
            RegisterControllers(container);
        }

        private void ConfigureContainer()
        {
            var section = (UnityConfigurationSection)ConfigurationManager.GetSection(configSectionName);
            section.Containers[containerName].Configure(container);
        }
    }
}
