/*
 * Declares fetching sync data as a DataSet and inserting one DataTable, each result wrapped in
 * ResponseResult.
 */
using System.Data;
using GalteNo.Shared.Models;

namespace GalteNo.Shared.Services.Contracts;

public interface ISyncService
{
    Task<ResponseResult<DataSet>> GetDataForSync();
    Task<ResponseResult<bool>> InsertSyncedTableToDB(DataTable table);
}
