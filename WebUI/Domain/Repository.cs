/*
 * Keeps the contacts in an in-memory list and serves them as a LINQ-to-objects queryable, so every
 * query runs over what the constructor loaded.
 */
namespace Domain
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Hosting;
    using System.Xml.Linq;

    /// <summary>
    /// Reads the contacts from App_Data/Contacts.xml when it is created.
    /// </summary>
    public class Repository : IRepository
    {
        private readonly List<IContact> contacts;

        public Repository()
        {
            // The int cast throws when an element has no id attribute or a non-numeric one, while
            // the string casts give null for a missing name or email; MapPath needs the ASP.NET
            // hosting environment.
            this.contacts = XDocument.Load(HostingEnvironment.MapPath("~/App_Data/Contacts.xml"))
                .Root.Elements("contact")
                .Select(e => (IContact)new Contact { Id = (int)e.Attribute("id"), Name = (string)e.Attribute("name"), Email = (string)e.Attribute("email") })
                .ToList();
        }

        public IQueryable<IContact> Contacts
        {
            // Each call wraps the same list, so later edits to the XML file are not seen.
            get { return this.contacts.AsQueryable(); }
        }
    }
}
