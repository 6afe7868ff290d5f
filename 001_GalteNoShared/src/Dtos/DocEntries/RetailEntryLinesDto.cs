using GalteNo.Shared.Attributes;

namespace GalteNo.Shared.Dtos.DocEntries;

/// <summary>
/// Represents a line item within a retail receipt.
/// Each entry in a RetailReceipt corresponds to a product or service, or a gift item.
/// </summary>
[Serializable]
public class RetailEntryLinesDto
{
    /// <summary>
    /// Unique identifier for the entry line.
    /// </summary>
    [PylonPropertyName("heID")]
    public string? ID { get; set; }

    /// <summary>
    /// Unique identifier for the retail receipt this entry belongs to.
    /// </summary>
    [PylonPropertyName("heRtdeID")]
    public string? RtdeID { get; set; }

    /// <summary>
    /// Line type behaviour.
    /// </summary>
    [PylonPropertyName("heCmdtType")]
    public CommTypeBehaviourEnum? CmdtType { get; set; }

    /// <summary>
    /// Entry line number. Indicates the order of entry lines.
    /// </summary>
    [PylonPropertyName("heLineNum")]
    public int? LineNum { get; set; }

    /// <summary>
    /// Entry line type.
    /// </summary>
    [PylonPropertyName("heLineType")]
    public CommLineTypeEnum? LineType { get; set; }

    /// <summary>
    /// Barcode scanned.
    /// </summary>
    [PylonPropertyName("heScanCode")]
    public string? ScanCode { get; set; }

    /// <summary>
    /// Β.Σ. Item Code Type.
    /// </summary>
    [PylonPropertyName("heScanCodeType")]
    public ItemScanCodeTypeEnum? ScanCodeType { get; set; }

    /// <summary>
    /// Barcode properties. For weighting, the amount in kg is imported.
    /// </summary>
    [PylonPropertyName("heScanPropData")]
    public string? ScanPropData { get; set; }

    /// <summary>
    /// Unique identifier of the item.
    /// </summary>
    [PylonPropertyName("heItemID")]
    public string? ItemID { get; set; }

    /// <summary>
    /// Code of the item.
    /// </summary>
    [PylonPropertyName("heItemCode")]
    public string? ItemCode { get; set; }

    /// <summary>
    /// Description of the item.
    /// </summary>
    [PylonPropertyName("heItemDescription")]
    public string? ItemDescription { get; set; }

    /// <summary>
    /// Type of the item (inventory, invoice, etc.).
    /// </summary>
    [PylonPropertyName("heItemType")]
    public ItemTypeEnum? ItemType { get; set; }

    /// <summary>
    /// ID of the VAT code of the item.
    /// </summary>
    [PylonPropertyName("heVtctID")]
    public string? VtctID { get; set; }

    /// <summary>
    /// Percentage of the VAT rate. The rate is derived from the relevant VAT class.
    /// </summary>
    [PylonPropertyName("heVATPercent")]
    public decimal? VATPercent { get; set; }

    /// <summary>
    /// Distribution factor per item value.
    /// Used to determine the part of the invoice amount attributed to this item
    /// when half-completed documents exist (e.g., delivery notes, orders).
    /// </summary>
    [PylonPropertyName("heValDistrFactor")]
    public decimal? ValDistrFactor { get; set; }

    /// <summary>
    /// ID of the transaction type.
    /// </summary>
    [PylonPropertyName("heItacID")]
    public string? ItacID { get; set; }

    /// <summary>
    /// Unique identifier of the alternative measurement unit pair.
    /// Used when different measurement units are used than the item's units.
    /// </summary>
    [PylonPropertyName("heAlterMsntID")]
    public string? AlterMsntID { get; set; }

    /// <summary>
    /// Alternative quantity. Used when different measurement units are involved.
    /// </summary>
    [PylonPropertyName("heAlterQty")]
    public decimal? AlterQty { get; set; }

    /// <summary>
    /// Unique identifier of the main measurement unit.
    /// </summary>
    [PylonPropertyName("heAMsntID")]
    public string? AMsntID { get; set; }

    /// <summary>
    /// Main measurement unit quantity.
    /// </summary>
    [PylonPropertyName("heAQty")]
    public decimal? AQty { get; set; }

    /// <summary>
    /// Unique identifier of the secondary measurement unit.
    /// </summary>
    [PylonPropertyName("heBMsntID")]
    public string? BMsntID { get; set; }

