using System;
using System.Web.Mvc;

using Microsoft.Practices.Unity;
using DependencyInjection;


namespace MvcUnity
{
    /// <summary>
    /// Default binder for every model type: hands each binding to a UnityModelBinder made for
    /// the type being bound.
    /// </summary>
    public class ModelBinder : IModelBinder
    {
        private readonly IUnityContainer container;

        public ModelBinder(IUnityContainer container)
        {
            this.container = container;
        }

        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            var binderType = typeof(UnityModelBinder<>).MakeGenericType(bindingContext.ModelType);
            var binder = (IModelBinder)Activator.CreateInstance(binderType, container);
            return binder.BindModel(controllerContext, bindingContext);
        }
    }
}
