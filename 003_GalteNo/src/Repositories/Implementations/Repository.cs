/*
 * Generic SQLite repository that keeps one table per entity type T in the database file at
 * Constants.DatabasePath. Each public method first awaits InitAsync, which opens the connection
 * and creates T's table on first use, and then makes a single sqlite-net call. The two
 * DeleteAllAndReInsertAsync overloads replace the whole table inside one transaction.
 */
using GalteNo.Configurations;
using GalteNo.Repositories.Contracts;
using Microsoft.Extensions.Configuration;
using SQLite;

namespace GalteNo.Repositories.Implementations
{
    public class Repository<T> : IRepository<T> where T : new()
    {
        /// <summary>
        /// Null until the first call. Each Repository instance opens its own connection.
        /// </summary>
        private SQLiteAsyncConnection Database;

        public Repository(IConfiguration configuration)
        {
        }

        private async Task InitAsync()
        {
            // Once the connection is set, later calls skip setup, so table creation runs once per
            // instance.
            if (Database != null) return;

            // ReadWrite together with Create makes the database file if it does not exist.
            // SharedCache lets connections in the process share one cache.
            Database = new SQLiteAsyncConnection(Constants.DatabasePath,
                SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.SharedCache);

            await Database.CreateTableAsync<T>();
        }

        /// <inheritdoc />
        public async Task<T> GetFirstOrDefaultAsync()
        {
            await InitAsync();

            return await Database.Table<T>().FirstOrDefaultAsync();
        }

        /// <inheritdoc />
        public async Task<List<T>> ListAsync()
        {
            await InitAsync();

            return await Database.Table<T>().ToListAsync();
        }

        /// <inheritdoc />
        public async Task<T> InsertAsync(T model)
        {
            await InitAsync();

            await Database.InsertAsync(model);

            // Returns the same object that was passed in. sqlite-net fills an auto-increment
            // primary key on it during the insert.
            return model;
        }

        /// <inheritdoc />
        public async Task<int> InsertAllAsync(IEnumerable<T> modelRows)
        {
            await InitAsync();

            // Returns the number of rows inserted.
            return await Database.InsertAllAsync(modelRows);
        }

        /// <inheritdoc />
        public async Task<T> UpdateAsync(T model)
        {
            await InitAsync();

            await Database.UpdateAsync(model);

            return model;
        }

        /// <inheritdoc />
        public async Task<T> DeleteAsync(T model)
        {
            await InitAsync();

            await Database.DeleteAsync(model);

            return model;
        }

        /// <inheritdoc />
        public async Task<int> DeleteAllAsync()
        {
            await InitAsync();

            // Returns the number of rows removed from T's table.
            return await Database.DeleteAllAsync<T>();
        }

        /// <inheritdoc />
        public async Task DeleteAllAndReInsertAsync(IEnumerable<T> modelRows)
        {
            await InitAsync();

            // Delete and insert run in one transaction, so a failing insert rolls back the delete
            // and the old rows remain.
            await Database.RunInTransactionAsync(tran =>
            {
                tran.DeleteAll<T>();
                tran.InsertAll(modelRows);
            });
        }

        /// <inheritdoc />
        public async Task DeleteAllAndReInsertAsync(T model)
        {
            await InitAsync();

            await Database.RunInTransactionAsync(tran =>
            {
                tran.DeleteAll<T>();
                tran.Insert(model);
            });
        }
    }
}
