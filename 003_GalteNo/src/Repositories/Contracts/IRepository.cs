/*
 * Generic async data-access contract for one entity type: read the first or all rows, single and
 * bulk insert, update, delete, and replace-all.
 */
using System.Linq.Expressions;

namespace GalteNo.Repositories.Contracts
{
    public interface IRepository<T>
    {
        Task<T?> GetFirstOrDefaultAsync();
        Task<List<T>> ListAsync();
        Task<T?> InsertAsync(T model);
        Task<int> InsertAllAsync(IEnumerable<T> modelRows);
        Task<T?> UpdateAsync(T model);
        Task<T?> DeleteAsync(T model);
        Task<int> DeleteAllAsync();
        Task DeleteAllAndReInsertAsync(IEnumerable<T> modelRows);
        Task DeleteAllAndReInsertAsync(T model);
    }

}
