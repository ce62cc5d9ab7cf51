namespace Domain
{
    public interface IContact
    {
        int Id { get; set; }
    }
}
