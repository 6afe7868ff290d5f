using GalteNo.Shared.Attributes;
using System;
using System.Collections.Generic;

namespace GalteNo.Shared.ViewModels.DocEntries;

/// <summary>
/// Receipt header plus its lines, payments and VAT breakdown; each property maps to the row column
/// named in its PylonPropertyName attribute, and unmatched or DBNull columns leave the property at
/// its default.
/// </summary>
[Serializable]
public class RetDocEntriesViewModel
{
    /// <summary>
    /// Entity's unique A/A
    /// </summary>
    [PylonPropertyName("heID")]
    public string ID { get; set; }

    /// <summary>
    /// Entity's reference number
    /// </summary>
    [PylonPropertyName("heRefNumber")]
    public long? RefNumber { get; set; }

    /// <summary>
    /// Company’s A/A
    /// </summary>
    [PylonPropertyName("heCompID")]
    public string CompID { get; set; }

    /// <summary>
    /// Head Office entry's A/A
    /// </summary>
    [PylonPropertyName("heCmbrID")]
    public string CmbrID { get; set; }

    /// <summary>
    /// Branch’s A/A (where the doc was created)
    /// </summary>
    [PylonPropertyName("heCbwhID")]
    public string CbwhID { get; set; }

    /// <summary>
    /// Entry’s date
    /// </summary>
    [PylonPropertyName("heEntryDate")]
    public DateTime? EntryDate { get; set; }

    /// <summary>
    /// Official date that the document was signed, where the date is printed in document and has fiscal/legal usage
    /// </summary>
    [PylonPropertyName("heOfficialDate")]
    public DateTime? OfficialDate { get; set; }

    /// <summary>
    /// Entry’s number within the entry counter
    /// </summary>
    [PylonPropertyName("heDocNum")]
    public int? DocNum { get; set; }

    /// <summary>
    /// Comment’s printable number under Series No and Year, constructed by the Doc Code parameter template
    /// </summary>
    [PylonPropertyName("heDocCode")]
    public string DocCode { get; set; }

    /// <summary>
    /// 0-Closed/1-Open 
    /// </summary>
    [PylonPropertyName("heStatus")]
    public RtdeStatusEnum? Status { get; set; }

    /// <summary>
    /// Waiter's A/A (Sales people, employees)
    /// </summary>
    [PylonPropertyName("heDcsrID")]
    public string DcsrID { get; set; }

    /// <summary>
    /// Cash desk’s A/A (for cash payments)
    /// </summary>
    [PylonPropertyName("heCashID")]
    public string CashID { get; set; }

    /// <summary>
    /// Credit Card’s A/A (for credit card payments)
    /// </summary>
    [PylonPropertyName("heCracID")]
    public string CracID { get; set; }

    /// <summary>
    /// Transaction currency’s A/A
    /// </summary>
    [PylonPropertyName("heTransCurrID")]
    public string TransCurrID { get; set; }

    /// <summary>
    /// Exchange rate type: 0-Fixing/1-Selling/2-Buying/3-Average/4-Intrastat
    /// </summary>
    [PylonPropertyName("heExchangeRateType")]
    public ExchRateTypeEnum? ExchangeRateType { get; set; }

    /// <summary>
    /// Transaction currency’s B/M exchange rate
    /// </summary>
    [PylonPropertyName("heExRateBook")]
    public decimal? ExRateBook { get; set; }

    /// <summary>
    /// Transfer station’s A/A (provenance of internal transfer)
    /// </summary>
    [PylonPropertyName("heVtstID")]
    public string VtstID { get; set; }

    /// <summary>
    /// Default lookup value for Digital Shipping route
    /// </summary>
    [PylonPropertyName("heVtexID")]
    public string VtexID { get; set; }

    /// <summary>
    /// WhitePipe (browsing, subscription) reason's A/A
    /// </summary>
    [PylonPropertyName("heBsutID")]
    public string BsutID { get; set; }

    /// <summary>
    /// Transfer reason/justification
    /// </summary>
    [PylonPropertyName("heJustification")]
    public string Justification { get; set; }

    /// <summary>
    /// Comment – memo
    /// </summary>
    [PylonPropertyName("heRemarks")]
    public string Remarks { get; set; }