    /// <summary>
    /// Secondary measurement unit quantity.
    /// </summary>
    [PylonPropertyName("heBQty")]
    public decimal? BQty { get; set; }

    /// <summary>
    /// Item's list price.
    /// </summary>
    [PylonPropertyName("heOriginPrice")]
    public decimal? OriginPrice { get; set; }

    /// <summary>
    /// Final item price.
    /// </summary>
    [PylonPropertyName("hePrice")]
    public decimal? Price { get; set; }

    /// <summary>
    /// Unit price without VAT.
    /// </summary>
    [PylonPropertyName("heTGrossVal")]
    public decimal? TGrossVal { get; set; }

    /// <summary>
    /// Unit price with VAT.
    /// </summary>
    [PylonPropertyName("heTGrossVATVal")]
    public decimal? TGrossVATVal { get; set; }

    /// <summary>
    /// Discount percentage for the entry line.
    /// </summary>
    [PylonPropertyName("heTDiscItemPerc")]
    public decimal? TDiscItemPerc { get; set; }

    /// <summary>
    /// Discount amount for the entry line.
    /// </summary>
    [PylonPropertyName("heTDiscItemVal")]
    public decimal? TDiscItemVal { get; set; }

    /// <summary>
    /// Indicates how the discount is calculated.
    /// </summary>
    [PylonPropertyName("heDiscKindItem")]
    public DiscKindEnum? DiscKindItem { get; set; }

    /// <summary>
    /// Percentage discount from discount policy.
    /// </summary>
    [PylonPropertyName("heTDiscDPolPerc")]
    public decimal? TDiscDPolPerc { get; set; }

    /// <summary>
    /// Amount discount from discount policy.
    /// </summary>
    [PylonPropertyName("heTDiscDPolVal")]
    public decimal? TDiscDPolVal { get; set; }

    /// <summary>
    /// Indicates how the discount from discount policy is calculated.
    /// </summary>
    [PylonPropertyName("heDiscKindDpol")]
    public DiscKindEnum? DiscKindDpol { get; set; }

    /// <summary>
    /// Percentage discount from the Special Discount Desk (Line Discount).
    /// </summary>
    [PylonPropertyName("heTDiscLinePerc")]
    public decimal? TDiscLinePerc { get; set; }

    /// <summary>
    /// Amount discount from the Special Discount Desk (Line Discount).
    /// </summary>
    [PylonPropertyName("heTDiscLineVal")]
    public decimal? TDiscLineVal { get; set; }

    /// <summary>
    /// Indicates how the discount from the Special Discount Desk is calculated.
    /// </summary>
    [PylonPropertyName("heDiscKindLine")]
    public DiscKindEnum? DiscKindLine { get; set; }

    /// <summary>
    /// Loyalty discount amount for the entry line.
    /// </summary>
    [PylonPropertyName("heTDiscLoyaltyVal")]
    public decimal? TDiscLoyaltyVal { get; set; }

    /// <summary>
    /// Partner discount amount (register customer) for the entry line.
    /// </summary>
    [PylonPropertyName("heTDiscTrdrVal")]
    public decimal? TDiscTrdrVal { get; set; }

    /// <summary>
    /// Manual Discount Entry Amount for the entry line.
    /// </summary>
    [PylonPropertyName("heTDiscEntryVal")]
    public decimal? TDiscEntryVal { get; set; }

    /// <summary>
    /// Total amount of all discounts (gross amount exclusive VAT) for the entry line.
    /// </summary>
    [PylonPropertyName("heTTotalDiscVal")]
    public decimal? TTotalDiscVal { get; set; }

    /// <summary>
    /// Total amount of all discounts (gross amount inclusive VAT) for the entry line.
    /// </summary>
    [PylonPropertyName("heTTotalDiscVATVal")]
    public decimal? TTotalDiscVATVal { get; set; }

    /// <summary>
    /// Total net amount for the entry line.
    /// </summary>
    [PylonPropertyName("heTNetVal")]
    public decimal? TNetVal { get; set; }

    /// <summary>
    /// Total VAT amount for the entry line.
    /// </summary>
    [PylonPropertyName("heTVATVal")]
    public decimal? TVATVal { get; set; }

    /// <summary>
    /// Total amount for the entry line (Net Value + VAT).
    /// </summary>
    [PylonPropertyName("heTTotalVal")]
    public decimal? TTotalVal { get; set; }

