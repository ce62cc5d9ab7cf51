// Stand-in for Microsoft.Practices.Unity, which no registry here serves: the members this
// program calls, handing the work on to the Unity 5 container.
using System;

namespace Microsoft.Practices.Unity
{
    public interface IUnityContainer
    {
        object Resolve(Type type);

        IUnityContainer RegisterType(Type from, Type to, LifetimeManager lifetimeManager);
    }

    public static class UnityContainerExtensions
    {
        public static T Resolve<T>(this IUnityContainer container)
        {
            return (T)container.Resolve(typeof(T));
        }

        public static IUnityContainer RegisterType(this IUnityContainer container, Type type, LifetimeManager lifetimeManager)
        {
            return container.RegisterType(type, type, lifetimeManager);
        }
    }

    public class UnityContainer : IUnityContainer
    {
        private readonly global::Unity.IUnityContainer container = new global::Unity.UnityContainer();

        public object Resolve(Type type)
        {
            var instance = container.Resolve(type, null);

            // Unity 5 knows only its own dependency attribute, so properties marked with this
            // one are injected here.
            foreach (var property in instance.GetType().GetProperties())
            {
                if (property.CanWrite && property.IsDefined(typeof(DependencyAttribute), true))
                    property.SetValue(instance, Resolve(property.PropertyType), null);
            }

            return instance;
        }

        public IUnityContainer RegisterType(Type from, Type to, LifetimeManager lifetimeManager)
        {
            var lifetime = lifetimeManager == null ? null : new LifetimeAdapter(lifetimeManager);
            container.RegisterType(from, to, null, lifetime);
            return this;
        }
    }

    /// <summary>
    /// This attribute takes no registration name and fits only properties, unlike Unity's, which
    /// also names registrations and marks parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DependencyAttribute : Attribute
    {
    }

    public abstract class LifetimeManager
    {
        public abstract object GetValue();

        public abstract void SetValue(object newValue);

        public abstract void RemoveValue();
    }

    public class TransientLifetimeManager : LifetimeManager
    {
        public override object GetValue()
        {
            return null;
        }

        public override void SetValue(object newValue)
        {
        }

        public override void RemoveValue()
        {
        }
    }

    // Unity 5 takes a registration's lifetime only as its own ITypeLifetimeManager and reads
    // "no value" as LifetimeManager.NoValue, not null.
    internal class LifetimeAdapter : global::Unity.Lifetime.LifetimeManager, global::Unity.Lifetime.ITypeLifetimeManager
    {
        private readonly LifetimeManager lifetimeManager;

        public LifetimeAdapter(LifetimeManager lifetimeManager)
        {
            this.lifetimeManager = lifetimeManager;
        }

        public override object GetValue(global::Unity.Lifetime.ILifetimeContainer container = null)
        {
            return lifetimeManager.GetValue() ?? NoValue;
        }

        public override void SetValue(object newValue, global::Unity.Lifetime.ILifetimeContainer container = null)
        {
            lifetimeManager.SetValue(newValue);
        }

        public override void RemoveValue(global::Unity.Lifetime.ILifetimeContainer container = null)
        {
            lifetimeManager.RemoveValue();
        }

        protected override global::Unity.Lifetime.LifetimeManager OnCreateLifetimeManager()
        {
            return new LifetimeAdapter(lifetimeManager);
        }
    }
}