    /// <summary>
    /// Indicates whether the document is official, valid for tax purposes
    /// </summary>
    [PylonPropertyName("heIsOfficial")]
    public short? IsOfficial { get; set; }

    /// <summary>
    /// Indicates the number of times the doc has been printed
    /// </summary>
    [PylonPropertyName("heIsPrinted")]
    public short? IsPrinted { get; set; }

    /// <summary>
    /// Transaction type’s A/A or NULL if unknown
    /// </summary>
    [PylonPropertyName("heCmdtID")]
    public string CmdtID { get; set; }

    /// <summary>
    /// Transaction type’s platform behavior: 0-Undefined/1-Quotation/2-Order/3-Deliv/4-Invoice/5-DelivInv/6-Receipt/7-SDeliv/8-SInv/9-Return/10-CredInv/11-CredDelivInv/12-CredReceipt/13-SCredInv/14-Rebates/18-Expenses/19-Income/30-Inv/31-Import/32-Export/33-ExpImp/35-Compo/36-DeCompo/37-WOrder
    /// </summary>
    [PylonPropertyName("heCmdtType")]
    public CommTypeBehaviourEnum? CmdtType { get; set; }

    /// <summary>
    /// Agent's A/A
    /// </summary>
    [PylonPropertyName("heAgntID")]
    public string AgntID { get; set; }

    /// <summary>
    /// Billing customer’s record A/A for a pending invoice (set NULL to edit availability)
    /// </summary>
    [PylonPropertyName("heBillCstmID")]
    public string BillCstmID { get; set; }

    /// <summary>
    /// Billing customer’s branch record A/A for a pending invoice (set NULL to edit availability)
    /// </summary>
    [PylonPropertyName("heBillCsBrID")]
    public string BillCsBrID { get; set; }

    /// <summary>
    /// Billing supplier's record A/A for a pending credit invoice (set NULL to edit availability
    /// </summary>
    [PylonPropertyName("heBillSplrID")]
    public string BillSplrID { get; set; }

    /// <summary>
    /// Billing supplier’s branch record A/A for a pending credit invoice (set NULL to edit availability)
    /// </summary>
    [PylonPropertyName("heBillSpBrID")]
    public string BillSpBrID { get; set; }

    /// <summary>
    /// Active Price list’s A/A (Price depends on price list)
    /// </summary>
    [PylonPropertyName("hePrlsID")]
    public string PrlsID { get; set; }

    /// <summary>
    /// % ratio of the document’s Trd Disc Val Total to Subject Val Total
    /// </summary>
    [PylonPropertyName("heTDiscTrdrPerc")]
    public decimal? TDiscTrdrPerc { get; set; }

    /// <summary>
    /// VAT-bearing trading Discount value in transaction currency that is deducted from the VAT-bearing Subject value
    /// </summary>
    [PylonPropertyName("heTTrdrDiscVal")]
    public decimal? TTrdrDiscVal { get; set; }

    /// <summary>
    /// Trading Discount Kind: 0-None/1-Perc/2-Value
    /// </summary>
    [PylonPropertyName("heTrdrDiscKind")]
    public DiscKindEnum? TrdrDiscKind { get; set; }

    /// <summary>
    /// % ratio of the total Loyalty benefit to Subject Val Total
    /// </summary>
    [PylonPropertyName("heTLoyaltyDiscPerc")]
    public decimal? TLoyaltyDiscPerc { get; set; }

    /// <summary>
    /// Loyalty benefit value in transaction currency that is deducted from the Subject value
    /// </summary>
    [PylonPropertyName("heTLoyaltyDiscVal")]
    public decimal? TLoyaltyDiscVal { get; set; }

    /// <summary>
    /// Loyalty Discount Kind: 0-None/1-Perc/2-Value
    /// </summary>
    [PylonPropertyName("heLoyaltyDiscKind")]
    public DiscKindEnum? LoyaltyDiscKind { get; set; }

    /// <summary>
    /// Percentage applied to Subject value (trading trader's discount + loyalty discount)
    /// </summary>
    [PylonPropertyName("heTDiscPerc")]
    public decimal? TDiscPerc { get; set; }

    /// <summary>
    /// Absolute discount value on entry in transaction currency
    /// </summary>
    [PylonPropertyName("heTDiscVal")]
    public decimal? TDiscVal { get; set; }

