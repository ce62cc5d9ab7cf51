/*
 * Checks that BootStrapper.Run sets MVC's global controller factory to UnityControllerFactory and,
 * unless its last argument is false, replaces the default model binder with ModelBinder.
 */
using System.Web.Mvc;
using DependencyInjection;
using Microsoft.Practices.Unity;
using MvcUnity;
using Xunit;

namespace Tests
{
    public class BootStrapperTests
    {
        [Fact]
        public void RunInstallsTheUnityFactoryAndBinder()
        {
            BootStrapper.Run(new UnityContainer());

            Assert.IsType<UnityControllerFactory>(ControllerBuilder.Current.GetControllerFactory());
            Assert.IsType<ModelBinder>(ModelBinders.Binders.DefaultBinder);
        }

        [Fact]
        public void RunWithoutActionInjectionLeavesTheDefaultBinder()
        {
            // Saved before Run, so Assert.Same proves the call left the global binder untouched.
            var binder = ModelBinders.Binders.DefaultBinder;

            BootStrapper.Run(new UnityContainer(), "unity", "xml", false);

            Assert.Same(binder, ModelBinders.Binders.DefaultBinder);
            Assert.IsType<UnityControllerFactory>(ControllerBuilder.Current.GetControllerFactory());
        }
    }
}
