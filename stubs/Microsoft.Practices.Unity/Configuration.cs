// Stand-in for Microsoft.Practices.Unity.Configuration: reads <container name="…"> elements
// holding <register type="…" mapTo="…"> with an optional <lifetime type="…"/>.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Practices.Unity.Configuration
{
    public class UnityConfigurationSection : ConfigurationSection
    {
        public Dictionary<string, ContainerElement> Containers { get; private set; }

        protected override void DeserializeSection(XmlReader reader)
        {
            Containers = XElement.Load(reader).Elements("container")
                .ToDictionary(e => (string)e.Attribute("name"), e => new ContainerElement(e));
        }
    }

    public class ContainerElement
    {
        private readonly XElement element;

        public ContainerElement(XElement element)
        {
            this.element = element;
        }

        public void Configure(IUnityContainer container)
        {
            // This stub reads only register elements and passes type names straight to
            // Type.GetType, while Unity's configuration also resolves aliases and namespace and
            // assembly elements.
            foreach (var register in element.Elements("register"))
            {
                var lifetime = register.Element("lifetime");
                container.RegisterType(
                    Type.GetType((string)register.Attribute("type"), true),
                    Type.GetType((string)register.Attribute("mapTo"), true),
                    lifetime == null ? null : (LifetimeManager)Activator.CreateInstance(Type.GetType((string)lifetime.Attribute("type"), true)));
            }
        }
    }
}