    /// <summary>
    /// Discount Kind: 0-None/1-Perc/2-Value
    /// </summary>
    [PylonPropertyName("heDiscKind")]
    public DiscKindEnum? DiscKind { get; set; }

    /// <summary>
    /// Sum of absolute discount values applied to the destination doc entry (trading trader's discount + loyalty discount + TDiscVal)
    /// </summary>
    [PylonPropertyName("heTTotalDiscVal")]
    public decimal? TTotalDiscVal { get; set; }

    /// <summary>
    /// Net value = Subject Value + Charges Value - Total Discount Value
    /// </summary>
    [PylonPropertyName("heTNetVal")]
    public decimal? TNetVal { get; set; }

    /// <summary>
    /// VAT value (of priced values) broken down by VAT percentage
    /// </summary>
    [PylonPropertyName("heTVATVal")]
    public decimal? TVATVal { get; set; }

    /// <summary>
    /// Total entry value = Net Value + VAT
    /// </summary>
    [PylonPropertyName("heTTotalVal")]
    public decimal? TTotalVal { get; set; }

    /// <summary>
    /// Shipment method’s A/A (The next 3 fields are fact-shipment-related data)
    /// </summary>
    [PylonPropertyName("heShpmID")]
    public string ShpmID { get; set; }

    /// <summary>
    /// Trader's A/A (transporter/transportation, third shipper)
    /// </summary>
    [PylonPropertyName("heTpurID")]
    public string TpurID { get; set; }

    /// <summary>
    /// Supply and destination terminal A/A
    /// </summary>
    [PylonPropertyName("heTrmnID")]
    public string TrmnID { get; set; }

    /// <summary>
    /// Transportation mean identity
    /// </summary>
    [PylonPropertyName("heTransMeanIdentity")]
    public string TransMeanIdentity { get; set; }

    /// <summary>
    /// Name (e.g.trader’s name, employee’s last name), printed on doc
    /// </summary>
    [PylonPropertyName("heEntityDescr")]
    public string EntityDescr { get; set; }

    /// <summary>
    /// TIN (VAT No), printed on doc
    /// </summary>
    [PylonPropertyName("heTIN")]
    public string TIN { get; set; }

    /// <summary>
    /// TIN tax district’s A/A of the entity printed on entry
    /// </summary>
    [PylonPropertyName("heTffcID")]
    public string TffcID { get; set; }

    /// <summary>
    /// Region name printed on doc
    /// </summary>
    [PylonPropertyName("heRegion")]
    public string Region { get; set; }

    /// <summary>
    /// Prefecture name printed on doc
    /// </summary>
    [PylonPropertyName("hePrefecture")]
    public string Prefecture { get; set; }

    /// <summary>
    /// City name printed on doc
    /// </summary>
    [PylonPropertyName("heCity")]
    public string City { get; set; }

    /// <summary>
    /// Address, printed on doc
    /// </summary>
    [PylonPropertyName("heStreet")]
    public string Street { get; set; }

    /// <summary>
    /// Street number of the addressee printed on entry
    /// </summary>
    [PylonPropertyName("heStreetNumber")]
    public string StreetNumber { get; set; }

    /// <summary>
    /// P.C. addressee printed on entry
    /// </summary>
    [PylonPropertyName("hePostalCode")]
    public string PostalCode { get; set; }

    /// <summary>
    /// Telephone 1, printed on doc
    /// </summary>
    [PylonPropertyName("hePhone1")]
    public string Phone1 { get; set; }

    /// <summary>
    /// Telephone 2, printed on doc
    /// </summary>
    [PylonPropertyName("hePhone2")]
    public string Phone2 { get; set; }

    /// <summary>
    /// E-mail, printed on doc
    /// </summary>
    [PylonPropertyName("heEmail")]
    public string Email { get; set; }

    /// <summary>
    /// Value of sum of quantities that comprises the entry
    /// </summary>
    [PylonPropertyName("heTotalQty")]
    public decimal? TotalQty { get; set; }

    /// <summary>
    /// Cost Centre’s A/A
    /// </summary>
    [PylonPropertyName("heCntrID")]
    public string CntrID { get; set; }

    /// <summary>
    /// Cash Pay (=Total value/-Change value)
    /// </summary>
    [PylonPropertyName("heCashPay")]
    public decimal? CashPay { get; set; }

