/*
 * Contact contract in which only Name has a rule, Required with a custom message.
 */
namespace Domain
{
    using System.ComponentModel.DataAnnotations;

    public interface IContact
    {
        int Id { get; set; }

        [Required(ErrorMessage = "Name is required")]
        string Name { get; set; }

        string Email { get; set; }
    }
}
