/*
 * Pulls mobile sync data from the server and stores it locally, one table at a time.
 * GetDataForSync reads the stored login settings and sends a GetMobileSyncData request carrying
 * the station name and company. It returns the server's DataSet wrapped in a ResponseResult.
 * InsertSyncedTableToDB takes one DataTable, such as one from that set, and picks a mapping by the
 * table's name. It turns every row into the matching entity model and hands the whole list to that
 * model's repository through DeleteAllAndReInsertAsync. Failures inside either method's work are
 * caught and come back as the ResponseResult's error message rather than being thrown.
 */
using GalteNo.Models.Entities;
using GalteNo.Repositories.Contracts;
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using System.Data;

namespace GalteNo.Services.Implementations
{
    /// <summary>
    /// Holds one repository per synced table so that InsertSyncedTableToDB can route each incoming
    /// table to its own store; every dependency arrives through the constructor.
    /// </summary>
    public class SyncService : ISyncService
    {
        /// <summary>
        /// Marked [Inject] but also assigned in the constructor below, and that assigned instance
        /// is what GetDataForSync calls.
        /// </summary>
        [Inject]
        ILoginSettingsService _loginSettingsService { get; set; }
        /// <summary>
        /// Sends the sync request and returns the server's answer as a DataSet inside a
        /// ResponseResult.
        /// </summary>
        private IPylonWebService<DataSet> _pylonWebService { get; set; }

        protected AuthenticationStateProvider AuthenticationStateProvider { get; set; }
      
        /// <summary>
        /// Each of these repositories stores one synced table. InsertSyncedTableToDB chooses among
        /// them by the incoming table's name; for example, "PriceLists" goes to
        /// _priceListModelRepository.
        /// </summary>
        private IRepository<CategoriesModel> _categoriesRepository { get; set; }
        private IRepository<ItemsModel> _itemsModelRepository { get; set; }
        private IRepository<TablesPerSectionModel> _tablesPerSectionModelRepository { get; set; }
        private IRepository<PriceListsModel> _priceListModelRepository { get; set; }
        private IRepository<PriceListDatesModel> _priceListDatesModelRepository { get; set; }
        private IRepository<PriceListPricesModel> _priceListPricesModelRepository { get; set; }
        private IRepository<OrderSpecificsModel> _orderSpecificsModelRepository { get; set; }
        private IRepository<OrderCommSpecsModel> _orderCommSpecsModelRepository { get; set; }
        private IRepository<OrderRetGroupSpecsModel> _orderRetGroupSpecsModelRepository { get; set; }