    /// <summary>
    /// Change value
    /// </summary>
    [PylonPropertyName("heCashChange")]
    public decimal? CashChange { get; set; }

    /// <summary>
    /// Relative Transaction type’s record A/A
    /// </summary>
    [PylonPropertyName("heRordID")]
    public string RordID { get; set; }

    /// <summary>
    /// Indicates if the comm has been posted to Preparation Center
    /// </summary>
    [PylonPropertyName("heIsSentToPrepCenter")]
    public short? IsSentToPrepCenter { get; set; }

    /// <summary>
    /// Room Service Slot’s A/A
    /// </summary>
    [PylonPropertyName("heRsssID")]
    public string RsssID { get; set; }

    /// <summary>
    /// Loyalty Points resulted from the deduction of measure units (i.e. reward points used for discount)
    /// </summary>
    [PylonPropertyName("heLoyaltyPoints")]
    public decimal? LoyaltyPoints { get; set; }

    /// <summary>
    /// Actual Return Transaction type’s platform behavior: 0-Undefined/1-Quotation/2-Order/3-Deliv/4-Invoice/5-DelivInv/6-Receipt/7-SDeliv/8-SInv/9-Return/10-CredInv/11-CredDelivInv/12-CredReceipt/13-SCredInv/18-Expenses/19-Income/30-Inv/31-Import/32-Export/33-ExpImp/35-Compo/36-DeCompo/37-WOrder
    /// </summary>
    [PylonPropertyName("heCmdtTypeSource")]
    public CommReturnTypeEnum? CmdtTypeSource { get; set; }

    /// <summary>
    /// Last Trader Balance
    /// </summary>
    [PylonPropertyName("heBPrvTrdrBal")]
    public decimal? BPrvTrdrBal { get; set; }

    /// <summary>
    /// Last Branch Balance
    /// </summary>
    [PylonPropertyName("heBPrvTrbrBal")]
    public decimal? BPrvTrbrBal { get; set; }

    /// <summary>
    /// Current Trader Balance
    /// </summary>
    [PylonPropertyName("heBCurrTrdrBal")]
    public decimal? BCurrTrdrBal { get; set; }

    /// <summary>
    /// Current Branch Balance
    /// </summary>
    [PylonPropertyName("heBCurrTrbrBal")]
    public decimal? BCurrTrbrBal { get; set; }

    /// <summary>
    /// Corresponding Club Member record’s A/A, where detailed info are stored for tariff, terms, loyalty and various scoring purposes
    /// </summary>
    [PylonPropertyName("heCnmbID")]
    public string CnmbID { get; set; }

    /// <summary>
    /// Corresponding ClubMember identifier
    /// </summary>
    [PylonPropertyName("heCnmbMemberNum")]
    public string CnmbMemberNum { get; set; }

    /// <summary>
    /// Print Format schema’s A/A
    /// </summary>
    [PylonPropertyName("hePrfsID")]
    public string PrfsID { get; set; }

    /// <summary>
    /// Retail station's description (Omega 1|Omega 2)
    /// </summary>
    [PylonPropertyName("heRetailStation")]
    public string RetailStation { get; set; }

    /// <summary>
    /// Indicates whether doc is locked, not editable while still in memory
    /// </summary>
    [PylonPropertyName("heBatchDocLocked")]
    public short? BatchDocLocked { get; set; }

    /// <summary>
    /// Indicates that the doc has been split in order items to preparation station (after split, cannot be joined)
    /// </summary>
    [PylonPropertyName("heSplit")]
    public short? Split { get; set; }

    /// <summary>
    /// Scanner peripheral data (Occupation|Childcare|Trans|Rsv)
    /// </summary>
    [PylonPropertyName("heScanPropData")]
    public string ScanPropData { get; set; }

    /// <summary>
    /// Loyalty handling Info. Used to reflect Gift Voucher use for redemption or sale. Strict xml
    /// </summary>
    [PylonPropertyName("heLoyaltyInfo")]
    public byte[] LoyaltyInfo { get; set; }

    /// <summary>
    /// Value of service tax of service gift tickets
    /// </summary>
    [PylonPropertyName("heGiftVoucherTVal")]
    public decimal? GiftVoucherTVal { get; set; }

