/*
 * Shows one contact: a GET reads the contact with Id 45 from the injected repository, and a POST
 * renders the posted contact back without storing it.
 */
namespace WebUI.Controllers
{
    using System.Linq;
    using System.Web.Mvc;
    using Domain;
    using Microsoft.Practices.Unity;

    public class ContactController : Controller
    {
        /// <summary>
        /// Unity may also fill this property after construction, beyond the constructor argument.
        /// </summary>
        [Dependency]
        public IRepository repository { get; set; }

        public ContactController(IRepository repository)
        {
            this.repository = repository;
        }

        [HttpPost]
        public ActionResult Index(IContact contact)
        {
            return this.View(contact);
        }

        public ActionResult Index()
        {
            // Null when no contact has Id 45, so the view must accept a null model.
            var contact = this.repository.Contacts.Where(e => e.Id == 45).FirstOrDefault();
            return this.View(contact);
        }
    }
}
