/*
 * Tests for the DependencyInjection types. The generic model binder must fill a container-built
 * Person from plain or "person."-prefixed keys and record conversion and metadata validation
 * errors. The controller factory must build controllers with their constructor dependencies and
 * reject null or non-controller types, and the per-request lifetime manager must keep one instance
 * per request. Parallel runs are turned off for the assembly, so tests that set process-wide state
 * such as HttpContext.Current, the configuration system and MVC's global factory and binder do not
 * overlap.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using DependencyInjection;
using Microsoft.Practices.Unity;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public interface IGreeter { }

    public class Greeter : IGreeter { }

    public class GreetingController : Controller
    {
        /// <summary>
        /// The only constructor needs an IGreeter, so the factory test passes only if the container
        /// supplies one.
        /// </summary>
        public GreetingController(IGreeter greeter)
        {
            Greeter = greeter;
        }

        public IGreeter Greeter { get; private set; }
    }

    /// <summary>
    /// MetadataType points validation at PersonMetadata, whose attributes apply to Person's
    /// properties of the same names.
    /// </summary>
    [MetadataType(typeof(PersonMetadata))]
    public class Person
    {
        public Person()
        {
            // A non-empty default lets a test see that binding left a missing value alone.
            Email = "unset";
        }

        public string Name { get; set; }
        public string Email { get; set; }
        public int Age { get; set; }
    }

    public class PersonMetadata
    {
        /// <summary>
        /// Name gets a custom message and Email the default one, so the tests can tell the two
        /// sources apart.
        /// </summary>
        [Required(ErrorMessage = "Name is required")]
        public string Name { get; set; }

        [Required]
        public string Email { get; set; }
    }

    public class UnityModelBinderTests
    {
        /// <summary>
        /// With ModelName "person", values may arrive as "person.X" or plain "X"; the invariant
        /// culture makes "30" parse the same on any machine.
        /// </summary>
        private static ModelBindingContext Context(NameValueCollection values)
        {
            return new ModelBindingContext
            {
                ModelName = "person",
                ValueProvider = new NameValueCollectionValueProvider(values, CultureInfo.InvariantCulture)
            };
        }

        [Fact]
        public void BindsPlainAndPrefixedKeysAndKeepsTheContainerValueWhenOneIsMissing()
        {
            // Name is given plain, Age prefixed, and Email not at all, so Email must keep "unset"
            // and the state stays valid.
            var context = Context(new NameValueCollection { { "Name", "Ann" }, { "person.Age", "30" } });

            var person = (Person)new UnityModelBinder<Person>(new UnityContainer()).BindModel(null, context);

            Assert.Equal("Ann", person.Name);
            Assert.Equal(30, person.Age);
            Assert.Equal("unset", person.Email);
            Assert.True(context.ModelState.IsValid);
        }

        [Fact]
        public void MetadataTypeRulesGiveTheirMessagesUnderTheKeyUsed()
        {
            // Both values are empty, and each error must be filed under the key exactly as it was
            // sent: "person.Name" for one, plain "Email" for the other.
            var context = Context(new NameValueCollection { { "person.Name", "" }, { "Email", "" } });

            new UnityModelBinder<Person>(new UnityContainer()).BindModel(null, context);

            Assert.Equal("Name is required", Assert.Single(context.ModelState["person.Name"].Errors).ErrorMessage);
            Assert.Equal("The Email field is required.", Assert.Single(context.ModelState["Email"].Errors).ErrorMessage);
        }

        [Fact]
        public void AValueThatDoesNotConvertIsAModelError()
        {
            // "x" cannot convert to int, so Age keeps its default 0 and its key gets exactly one
            // error.
            var context = Context(new NameValueCollection { { "Age", "x" } });

            var person = (Person)new UnityModelBinder<Person>(new UnityContainer()).BindModel(null, context);

            Assert.Equal(0, person.Age);
            Assert.Single(context.ModelState["Age"].Errors);
        }
    }

    public class UnityControllerFactoryTests
    {
        /// <summary>
        /// The subclass only exists to reach the protected GetControllerInstance, called with a
        /// null request context.
        /// </summary>
        private class Factory : UnityControllerFactory
        {
            public Factory() : base(new UnityContainer(), "unity", "xml") { }

            public IController Create(Type type)
            {
                return GetControllerInstance(null, type);
            }
        }

        [Fact]
        public void ResolvesConfiguredConstructorDependencies()
        {
            var controller = (GreetingController)new Factory().Create(typeof(GreetingController));

            Assert.IsType<Greeter>(controller.Greeter);
        }

        [Fact]
        public void RejectsAMissingTypeAsNotFoundAndATypeThatIsNotAController()
        {
            var factory = new Factory();

            // A null type must give an HttpException with code 404, while a type that is not a
            // controller gives an ArgumentException.
            Assert.Equal(404, Assert.Throws<HttpException>(() => factory.Create(null)).GetHttpCode());
            Assert.Throws<ArgumentException>(() => factory.Create(typeof(Greeter)));
        }
    }

    public class HttpContextLifetimeManagerTests
    {
        /// <summary>
        /// Each call builds a fresh context, so assigning it to HttpContext.Current starts a new
        /// request.
        /// </summary>
        private static HttpContext Request()
        {
            return new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
        }

        [Fact]
        public void KeepsOneInstancePerRequestAndType()
        {
            var container = new UnityContainer();
            // Both registrations go through the stub's RegisterType, which wraps each manager in a
            // LifetimeAdapter for Unity 5.
            container.RegisterType(typeof(IGreeter), typeof(Greeter), new HttpContextLifetimeManager());
            container.RegisterType(typeof(Person), typeof(Person), new HttpContextLifetimeManager());
            // On Mono a current HttpContext swaps in the web configuration; it is put back after.
            var configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            // The current configuration system is saved before any HttpContext is set, so the
            // finally block can restore it.
            var appConfig = configSystem.GetValue(null);
            try
            {
                HttpContext.Current = Request();
                var first = container.Resolve<IGreeter>();
                // Within one request the same IGreeter comes back, and Person, under its own
                // manager, must still resolve to a Person.
                Assert.Same(first, container.Resolve<IGreeter>());
                Assert.IsType<Person>(container.Resolve(typeof(Person)));

                HttpContext.Current = Request();
                // After switching to a new context the stored greeter must not be reused.
                Assert.NotSame(first, container.Resolve<IGreeter>());
            }
            finally
            {
                // Clearing the context keeps later tests from seeing this request.
                HttpContext.Current = null;
                configSystem.SetValue(null, appConfig);
            }
        }
    }
}