        /// <summary>
        /// Created once per service instance. Its token is passed to the login settings lookup in
        /// GetDataForSync, so every call on this instance shares the same source.
        /// </summary>
        CancellationTokenSource _cts = new();
        /// <summary>
        /// Copies each injected dependency into its field and makes no calls, so the service is
        /// ready to use as soon as it is constructed.
        /// </summary>
        public SyncService(AuthenticationStateProvider authenticationStateProvider,
            ILoginSettingsService LoginSettingsService, IPylonWebService<DataSet> pylonWebService,
            IRepository<CategoriesModel> categoriesRepository,
            IRepository<ItemsModel> itemsModelRepository,
            IRepository<TablesPerSectionModel> tablesPerSectionModelRepository,
            IRepository<PriceListsModel> priceListModelRepository,
            IRepository<PriceListDatesModel> priceListDatesModelRepository,
            IRepository<PriceListPricesModel> priceListPricesModelRepository,
            IRepository<OrderSpecificsModel> orderSpecificsModelRepository,
            IRepository<OrderCommSpecsModel> orderCommSpecsModelRepository,
            IRepository<OrderRetGroupSpecsModel> orderRetGroupSpecsModelRepository
            )
        {
            AuthenticationStateProvider = authenticationStateProvider;
            _loginSettingsService = LoginSettingsService;
            _pylonWebService = pylonWebService;
            _categoriesRepository = categoriesRepository;
            _itemsModelRepository = itemsModelRepository;
            _tablesPerSectionModelRepository = tablesPerSectionModelRepository;
            _priceListModelRepository = priceListModelRepository;
            _priceListPricesModelRepository = priceListPricesModelRepository;
            _priceListDatesModelRepository = priceListDatesModelRepository;

            _orderSpecificsModelRepository = orderSpecificsModelRepository;
            _orderCommSpecsModelRepository = orderCommSpecsModelRepository;
            _orderRetGroupSpecsModelRepository = orderRetGroupSpecsModelRepository;
        }
        /// <summary>
        /// Returns the server's sync DataSet on success. Otherwise Data stays at its default and
        /// the error text from whichever step failed is recorded.
        /// </summary>
        public async Task<ResponseResult<DataSet>> GetDataForSync()
        {
            ResponseResult<DataSet> responseResult = new();
            try
            {
                // Login settings are read first because the request needs the station name and
                // company from them; if they can't be read, no server request is made.
                var gottenLoginSettings = await _loginSettingsService.GetLoginSettingsAsync(_cts.Token);
                if (gottenLoginSettings.Success)
                {
                    // The fixed Domain, Logic and Operation strings select the server operation.
                    // The order of Args matters: station name first, then company.
                    var serverRequestDto = new ServerRequestDto()
                    {
                        Domain = "Hercules",
                        Logic = "PDAServer",
                        Operation = "GetMobileSyncData",
                        Args = new string[] { gottenLoginSettings.Data.StationName, gottenLoginSettings.Data.Company }
                    };
                    // Passes default as the token, so this call is not tied to _cts; the three
                    // flags are forwarded to ServerRequest unchanged.
                    ResponseResult<DataSet> gottenWebServiceResponse =
                        await _pylonWebService.ServerRequest(serverRequestDto, default, false, true, false);

                    if (gottenWebServiceResponse.Success)
                    {
                        // Data is copied only on success, so a failed reply leaves Data unset.
                        responseResult.Data = gottenWebServiceResponse.Data;
                    }
                    else
                    {
                        // The server's error is added through AddErrorMessage, in the same way as
                        // the login error below.
                        responseResult.AddErrorMessage(gottenWebServiceResponse.ErrorMessage);
                    }
                }
                else
                {
                    responseResult.AddErrorMessage(gottenLoginSettings.ErrorMessage);
                }
            }
            catch (Exception ex)
            {
                // An exception replaces ErrorMessage by assignment rather than through
                // AddErrorMessage, so only the exception's message is kept. For example, null Data
                // on the login settings would reach this point as a NullReferenceException
                // message.
                responseResult.ErrorMessage = ex.Message;
            }
            return responseResult;
        }

