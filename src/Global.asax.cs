/*
 * Configures the application once at startup: Application_Start registers areas, the global error
 * filter and the URL routes, in that order, so area routes sit ahead of the catch-all default
 * route.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace MvcApplication3
{
    public class MvcApplication : HttpApplication
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            // Requests for .axd handler resources bypass MVC routing.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // Routes are tried in registration order; for example, / maps to Home/Index and
            // /Home/SampleData1 to SampleData1.
            routes.MapRoute(
                "Default", // Route name
                "{controller}/{action}/{id}", // URL with parameters
                new
                {
                    controller = "Home", action = "Index",
                    id = UrlParameter.Optional
                } // Parameter defaults
                );
        }

        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            RegisterGlobalFilters(GlobalFilters.Filters);
            RegisterRoutes(RouteTable.Routes);
        }
    }
}