    /// <summary>
    /// External loyalty program identity, where loyalty handling results are pinned as value of push-out to BOR from external systems and may take place as value of the external response after a loyalty handling function call
    /// </summary>
    [PylonPropertyName("heThirdPartyLoyaltyNo")]
    public string ThirdPartyLoyaltyNo { get; set; }

    /// <summary>
    /// Extra user comments
    /// </summary>
    [PylonPropertyName("heRemarks2")]
    public string Remarks2 { get; set; }

    /// <summary>
    /// Extra user comments
    /// </summary>
    [PylonPropertyName("heRemarks3")]
    public string Remarks3 { get; set; }

    /// <summary>
    /// Universally Unique IDentifier used for synchronization
    /// </summary>
    [PylonPropertyName("heUID")]
    public string UID { get; set; }

    /// <summary>
    /// Mark/receipt number, sequence is unique by Terminal & Shift Date 
    /// </summary>
    [PylonPropertyName("heMark")]
    public long? Mark { get; set; }

    /// <summary>
    /// Initialised to an empty list so callers can add lines without a null check; the mapper only
    /// fills attributed primitive columns, so these collections are filled separately.
    /// </summary>
    [PylonPropertyName("heRetailEntryLines")]
    public List<RetailEntryLinesViewModel> RetailEntryLines { get; set; } = new List<RetailEntryLinesViewModel>();

    /// <summary>
    /// Payments recorded against this receipt, each pointing back through RtdeID; starts empty.
    /// </summary>
    [PylonPropertyName("heRtdePayments")]
    public List<RtdePaymentsViewModel> RtdePayments { get; set; } = new List<RtdePaymentsViewModel>();

    /// <summary>
    /// VAT breakdown rows for this receipt, one per VAT percentage; starts empty.
    /// </summary>
    [PylonPropertyName("heRtdeVATAnalysis")]
    public List<RtdeVATAnalysisViewModel> RtdeVATAnalysis { get; set; } = new List<RtdeVATAnalysisViewModel>();

    /// <summary>
    /// Numeric values follow the CmdtTypeSource remarks, with gaps at 14 to 17, 20 to 29 and 34.
    /// Members after an explicit value count on from it, so inserting a member shifts every later
    /// code.
    /// </summary>
    public enum CommReturnTypeEnum
    {
        Undefined,
        Quotation,
        Order,
        Deliv,
        Invoice,
        DelivInv,
        Receipt,
        SDeliv,
        SInv,
        Return,
        CredInv,
        CredDelivInv,
        CredReceipt,
        SCredInv,
        Expenses = 18,
        Income,
        Inv = 30,
        Import,
        Export,
        ExpImp,
        Compo = 35,
        DeCompo,
        WOrder
    }

    /// <summary>
    /// Same numbering as CommReturnTypeEnum, plus Rebates at 14 and ExpCost at 38. The mapper
    /// converts the stored number with Enum.ToObject, so reordering members changes how existing
    /// rows read.
    /// </summary>
    public enum CommTypeBehaviourEnum
    {
        Undefined,
        Quotation,
        Order,
        Deliv,
        Invoice,
        DelivInv,
        Receipt,
        SDeliv,
        SInv,
        Return,
        CredInv,
        CredDelivInv,
        CredReceipt,
        SCredInv,
        Rebates,
        Expenses = 18,
        Income,
        Inv = 30,
        Import,
        Export,
        ExpImp,
        Compo = 35,
        DeCompo,
        WOrder,
        ExpCost
    }

    /// <summary>
    /// 0-None, 1-Perc, 2-Value, matching the stored discount kind columns; order must stay fixed.
    /// </summary>
    public enum DiscKindEnum
    {
        None,
        Perc,
        Value
    }

    /// <summary>
    /// 0 to 4 in declaration order, as listed on ExchangeRateType; reordering breaks the mapping of
    /// stored values.
    /// </summary>
    public enum ExchRateTypeEnum
    {
        Fixing,
        Selling,
        Buying,
        Average,
        Intrastat
    }

    /// <summary>
    /// 0 is Closed and 1 is Open, so a default enum value reads as Closed.
    /// </summary>
    public enum RtdeStatusEnum
    {
        Closed,
        Open
    }
}