        /// <summary>
        /// Maps one DataTable into entity models and replaces the matching repository's contents,
        /// with the table's name alone picking the mapping. Names are compared with ==, so matching
        /// is exact and case-sensitive: "categories" matches no branch. An unknown name returns an
        /// empty result with no error and touches no repository. The branches are separate ifs, but
        /// a table has only one name, so at most one of them runs.
        /// </summary>
        public async Task<ResponseResult<bool>> InsertSyncedTableToDB(DataTable table)
        {
            ResponseResult<bool> responseResult = new ResponseResult<bool>();

            // Text columns map DBNull to null, while Color, PDADisplayOrder, ItemSum and Level map
            // it to 0 and ForDelete to false. A missing color therefore reads as 0, not as absent.
            // Convert.ToBoolean turns a nonzero number into true and accepts only "True" or
            // "False" as text.
            if (table.TableName == "Categories")
            {
                try
                {
                    // ToList runs the whole mapping before any repository call. A bad row
                    // therefore ends in the catch while the stored categories are still untouched:
                    // a missing column throws from the row indexer, and an unconvertible value
                    // throws from Convert.
                    var gottenCategories = table.AsEnumerable().Select(row => new CategoriesModel
                    {
                        Id = row["HEID"] != DBNull.Value ? Convert.ToString(row["HEID"]) : null,
                        ParentId = row["HEPARENTID"] != DBNull.Value ? Convert.ToString(row["HEPARENTID"]) : null,
                        Code = row["HECODE"] != DBNull.Value ? Convert.ToString(row["HECODE"]) : null,
                        Name = row["HENAME"] != DBNull.Value ? Convert.ToString(row["HENAME"]) : null,
                        Color = row["HECOLOR"] != DBNull.Value ? Convert.ToInt32(row["HECOLOR"]) : 0,
                        PDADisplayOrder = row["HEPDADISPLAYORDER"] != DBNull.Value ? Convert.ToInt32(row["HEPDADISPLAYORDER"]) : 0,
                        ItemSum = row["HEITEMSUM"] != DBNull.Value ? Convert.ToInt32(row["HEITEMSUM"]) : 0,
                        Level = row["HELEVEL"] != DBNull.Value ? Convert.ToInt32(row["HELEVEL"]) : 0,
                        ForDelete = row["HEFORDELETE"] != DBNull.Value ? Convert.ToBoolean(row["HEFORDELETE"]) : false
                    }).ToList();
                    // The full list is handed over, even an empty one from a table with no rows; a
                    // failure inside the repository is caught in the same way as a mapping error.
                    await _categoriesRepository.DeleteAllAndReInsertAsync(gottenCategories);

                }
                catch (Exception ex)
                {
                    // Stores the message as the result's error. The method then still tests the
                    // remaining names, none of which can match.
                    responseResult.ErrorMessage = ex.Message;
                }
            }
            // Only four columns are read. RetailPrice defaults to 0 on DBNull, while the three ids
            // default to null.
            if (table.TableName == "Items")
            {
                try
                {
                    // Convert.ToDecimal accepts numeric values and numeric strings parsed with the
                    // current culture. A string such as "abc" throws FormatException, which the
                    // catch below handles.
                    var gottenItems = table.AsEnumerable().Select(row => new ItemsModel
                    {
                        RetailPrice = row["RETAILPRICE"] != DBNull.Value ? Convert.ToDecimal(row["RETAILPRICE"]) : 0,
                        SectionId = row["SECTIONID"] != DBNull.Value ? Convert.ToString(row["SECTIONID"]) : null,
                        TreeCategoryId = row["TREECATEGORYID"] != DBNull.Value ? Convert.ToString(row["TREECATEGORYID"]) : null,
                        ItemId = row["ITEMID"] != DBNull.Value ? Convert.ToString(row["ITEMID"]) : null
                    }).ToList();

                    await _itemsModelRepository.DeleteAllAndReInsertAsync(gottenItems);
                }
                catch (Exception ex)
                {
                    responseResult.ErrorMessage = ex.Message;
                }
            }
            // TableOrder stays null for DBNull instead of defaulting to 0, so rows without an
            // order remain distinguishable from order 0.
            if (table.TableName == "TablesPerSection")
            {
                try
                {
                    // The empty list created here is replaced at once by the mapped list.
                    List<TablesPerSectionModel> gottenTablesPerSection = new();
                    // Convert.ToInt32 rounds a fractional value to the nearest integer, with
                    // halves going to the even one, so a TABLEORDER of 2.5 is stored as 2 and 3.5
                    // as 4.
                    gottenTablesPerSection = table.AsEnumerable().Select(row => new TablesPerSectionModel
                    {
                        SectionId = row["SECTIONID"] != DBNull.Value ? Convert.ToString(row["SECTIONID"]) : null,
                        SectionCode = row["SECTIONCODE"] != DBNull.Value ? Convert.ToString(row["SECTIONCODE"]) : null,
                        TableCode = row["TABLECODE"] != DBNull.Value ? Convert.ToString(row["TABLECODE"]) : null,
                        TableOrder = row["TABLEORDER"] != DBNull.Value ? Convert.ToInt32(row["TABLEORDER"]) : null
                    }).ToList();

                    await _tablesPerSectionModelRepository.DeleteAllAndReInsertAsync(gottenTablesPerSection);
                }
                catch (Exception ex)
                {
                    responseResult.ErrorMessage = ex.Message;
                }
            }
            // Some properties read columns under other names: DiscontAllow reads HEDISCNOTALLOW
            // and DrplId reads HEDPRLID. A column rename on the server must therefore be matched
            // here, in the indexer strings.
            if (table.TableName == "PriceLists")
            {
                try
                {
                    List<PriceListsModel> gottenPriceLists = new();
                    // Every field here is nullable, so DBNull stays null rather than becoming 0;
                    // DiscontAllow is kept as text.
                    gottenPriceLists = table.AsEnumerable().Select(row => new PriceListsModel
                    {
                        Id = row["HEID"] != DBNull.Value ? Convert.ToString(row["HEID"]) : null,
                        Domain = row["HEDOMAIN"] != DBNull.Value ? Convert.ToInt32(row["HEDOMAIN"]) : null,
                        CompId = row["HECOMPID"] != DBNull.Value ? Convert.ToString(row["HECOMPID"]) : null,
                        Active = row["HEACTIVE"] != DBNull.Value ? Convert.ToInt32(row["HEACTIVE"]) : null,
                        AssociatedPrlsId = row["HEASSOCIATEDPRLSID"] != DBNull.Value ? Convert.ToString(row["HEASSOCIATEDPRLSID"]) : null,
                        CurrId = row["HECURRID"] != DBNull.Value ? Convert.ToString(row["HECURRID"]) : null,
                        Code = row["HECODE"] != DBNull.Value ? Convert.ToString(row["HECODE"]) : null,

                        RevisionNumber = row["HEREVISIONNUMBER"] != DBNull.Value ? Convert.ToInt32(row["HEREVISIONNUMBER"]) : null,

                        Type = row["HETYPE"] != DBNull.Value ? Convert.ToInt32(row["HETYPE"]) : null,

                        DiscontAllow = row["HEDISCNOTALLOW"] != DBNull.Value ? Convert.ToString(row["HEDISCNOTALLOW"]) : null,
                        InterCompany = row["HEINTERCOMPANY"] != DBNull.Value ? Convert.ToInt32(row["HEINTERCOMPANY"]) : null,
                        InterCompanyCode = row["HEINTERCOMPANYCODE"] != DBNull.Value ? Convert.ToString(row["HEINTERCOMPANYCODE"]) : null,
                        ReplRevNum = row["HEREPLREVNUM"] != DBNull.Value ? Convert.ToInt32(row["HEREPLREVNUM"]) : null,
                        DrplId = row["HEDPRLID"] != DBNull.Value ? Convert.ToString(row["HEDPRLID"]) : null,
                        DiscDprlId = row["HEDISCDPRLID"] != DBNull.Value ? Convert.ToString(row["HEDISCDPRLID"]) : null,
                    }).ToList();

                    // Replaces the stored price lists with this table's rows in a single call.
                    await _priceListModelRepository.DeleteAllAndReInsertAsync(gottenPriceLists);

                }
                catch (Exception ex)
                {
                    responseResult.ErrorMessage = ex.Message;
                }
            }
            // Some property names differ from their columns: ATLId reads HEIATLID, PRLEvNum reads
            // HEREPLREVNUM, RetailIdDiscPerC2 and RetailIdDiscVal2 read HERETAILDISCPERC2 and
            // HERETAILDISCVAL2, and ETGiftAction reads HERETGIFTACTION.
            if (table.TableName == "PriceListPrices")
            {
                try
                {
                    List<PriceListPricesModel> gottenPriceListPrices = new();
                    // Prices, factors, discounts and quantities all go through Convert.ToDecimal,
                    // which keeps fractional amounts that an Int32 conversion would round.
                    // UpdateDate uses Convert.ToDateTime, which passes DateTime values through and
                    // parses strings with the current culture.
                    gottenPriceListPrices = table.AsEnumerable().Select(row => new PriceListPricesModel
                    {
                        Id = row["HEID"] != DBNull.Value ? Convert.ToString(row["HEID"]) : null,
                        PrlsId = row["HEPRLSID"] != DBNull.Value ? Convert.ToString(row["HEPRLSID"]) : null,
                        PrldId = row["HEPRLDID"] != DBNull.Value ? Convert.ToString(row["HEPRLDID"]) : null,
                        ItemId = row["HEITEMID"] != DBNull.Value ? Convert.ToString(row["HEITEMID"]) : null,
                        Price = row["HEPRICE"] != DBNull.Value ? Convert.ToDecimal(row["HEPRICE"]) : null,
                        Factor = row["HEFACTOR"] != DBNull.Value ? Convert.ToDecimal(row["HEFACTOR"]) : null,
                        RetailPrice = row["HERETAILPRICE"] != DBNull.Value ? Convert.ToDecimal(row["HERETAILPRICE"]) : null,

                        ATLId = row["HEIATLID"] != DBNull.Value ? Convert.ToString(row["HEIATLID"]) : null,
                        MSNTId = row["HEMSNTID"] != DBNull.Value ? Convert.ToString(row["HEMSNTID"]) : null,

                        PriceType = row["HEPRICETYPE"] != DBNull.Value ? Convert.ToInt32(row["HEPRICETYPE"]) : null,
                        RetailPriceType = row["HERETAILPRICETYPE"] != DBNull.Value ? Convert.ToInt32(row["HERETAILPRICETYPE"]) : null,

                        DiscPerc = row["HEDISCPERC"] != DBNull.Value ? Convert.ToDecimal(row["HEDISCPERC"]) : null,
                        DiscVal = row["HEDISCVAL"] != DBNull.Value ? Convert.ToDecimal(row["HEDISCVAL"]) : null,
                        GiftItemId = row["HEGIFTITEMID"] != DBNull.Value ? Convert.ToString(row["HEGIFTITEMID"]) : null,
                        GiftQty = row["HEGIFTQTY"] != DBNull.Value ? Convert.ToDecimal(row["HEGIFTQTY"]) : null,
                        ItemQty = row["HEITEMQTY"] != DBNull.Value ? Convert.ToDecimal(row["HEITEMQTY"]) : null,

                        RetailDiscPerc = row["HERETAILDISCPERC"] != DBNull.Value ? Convert.ToDecimal(row["HERETAILDISCPERC"]) : null,
                        RetailDiscVal = row["HERETAILDISCVAL"] != DBNull.Value ? Convert.ToDecimal(row["HERETAILDISCVAL"]) : null,
                        RetailGiftItemId = row["HERETAILGIFTITEMID"] != DBNull.Value ? Convert.ToString(row["HERETAILGIFTITEMID"]) : null,
                        RetailGiftQty = row["HERETAILGIFTQTY"] != DBNull.Value ? Convert.ToDecimal(row["HERETAILGIFTQTY"]) : null,
                        RetailItemQty = row["HERETAILITEMQTY"] != DBNull.Value ? Convert.ToDecimal(row["HERETAILITEMQTY"]) : null,
                        FromQty = row["HEFROMQTY"] != DBNull.Value ? Convert.ToDecimal(row["HEFROMQTY"]) : null,
                        DiscPerC2 = row["HEDISCPERC2"] != DBNull.Value ? Convert.ToDecimal(row["HEDISCPERC2"]) : null,
                        DiscVal2 = row["HEDISCVAL2"] != DBNull.Value ? Convert.ToDecimal(row["HEDISCVAL2"]) : null,
                        RetailIdDiscPerC2 = row["HERETAILDISCPERC2"] != DBNull.Value ? Convert.ToDecimal(row["HERETAILDISCPERC2"]) : null,
                        RetailIdDiscVal2 = row["HERETAILDISCVAL2"] != DBNull.Value ? Convert.ToDecimal(row["HERETAILDISCVAL2"]) : null,

                        UpdateDate = row["HEUPDATEDATE"] != DBNull.Value ? Convert.ToDateTime(row["HEUPDATEDATE"]) : null,

                        PRLEvNum = row["HEREPLREVNUM"] != DBNull.Value ? Convert.ToInt32(row["HEREPLREVNUM"]) : null,

                        ItacId = row["HEITACID"] != DBNull.Value ? Convert.ToString(row["HEITACID"]) : null,

                        AlterPriceType = row["HEALTERPRICETYPE"] != DBNull.Value ? Convert.ToInt32(row["HEALTERPRICETYPE"]) : null,
                        AlterPercVal = row["HEALTERPERCVAL"] != DBNull.Value ? Convert.ToDecimal(row["HEALTERPERCVAL"]) : null,
                        RetailAlterPriceType = row["HERETAILALTERPRICETYPE"] != DBNull.Value ? Convert.ToInt32(row["HERETAILALTERPRICETYPE"]) : null,
                        RetailAlterPercVal = row["HERETAILALTERPERCVAL"] != DBNull.Value ? Convert.ToDecimal(row["HERETAILALTERPERCVAL"]) : null,
                        GiftAction = row["HEGIFTACTION"] != DBNull.Value ? Convert.ToInt32(row["HEGIFTACTION"]) : null,
                        ETGiftAction = row["HERETGIFTACTION"] != DBNull.Value ? Convert.ToInt32(row["HERETGIFTACTION"]) : null,

                    }).ToList();

                    // Every listed column must exist in the table. If even one is missing, the
                    // mapping throws before this call and the stored prices stay as they were.
                    await _priceListPricesModelRepository.DeleteAllAndReInsertAsync(gottenPriceListPrices);
                }
                catch (Exception ex)
                {
                    responseResult.ErrorMessage = ex.Message;
                }
            }
            // Factor is read as text through Convert.ToString, while RetailFactor is read as a
            // decimal, so the two land in different types.
            if (table.TableName == "PriceListDates")
            {
                try
                {
                    List<PriceListDatesModel> gottenPriceListDates = new();
                    // FromTime and ToTime are converted to full DateTime values just like FromDate
                    // and ToDate, so any date part carried in them is kept.
                    gottenPriceListDates = table.AsEnumerable().Select(row => new PriceListDatesModel
                    {
                        HeId = row["HEID"] != DBNull.Value ? Convert.ToString(row["HEID"]) : null,
                        PrlsId = row["HEPRLSID"] != DBNull.Value ? Convert.ToString(row["HEPRLSID"]) : null,
                        FromDate = row["HEFROMDATE"] != DBNull.Value ? Convert.ToDateTime(row["HEFROMDATE"]) : null,
                        Name = row["HENAME"] != DBNull.Value ? Convert.ToString(row["HENAME"]) : null,
                        Factor = row["HEFACTOR"] != DBNull.Value ? Convert.ToString(row["HEFACTOR"]) : null,
                        RetailFactor = row["HERETAILFACTOR"] != DBNull.Value ? Convert.ToDecimal(row["HERETAILFACTOR"]) : null,
                        CreationDate = row["HECREATIONDATE"] != DBNull.Value ? Convert.ToDateTime(row["HECREATIONDATE"]) : null,
                        CreationUsrsId = row["HECREATIONUSRSID"] != DBNull.Value ? Convert.ToString(row["HECREATIONUSRSID"]) : null,
                        UpdatedUsrsId = row["HEUPDATEUSRSID"] != DBNull.Value ? Convert.ToString(row["HEUPDATEUSRSID"]) : null,
                        RevisionNumber = row["HEREVISIONNUMBER"] != DBNull.Value ? Convert.ToInt32(row["HEREVISIONNUMBER"]) : null,
                        ToDate = row["HETODATE"] != DBNull.Value ? Convert.ToDateTime(row["HETODATE"]) : null,
                        RefNumber = row["HEREFNUMBER"] != DBNull.Value ? Convert.ToInt32(row["HEREFNUMBER"]) : null,
                        DiscNotAllow = row["HEDISCNOTALLOW"] != DBNull.Value ? Convert.ToString(row["HEDISCNOTALLOW"]) : null,
                        FromTime = row["HEFROMTIME"] != DBNull.Value ? Convert.ToDateTime(row["HEFROMTIME"]) : null,
                        ToTime = row["HETOTIME"] != DBNull.Value ? Convert.ToDateTime(row["HETOTIME"]) : null,
                        ReplRevNum = row["HEREPLREVNUM"] != DBNull.Value ? Convert.ToInt32(row["HEREPLREVNUM"]) : null,

                    }).ToList();

                    // Handed over as one list, like every other table.
                    await _priceListDatesModelRepository.DeleteAllAndReInsertAsync(gottenPriceListDates);
                }
                catch (Exception ex)
                {
                    responseResult.ErrorMessage = ex.Message;
                }
            }
            // Fields such as IsMandatory and AutoSpecs are kept as nullable ints, not booleans, so
            // DBNull gives null and a stored 1 stays 1.
            if (table.TableName == "OrderSpecifics")
            {
                try
                {
                    List<OrderSpecificsModel> gottenOrderSpecifics = new();
                    gottenOrderSpecifics = table.AsEnumerable().Select(row => new OrderSpecificsModel
                    {
                        Id = row["HEID"] != DBNull.Value ? Convert.ToString(row["HEID"]) : null,
                        AutoSpecs = row["HEAUTOSPECS"] != DBNull.Value ? Convert.ToInt32(row["HEAUTOSPECS"]) : null,
                        Code = row["HECODE"] != DBNull.Value ? Convert.ToString(row["HECODE"]) : null,
                        Name = row["HENAME"] != DBNull.Value ? Convert.ToString(row["HENAME"]) : null,
                        RevisionNumber = row["HEREVISIONNUMBER"] != DBNull.Value ? Convert.ToInt32(row["HEREVISIONNUMBER"]) : null,
                        MaxSelection = row["HEMAXSELECTION"] != DBNull.Value ? Convert.ToInt32(row["HEMAXSELECTION"]) : null,
                        DisplayOrder = row["HEDISPLAYORDER"] != DBNull.Value ? Convert.ToInt32(row["HEDISPLAYORDER"]) : null,
                        IsMandatory = row["HEISMANDATORY"] != DBNull.Value ? Convert.ToInt32(row["HEISMANDATORY"]) : null,

                    }).ToList();

                    // Replaces the stored order specifics with this table's rows.
                    await _orderSpecificsModelRepository.DeleteAllAndReInsertAsync(gottenOrderSpecifics);
                }
                catch (Exception ex)
                {
                    responseResult.ErrorMessage = ex.Message;
                }
            }
            // HEID is not read for this table; RsosId comes first. CombineWith and NotCombineWith
            // are kept as raw strings with no further parsing.
            if (table.TableName == "OrderCommSpecs")
            {
                try
                {
                    List<OrderCommSpecsModel> gottenOrderCommSpecs = new();
                    gottenOrderCommSpecs = table.AsEnumerable().Select(row => new OrderCommSpecsModel
                    {
                        RsosId = row["HERSOSID"] != DBNull.Value ? Convert.ToString(row["HERSOSID"]) : null,
                        Description = row["HEDESCRIPTION"] != DBNull.Value ? Convert.ToString(row["HEDESCRIPTION"]) : null,
                        DisplayOrder = row["HEDISPLAYORDER"] != DBNull.Value ? Convert.ToInt32(row["HEDISPLAYORDER"]) : null,
                        Group = row["HEGROUP"] != DBNull.Value ? Convert.ToInt32(row["HEGROUP"]) : null,
                        Active = row["HEACTIVE"] != DBNull.Value ? Convert.ToInt32(row["HEACTIVE"]) : null,
                        IsDefault = row["HEISDEFAULT"] != DBNull.Value ? Convert.ToInt32(row["HEISDEFAULT"]) : null,
                        NotCombineWith = row["HENOTCOMBINEWITH"] != DBNull.Value ? Convert.ToString(row["HENOTCOMBINEWITH"]) : null,
                        CombineWith = row["HECOMBINEWITH"] != DBNull.Value ? Convert.ToString(row["HECOMBINEWITH"]) : null,
                        CompSpecId = row["HECOMPSPECID"] != DBNull.Value ? Convert.ToString(row["HECOMPSPECID"]) : null,

                    }).ToList();

                    // Replaces the stored comment specs with this table's rows.
                    await _orderCommSpecsModelRepository.DeleteAllAndReInsertAsync(gottenOrderCommSpecs);
                }
                catch (Exception ex)
                {
                    responseResult.ErrorMessage = ex.Message;
                }
            }
            // Only string ids are mapped, and Convert.ToString turns any non-null value into text.
            // In this branch, then, only a missing column or the repository call can fail.
            if (table.TableName == "OrderRetGroupSpecs")
            {
                try
                {
                    List<OrderRetGroupSpecsModel> gottenOrderRetGroupSpecs = new();
                    gottenOrderRetGroupSpecs = table.AsEnumerable().Select(row => new OrderRetGroupSpecsModel
                    {
                        Id = row["HEID"] != DBNull.Value ? Convert.ToString(row["HEID"]) : null,
                        TiteId = row["HETITEID"] != DBNull.Value ? Convert.ToString(row["HETITEID"]) : null,
                        ItemId = row["HEITEMID"] != DBNull.Value ? Convert.ToString(row["HEITEMID"]) : null,
                        RsosId = row["HERSOSID"] != DBNull.Value ? Convert.ToString(row["HERSOSID"]) : null

                    }).ToList();

                    // Replaces the stored group specs with this table's rows.
                    await _orderRetGroupSpecsModelRepository.DeleteAllAndReInsertAsync(gottenOrderRetGroupSpecs);
                }
                catch (Exception ex)
                {
                    // As in every branch, only the exception's message is kept.
                    responseResult.ErrorMessage = ex.Message;
                }
            }

            // Returned in every case. An unmatched table name gives the same result with no error
            // set as a successful replace.
            return responseResult;
        }
    }
}