    /// <summary>
    /// Unique identifier of the sales representative associated with the entry line.
    /// </summary>
    [PylonPropertyName("heAgntID")]
    public string? AgntID { get; set; }

    /// <summary>
    /// Unique identifier for the branch associated with the entry line.
    /// </summary>
    [PylonPropertyName("heBsutID")]
    public string? BsutID { get; set; }

    /// <summary>
    /// Justification for the entry.
    /// </summary>
    [PylonPropertyName("heJustification")]
    public string? Justification { get; set; }

    /// <summary>
    /// Justification for the entry line.
    /// </summary>
    [PylonPropertyName("heComment")]
    public string? Comment { get; set; }

    /// <summary>
    /// Internal Analysis Lines.
    /// </summary>
    [PylonPropertyName("heIatl01ID")]
    public string? Iatl01ID { get; set; }
    /// <summary>
    /// Second of the three internal analysis line identifiers, alongside Iatl01ID and Iatl03ID. The
    /// PylonPropertyName attribute sets the exchanged name to "heIatl02ID", so renaming the C#
    /// property leaves that name unchanged, while editing the attribute string changes it. The
    /// value is a nullable string, and null means the line carries no second analysis entry.
    /// </summary>
    [PylonPropertyName("heIatl02ID")]
    public string? Iatl02ID { get; set; }
    /// <summary>
    /// Third of the three internal analysis line identifiers. It is exchanged under "heIatl03ID"
    /// and follows the same naming rule as Iatl02ID: the attribute string, not the property name,
    /// sets the exchanged name. It is nullable, and null means no third analysis entry is set.
    /// </summary>
    [PylonPropertyName("heIatl03ID")]
    public string? Iatl03ID { get; set; }

    /// <summary>
    /// Unique identifier for the linked entry line within the same entry.
    /// </summary>
    [PylonPropertyName("heLinkedLineID")]
    public string? LinkedLineID { get; set; }

    /// <summary>
    /// Specifications used for ordering.
    /// </summary>
    [PylonPropertyName("heResOrderSpecs")]
    public string? ResOrderSpecs { get; set; }

    /// <summary>
    /// Specifications sent to preparation center.
    /// </summary>
    [PylonPropertyName("heResOrderSpecs2")]
    public string? ResOrderSpecs2 { get; set; }

    /// <summary>
    /// Unique identifier for the item order type.
    /// </summary>
    [PylonPropertyName("heRpcsID")]
    public string? RpcsID { get; set; }

    /// <summary>
    /// Flags for BOM item quantity analysis.
    /// </summary>
    [PylonPropertyName("heKitMaterialCalc")]
    public KitCalculationEnum? KitMaterialCalc { get; set; }

    /// <summary>
    /// Service line used for editing instead of the item.
    /// </summary>
    [PylonPropertyName("heRtelID")]
    public string? RtelID { get; set; }

    /// <summary>
    /// Unique identifier for the component line in the document series.
    /// </summary>
    [PylonPropertyName("heCmpsID")]
    public string? CmpsID { get; set; }

    /// <summary>
    /// Reservation table identifier.
    /// </summary>
    [PylonPropertyName("heRsmcID")]
    public string? RsmcID { get; set; }

    /// <summary>
    /// Paid quantity.
    /// </summary>
    [PylonPropertyName("hePaidQuantity")]
    public decimal? PaidQuantity { get; set; }

    /// <summary>
    /// Paid status.
    /// </summary>
    [PylonPropertyName("hePaidStatus")]
    public short? PaidStatus { get; set; }

    /// <summary>
    /// Unique identifier for the returnable entry line.
    /// </summary>
    [PylonPropertyName("heReturnableLineID")]
    public string? ReturnableLineID { get; set; }

    /// <summary>
    /// Declares if the entry line is a gift voucher. Determines whether the credit expires.
    /// </summary>
    [PylonPropertyName("heGiftVoucher")]
    public short? GiftVoucher { get; set; }

    /// <summary>
    /// Identifier for the gift voucher card.
    /// </summary>
    [PylonPropertyName("heGfvcID")]
    public string? GfvcID { get; set; }

    /// <summary>
    /// Preparation command.
    /// </summary>
    [PylonPropertyName("hePrepCommand")]
    public short? PrepCommand { get; set; }

