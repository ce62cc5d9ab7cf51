/*
 * Gives contacts as an IQueryable so callers can compose LINQ queries over them.
 */
namespace Domain
{
    using System.Linq;

    public interface IRepository
    {
        IQueryable<IContact> Contacts { get; }
    }
}
