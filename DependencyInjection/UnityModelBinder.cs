/*
 * Builds a model of type TEntity by resolving it from Unity, which injects its dependencies, and
 * then fills its writable public properties from the request's value provider. Each property is
 * then checked against its data-annotation attributes through Validator, and any errors go into
 * ModelState under the key used to look up the value.
 */
using System;

using System.Reflection;

using System.ComponentModel.DataAnnotations;
using System.Resources;

using System.Web;
using System.Web.Mvc;
using Microsoft.Practices.Unity;



namespace DependencyInjection
{
    public class UnityModelBinder<TEntity> : IModelBinder
    {
        private readonly IUnityContainer container;

        public UnityModelBinder(IUnityContainer container)
        {
            this.container = container;
        }

        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            var model = container.Resolve<TEntity>();

            var properties = typeof(TEntity).GetProperties();

            foreach (PropertyInfo property in properties)
            {
                string key = property.Name;

                // Read-only properties are skipped for binding but still validated below.
                if (property.CanWrite)
                {
                    object value = GetValue(bindingContext, property.PropertyType, ref key);

                    // A missing or unconvertible value leaves whatever the container set on the
                    // property.
                    if (value != null)
                        property.SetValue(model, value, null);
                }

                // The key may now carry the model-name prefix, so errors line up with the value
                // recorded in ModelState.
                Validator.ValidateProperty(model, property, bindingContext.ModelState, key);
            }

            return model;
        }

        private static object GetValue(ModelBindingContext bindingContext, Type type, ref string key)
        {
            object value = null;

            ValueProviderResult valueResult = bindingContext.ValueProvider.GetValue(key);

            // Falls back to a prefixed key: for ModelName "order" and property "Total", "Total" is
            // tried, then "order.Total".
            if (valueResult == null)
                key = bindingContext.ModelName + "." + key;

            valueResult = bindingContext.ValueProvider.GetValue(key);

            if (valueResult != null)
            {
                bindingContext.ModelState.SetModelValue(key, valueResult);
                try
                {
                    value = valueResult.ConvertTo(type);
                }
                catch (Exception e)
                {
                    // A failed conversion becomes a model error and the method returns null.
                    bindingContext.ModelState.AddModelError(key, e);
                }
            }

            return value;
        }
    }
}
