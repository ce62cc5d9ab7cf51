using System;
using System.Web;
using Microsoft.Practices.Unity;



namespace DependencyInjection
{
    /// <summary>
    /// Keeps one value per web request in HttpContext.Items under a key of its own, so each
    /// instance of this manager has its own slot per request.
    /// </summary>
    public class HttpContextLifetimeManager : LifetimeManager, IDisposable
    {
        private readonly string itemName = Guid.NewGuid().ToString();

        public override object GetValue()
        {
            // Requires a current HttpContext; used outside a request, HttpContext.Current is null
            // and this throws.
            return HttpContext.Current.Items[itemName];
        }

        public override void RemoveValue()
        {
            HttpContext.Current.Items.Remove(itemName);
        }

        public override void SetValue(object newValue)
        {
            HttpContext.Current.Items[itemName] = newValue;
        }

        public void Dispose()
        {
            RemoveValue();
        }
    }
}
