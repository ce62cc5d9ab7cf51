namespace WebUI
{
    using System.Web.Mvc;
    using System.Web.Routing;
    using Microsoft.Practices.Unity;
    using MvcUnity;
    using WebUI.Properties;

    public partial class MvcApplication : System.Web.HttpApplication
    {
        public static IUnityContainer Container { get; private set; }

        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();

            RegisterRoutes(RouteTable.Routes);

            Container = new UnityContainer();

            // The container name from settings, "xml" by default, is passed as the container name,
            // after areas and routes are registered.
            BootStrapper.Run(Container, Settings.Default.Unity_Configuation_Section_Name, Settings.Default.Unity_Container_Name);
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.MapRoute(
                "Default",
                "{controller}/{action}/{id}",
                new { controller = "Contact", action = "Index", id = UrlParameter.Optional });
        }
    }
}
