/*
 * Signs a fresh app container in against the shared in-process server, fetches and round-trips the
 * initial data, and makes sure the section's cashier is open. The tests then check the master-data
 * sync and the section's table count, menu and cashier. SignIn builds a SignedIn holder whose Call
 * helper sends each named operation through the app's web service and fails the test on any
 * unsuccessful result. Every test therefore starts from the same signed-in, cashier-open state.
 */
using System.Data;
using GalteNo.Models.Extensions;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Sections;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Services.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace GalteNo.Tests;

/// <summary>The jobs no page test runs (master-data sync; a section's tables, menu and cashier), through the app's own
/// services (MauiProgram's DI) against stubs/Server.</summary>
[Collection("Server")]
public class ServerJobsTests(ServerFixture server)
{
    const string Section = "sec-1";

    /// <summary>The app signed in as the login page and the loading screen do it, with its cashier opened.</summary>
    sealed class SignedIn
    {
        public IServiceProvider Services = null!;
        public InitialDataDto Init = null!;
        public string Cashier = null!;

        /// <summary>
        /// Resolves the web service typed for the expected result, so T must match what the server
        /// returns for that operation. A failed call stops the test with the operation's name and
        /// its error.
        /// </summary>
        public async Task<T> Call<T>(string operation, params object?[] args)
        {
            var result = await Services.GetRequiredService<IPylonWebService<T>>().ServerRequest(
                new ServerRequestDto { Logic = "PDAServer", Operation = operation, Args = args! }, default, false, false);
            Assert.True(result.Success, $"{operation}: {result.ErrorMessage}");
            return result.Data;
        }
    }

    async Task<SignedIn> SignIn()
    {
        var services = MauiProgram.CreateMauiApp().Services.CreateScope().ServiceProvider;
        await server.SignIn(services, server.Settings());
        var app = new SignedIn { Services = services };
        // Kept as the loading screen keeps it: stored in SQLite's shape and read back.
        app.Init = (await app.Call<InitialDataDto>("GetInitialData", "ΕΤΑΙ-001", "000001", "PDA1", "")).ToInitialDataModel().ToInitialDataDto();
        // Item2 says whether the cashier still has to be opened, and Item3 carries the cashier
        // value, which is kept whether it was opened now or on an earlier run.
        var cashier = await app.Call<Tuple<DataTable, bool, string>>("PDAShouldOpenCashier", app.Init, Section);
        if (cashier.Item2) await app.Call<string>("PDAOpenCashier", app.Init, Section, 50m, null, cashier.Item3);
        app.Cashier = cashier.Item3;
        return app;
    }

    [Fact]
    public async Task Sync_stores_every_master_data_table()
    {
        var app = await SignIn();
        var sync = app.Services.GetRequiredService<ISyncService>();
        var data = await sync.GetDataForSync();
        Assert.True(data.Success, data.ErrorMessage);
        Assert.Equal(9, data.Data.Tables.Count);
        foreach (DataTable table in data.Data.Tables)
        {
            var stored = await sync.InsertSyncedTableToDB(table);
            Assert.True(stored.Success, $"{table.TableName}: {stored.ErrorMessage}");
        }
        // 16 rows is the sum of the two sections' tables: 10 in sec-1 and 6 in the other, the
        // counts the sections page shows.
        Assert.Equal(16, data.Data.Tables["TablesPerSection"]!.Rows.Count);
    }

    [Fact]
    public async Task Section_shows_its_menu_and_the_cashier_opens_once()
    {
        var app = await SignIn();
        var sections = await app.Call<List<SectionDto>>("GetSections", app.Init.SectionIDList);
        Assert.Equal(10, sections.Single(s => s.Id == Section).TotalTables);
        var menu = await app.Call<List<PDACategoryDto>>("GetCategoriesAndItems", Section, app.Init.PDARoleId, "bu-1", "cat-root", "pl-2", false, false, "dst-1");
        Assert.Equal(3.50m, menu.Single(c => c.Id == "cat-drinks").Items.Single(i => i.Id == "it-beer").Price);
        // SignIn has already opened the cashier, so asking again must say no and give back the
        // same value.
        var again = await app.Call<Tuple<DataTable, bool, string>>("PDAShouldOpenCashier", app.Init, Section);
        Assert.False(again.Item2);
        Assert.Equal(app.Cashier, again.Item3);
    }
}