    /// <summary>
    /// Unique identifier for the item's batches.
    /// </summary>
    [PylonPropertyName("heLotnID")]
    public string? LotnID { get; set; }

    /// <summary>
    /// Unique identifier for the serial numbers associated with the item.
    /// </summary>
    [PylonPropertyName("heSrnmID")]
    public string? SrnmID { get; set; }

    /// <summary>
    /// Unique identifier for the promotional offer.
    /// </summary>
    [PylonPropertyName("heOfferID")]
    public string? OfferID { get; set; }

    /// <summary>
    /// Unique identifier for the offer line.
    /// </summary>
    [PylonPropertyName("heOffnID")]
    public string? OffnID { get; set; }

    /// <summary>
    /// Discounts that are not allowed for this entry line.
    /// </summary>
    [PylonPropertyName("heDiscNotAllow")]
    public string? DiscNotAllow { get; set; }

    /// <summary>
    /// Accumulated transactional loyalty points used in the redemption of the entry.
    /// </summary>
    [PylonPropertyName("hePayoffPoints")]
    public decimal? PayoffPoints { get; set; }

    /// <summary>
    /// Flags storing various information for the entry line's status.
    /// </summary>
    [PylonPropertyName("heLineFlags")]
    public string? LineFlags { get; set; }

    /// <summary>
    /// Unique identifier for the class type (related to customer gift points).
    /// </summary>
    [PylonPropertyName("heClassTypeID")]
    public string? ClassTypeID { get; set; }

    /// <summary>
    /// Unique identifier for the class category (related to customer gift points).
    /// </summary>
    [PylonPropertyName("heClassCatID")]
    public string? ClassCatID { get; set; }

    /// <summary>
    /// Shows if entry lines have been sent to preparation center.
    /// </summary>
    [PylonPropertyName("heIsSentToPrepCenter")]
    public short? IsSentToPrepCenter { get; set; }

    /// <summary>
    /// Unique identifier for POS terminal seat/table.
    /// </summary>
    [PylonPropertyName("heVtexID")]
    public string? VtexID { get; set; }

    /// <summary>
    /// Proposed gift quantity.
    /// </summary>
    [PylonPropertyName("heProposedGiftQty")]
    public decimal? ProposedGiftQty { get; set; }

    /// <summary>
    /// Unique identifier for the promotional gift card castle.
    /// </summary>
    [PylonPropertyName("heGfrcID")]
    public string? GfrcID { get; set; }

    /// <summary>
    /// Supports restaurants with two or more columns.
    /// </summary>
    [PylonPropertyName("heSeat")]
    public short? Seat { get; set; }

    /// <summary>
    /// Collection of specifics specific to each entry line.
    /// </summary>
    [PylonPropertyName("heSpecificsPerEntryLine")]
    public List<SpecificsPerEntryLineDto> SpecificsPerEntryLine { get; set; } = new();
    #region Enums
    /// <summary>
    /// Entry line types in a retail receipt (normal, gift, or returnable).
    /// </summary>
    public enum CommLineTypeEnum
    {
        /// <summary>
        /// Ok.
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Gift Certificate.
        /// </summary>
        Gift = 1,

        /// <summary>
        /// Returnable Packages.
        /// </summary>
        Returnable = 2
    }

    /// <summary>
    /// Methods used for entry line discount calculation.
    /// </summary>
    public enum DiscKindEnum
    {
        /// <summary>
        /// No discounts.
        /// </summary>
        None = 0,

        /// <summary>
        /// Determines whether discounts were calculated as percentages.
        /// </summary>
        Perc = 1,

        /// <summary>
        /// Determines whether discounts were calculated as value amounts.
        /// </summary>
        Value = 2
    }

    /// <summary>
    /// Determines the possible sources for item retrieval during transactions.
    /// </summary>
    public enum ItemScanCodeTypeEnum
    {
        /// <summary>
        /// Primary Item temptation.
        /// </summary>
        Item = 0,

        /// <summary>
        /// Fact Code.
        /// </summary>
        FactCode = 1,

        /// <summary>
        /// Auxiliary Code.
        /// </summary>
        AuxCode = 2,

        /// <summary>
        /// Alternative Code.
        /// </summary>
        AlterCode = 3,

        /// <summary>
        /// Case Code.
        /// </summary>
        CollItem = 4,

