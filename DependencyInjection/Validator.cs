/*
 * Runs data-annotation checks for one property of a bound model and records each failure in
 * ModelState. The attributes come from the property itself and from the property with the same
 * name on each metadata class named by MetadataTypeAttribute on the entity's type. Each failure
 * message uses a literal error message if the attribute has one, otherwise a resource string,
 * otherwise the attribute's formatted default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel.DataAnnotations;
using System.Resources;

using System.Web.Mvc;



namespace DependencyInjection
{
    internal class Validator
    {
        internal static void ValidateProperty<TEntity>(TEntity entity, PropertyInfo property, ModelStateDictionary modelState, string key)
        {
            var attributes = property.GetCustomAttributes(typeof(ValidationAttribute), true).ToList();
            // Metadata classes let attributes live outside the entity type; their properties are
            // matched to the entity's only by name.
            var metadataTypeAttributes = (MetadataTypeAttribute[])entity.GetType().GetCustomAttributes(typeof(MetadataTypeAttribute), true);

            foreach (var attributesMetadata in metadataTypeAttributes)
            {
                var properties = attributesMetadata.MetadataClassType.GetProperties();
                var metadataProperty = properties.SingleOrDefault(p => p.Name == property.Name);

                if (metadataProperty != null)
                {
                    attributes.AddRange(metadataProperty.GetCustomAttributes(typeof(ValidationAttribute), true));
                }
            }
           
            // Every collected attribute is tested, so one property can record several errors.
            foreach (ValidationAttribute attribute in attributes)
            {
                ValidateAttribute(entity, property, attribute, modelState, key);
            }
        }

        private static void ValidateAttribute<TEntity>(
            TEntity entity, 
            PropertyInfo property, 
            ValidationAttribute attribute, 
            ModelStateDictionary modelState,
            string key)
        {
            // A null key falls back to the bare property name for the error entry.
            string propertyName = key ?? property.Name;
            // Reads the value already on the entity, so it tests what binding set, or the
            // container's value when nothing was bound.
            object value = property.GetValue(entity, null);

            if (!attribute.IsValid(value))
            {
                // Uses the literal message when set, otherwise reads it from the resource type;
                // with neither set, the attribute's default message names the property.
                string message = attribute.ErrorMessage ?? (attribute.ErrorMessageResourceType != null
                    ? GetResourceMessage(attribute.ErrorMessageResourceType, attribute.ErrorMessageResourceName)
                    : attribute.FormatErrorMessage(property.Name));
                modelState.AddModelError(propertyName, message);
            }
        }

        private static string GetResourceMessage(Type resourceType, string resourceName)
        {
            var manager = new ResourceManager(resourceType);
            // The resource is looked up by name among the resources tied to the given type.
            return manager.GetString(resourceName);
        }
    }
}
