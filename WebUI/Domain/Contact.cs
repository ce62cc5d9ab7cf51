/*
 * Plain contact record implementing IContact, which Repository fills from XML attributes.
 */
namespace Domain
{
    public class Contact : IContact
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }
    }
}