        /// <summary>
        /// Code that contains Case Code in its first 7 bits.
        /// </summary>
        CrtCollItem = 5
    }

    /// <summary>
    /// Item types within the Economic Catalog.
    /// </summary>
    public enum ItemTypeEnum
    {
        /// <summary>
        /// Inventory Item.
        /// </summary>
        Item = 0,

        /// <summary>
        /// Service.
        /// </summary>
        Service = 1,

        /// <summary>
        /// Invoice Item.
        /// </summary>
        Charge = 2,

        /// <summary>
        /// Fixed Assets.
        /// </summary>
        Asset = 3,

        /// <summary>
        /// Gift Certificate.
        /// </summary>
        Gift = 4,

        /// <summary>
        /// Component.
        /// </summary>
        Cmptt = 5,

        /// <summary>
        /// Package.
        /// </summary>
        Pcks = 6
    }

    /// <summary>
    /// Transaction-line indicators for entry line calculation.
    /// </summary>
    public enum KitCalculationEnum
    {
        /// <summary>
        /// Indicates that remnants should be compiled when compiled item is compiled.
        /// </summary>
        KitCalc = 0,

        /// <summary>
        /// Ensures that remnants cannot be compiled on their own.
        /// </summary>
        KitNonCalc = 1,

        /// <summary>
        /// Enables or disables remnant quantity adjustment after any quantity change.
        /// </summary>
        MatCalc = 2,

        /// <summary>
        /// Prevents adjusting remaining quantity after a quantity change.
        /// </summary>
        MatNonCalc = 3
    }

    /// <summary>
    /// Communication line type behaviour.
    /// </summary>
    public enum CommTypeBehaviourEnum
    {
        /// <summary>
        /// Generic type (help).
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// It is mandatory that a new version of the file is created when a price offer is issued.
        /// </summary>
        Quotation = 1,

        /// <summary>
        /// Captures the necessary calculations for both the origin and declination files of the document.
        /// </summary>
        Order = 2,

        /// <summary>
        /// Delivery document of physical items under review without a tax event.
        /// </summary>
        Deliv = 3,

        /// <summary>
        /// Purchase or sales invoice under review.
        /// </summary>
        Invoice = 4,

        /// <summary>
        /// Invoice that also affects Inventories.
        /// </summary>
        DelivInv = 5,

        /// <summary>
        /// Cash Receipt.
        /// </summary>
        Receipt = 6,

        /// <summary>
        /// Sales Delivery Document.
        /// </summary>
        SDeliv = 7,

        /// <summary>
        /// Sales Invoice that directly affects Inventories.
        /// </summary>
        SInv = 8,

        /// <summary>
        /// Transitional shipment for the return of goods.
        /// </summary>
        Return = 9,

        /// <summary>
        /// Credit Invoice.
        /// </summary>
        CredInv = 10,

        /// <summary>
        /// Credit Invoice that also affects Inventories.
        /// </summary>
        CredDelivInv = 11,

        /// <summary>
        /// Credit Cash Receipt.
        /// </summary>
        CredReceipt = 12,

        /// <summary>
        /// Sales Credit Invoice that directly affects Inventories.
        /// </summary>
        SCredInv = 13,

        /// <summary>
        /// Invoice Class 14 for Rebates.
        /// </summary>
        Rebates = 14,

        /// <summary>
        /// Invoice Class 18 for Expenses.
        /// </summary>
        Expenses = 18,

        /// <summary>
        /// Invoice of Class 19 Income.
        /// </summary>
        Income = 19,

        /// <summary>
        /// Issues different shares after an Asset Depreciation, for accounting purposes.
        /// </summary>
        Inv = 30,

        /// <summary>
        /// Declaration of entry of goods at Customs.
        /// </summary>
        Import = 31,

        /// <summary>
        /// Customs Goods Exit Declaration.
        /// </summary>
        Export = 32,

        /// <summary>
        /// Assembly Activity.
        /// </summary>
        ExpImp = 33,

        /// <summary>
        /// Breakdown Activity.
        /// </summary>
        Compo = 35,

        /// <summary>
        /// Costs of service orders that the company receives from its subcontractors.
        /// </summary>
        DeCompo = 36,

        /// <summary>
        /// Periodic Work Units.
        /// </summary>
        WOrder = 37,

        /// <summary>
        /// Service Orders.
        /// </summary>
        ExpCost = 38
    }
    #endregion
}
