namespace GalteNo {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class StringResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StringResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GalteNo.StringResources", typeof(StringResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string sAddComment {
            get {
                return ResourceManager.GetString("sAddComment", resourceCulture);
            }
        }
        
        internal static string sAddCustomerDetails {
            get {
                return ResourceManager.GetString("sAddCustomerDetails", resourceCulture);
            }
        }
        
        internal static string sAddItems {
            get {
                return ResourceManager.GetString("sAddItems", resourceCulture);
            }
        }
        
        internal static string sAddPayment {
            get {
                return ResourceManager.GetString("sAddPayment", resourceCulture);
            }
        }
        
        internal static string sAllTables {
            get {
                return ResourceManager.GetString("sAllTables", resourceCulture);
            }
        }
        
        internal static string sAlterPriceNotAllowed {
            get {
                return ResourceManager.GetString("sAlterPriceNotAllowed", resourceCulture);
            }
        }
        
        internal static string sAltMU {
            get {
                return ResourceManager.GetString("sAltMU", resourceCulture);
            }
        }
        
        internal static string sAmountPercent {
            get {
                return ResourceManager.GetString("sAmountPercent", resourceCulture);
            }
        }
        
        internal static string sApplicationName {
            get {
                return ResourceManager.GetString("sApplicationName", resourceCulture);
            }
        }
        
        internal static string sApplicationSettings {
            get {
                return ResourceManager.GetString("sApplicationSettings", resourceCulture);
            }
        }
        
        internal static string sApply {
            get {
                return ResourceManager.GetString("sApply", resourceCulture);
            }
        }
        
        internal static string sArrival {
            get {
                return ResourceManager.GetString("sArrival", resourceCulture);
            }
        }
        
        internal static string sAuthenticationFailed {
            get {
                return ResourceManager.GetString("sAuthenticationFailed", resourceCulture);
            }
        }
        
        internal static string sAvailable {
            get {
                return ResourceManager.GetString("sAvailable", resourceCulture);
            }
        }
        
        internal static string sBabyCot {
            get {
                return ResourceManager.GetString("sBabyCot", resourceCulture);
            }
        }
        
        internal static string sBack {
            get {
                return ResourceManager.GetString("sBack", resourceCulture);
            }
        }
        
        internal static string sBillingRoom {
            get {
                return ResourceManager.GetString("sBillingRoom", resourceCulture);
            }
        }
        
        internal static string sBillName {
            get {
                return ResourceManager.GetString("sBillName", resourceCulture);
            }
        }
        
        internal static string sBillNo {
            get {
                return ResourceManager.GetString("sBillNo", resourceCulture);
            }
        }
        
        internal static string sBookerName {
            get {
                return ResourceManager.GetString("sBookerName", resourceCulture);
            }
        }
        
        internal static string sBranch {
            get {
                return ResourceManager.GetString("sBranch", resourceCulture);
            }
        }
        
        internal static string sCancel {
            get {
                return ResourceManager.GetString("sCancel", resourceCulture);
            }
        }
        
        internal static string sCannotGoOnItems {
            get {
                return ResourceManager.GetString("sCannotGoOnItems", resourceCulture);
            }
        }
        
        internal static string sCashier {
            get {
                return ResourceManager.GetString("sCashier", resourceCulture);
            }
        }
        
        internal static string sChange {
            get {
                return ResourceManager.GetString("sChange", resourceCulture);
            }
        }
        
        internal static string sChangeCustomer {
            get {
                return ResourceManager.GetString("sChangeCustomer", resourceCulture);
            }
        }
        
        internal static string sChangeCustomerOrder {
            get {
                return ResourceManager.GetString("sChangeCustomerOrder", resourceCulture);
            }
        }
        
        internal static string sChangePrice {
            get {
                return ResourceManager.GetString("sChangePrice", resourceCulture);
            }
        }
        
        internal static string sChangeQty {
            get {
                return ResourceManager.GetString("sChangeQty", resourceCulture);
            }
        }
        
        internal static string sChangeTable {
            get {
                return ResourceManager.GetString("sChangeTable", resourceCulture);
            }
        }
        
        internal static string sChangeTheme {
            get {
                return ResourceManager.GetString("sChangeTheme", resourceCulture);
            }
        }
        
        internal static string sChannelNotSetError {
            get {
                return ResourceManager.GetString("sChannelNotSetError", resourceCulture);
            }
        }
        
        internal static string sCheckEIPDocs {
            get {
                return ResourceManager.GetString("sCheckEIPDocs", resourceCulture);
            }
        }
        
        internal static string sChildren {
            get {
                return ResourceManager.GetString("sChildren", resourceCulture);
            }
        }
        
        internal static string sChooseAction {
            get {
                return ResourceManager.GetString("sChooseAction", resourceCulture);
            }
        }
        
        internal static string sChooseApplication {
            get {
                return ResourceManager.GetString("sChooseApplication", resourceCulture);
            }
        }
        
        internal static string sChooseApplicationName {
            get {
                return ResourceManager.GetString("sChooseApplicationName", resourceCulture);
            }
        }
        
        internal static string sChooseCourse {
            get {
                return ResourceManager.GetString("sChooseCourse", resourceCulture);
            }
        }
        
        internal static string sChooseEftDevice {
            get {
                return ResourceManager.GetString("sChooseEftDevice", resourceCulture);
            }
        }
        
        internal static string sClearFilters {
            get {
                return ResourceManager.GetString("sClearFilters", resourceCulture);
            }
        }
        
        internal static string sCloseOrder {
            get {
                return ResourceManager.GetString("sCloseOrder", resourceCulture);
            }
        }
        
        internal static string sCode {
            get {
                return ResourceManager.GetString("sCode", resourceCulture);
            }
        }
        
        internal static string sCompany {
            get {
                return ResourceManager.GetString("sCompany", resourceCulture);
            }
        }
        
        internal static string sContinueToTable {
            get {
                return ResourceManager.GetString("sContinueToTable", resourceCulture);
            }
        }
        
        internal static string sCookieExpired {
            get {
                return ResourceManager.GetString("sCookieExpired", resourceCulture);
            }
        }
        
        internal static string sCouldNotFindEftDevices {
            get {
                return ResourceManager.GetString("sCouldNotFindEftDevices", resourceCulture);
            }
        }
        
        internal static string sCouldNotGetAdressOrPrinter {
            get {
                return ResourceManager.GetString("sCouldNotGetAdressOrPrinter", resourceCulture);
            }
        }
        
        internal static string sCouldNotGetLoginSettings {
            get {
                return ResourceManager.GetString("sCouldNotGetLoginSettings", resourceCulture);
            }
        }
        
        internal static string sCouldNotGetPrintingData {
            get {
                return ResourceManager.GetString("sCouldNotGetPrintingData", resourceCulture);
            }
        }
        
        internal static string sCouldNotRetreiveEft {
            get {
                return ResourceManager.GetString("sCouldNotRetreiveEft", resourceCulture);
            }
        }
        
        internal static string sCourse {
            get {
                return ResourceManager.GetString("sCourse", resourceCulture);
            }
        }
        
        internal static string sCovers {
            get {
                return ResourceManager.GetString("sCovers", resourceCulture);
            }
        }
        
        internal static string sCustomChangeQuestion {
            get {
                return ResourceManager.GetString("sCustomChangeQuestion", resourceCulture);
            }
        }
        
        internal static string sCustomer {
            get {
                return ResourceManager.GetString("sCustomer", resourceCulture);
            }
        }
        
        internal static string sDarkMode {
            get {
                return ResourceManager.GetString("sDarkMode", resourceCulture);
            }
        }
        
        internal static string sDatabaseAlias {
            get {
                return ResourceManager.GetString("sDatabaseAlias", resourceCulture);
            }
        }
        
        internal static string sDdInsertError {
            get {
                return ResourceManager.GetString("sDdInsertError", resourceCulture);
            }
        }
        
        internal static string sDelayedSend {
            get {
                return ResourceManager.GetString("sDelayedSend", resourceCulture);
            }
        }
        
        internal static string sDeleteAllItemsQuestion {
            get {
                return ResourceManager.GetString("sDeleteAllItemsQuestion", resourceCulture);
            }
        }
        
        internal static string sDeparture {
            get {
                return ResourceManager.GetString("sDeparture", resourceCulture);
            }
        }
        
        internal static string sDeviceManagerIPAddress {
            get {
                return ResourceManager.GetString("sDeviceManagerIPAddress", resourceCulture);
            }
        }
        
        internal static string sDevManagerPort {
            get {
                return ResourceManager.GetString("sDevManagerPort", resourceCulture);
            }
        }
        
        internal static string sDiscCat {
            get {
                return ResourceManager.GetString("sDiscCat", resourceCulture);
            }
        }
        
        internal static string sDisconnect {
            get {
                return ResourceManager.GetString("sDisconnect", resourceCulture);
            }
        }
        
        internal static string sDisconnectButton {
            get {
                return ResourceManager.GetString("sDisconnectButton", resourceCulture);
            }
        }
        
        internal static string sDiscount {
            get {
                return ResourceManager.GetString("sDiscount", resourceCulture);
            }
        }
        
        internal static string sDiscountGreaterError {
            get {
                return ResourceManager.GetString("sDiscountGreaterError", resourceCulture);
            }
        }
        
        internal static string sDiscountLocker {
            get {
                return ResourceManager.GetString("sDiscountLocker", resourceCulture);
            }
        }
        
        internal static string sDiscountValue {
            get {
                return ResourceManager.GetString("sDiscountValue", resourceCulture);
            }
        }
        
        internal static string sDownloadingNewVersion {
            get {
                return ResourceManager.GetString("sDownloadingNewVersion", resourceCulture);
            }
        }
        
        internal static string sEditItem {
            get {
                return ResourceManager.GetString("sEditItem", resourceCulture);
            }
        }
        
        internal static string sEditUnitPrice {
            get {
                return ResourceManager.GetString("sEditUnitPrice", resourceCulture);
            }
        }
        
        internal static string sEditUnitPriceDetail {
            get {
                return ResourceManager.GetString("sEditUnitPriceDetail", resourceCulture);
            }
        }
        
        internal static string sEftPayment {
            get {
                return ResourceManager.GetString("sEftPayment", resourceCulture);
            }
        }
        
        internal static string sEIPDocError {
            get {
                return ResourceManager.GetString("sEIPDocError", resourceCulture);
            }
        }
        
        internal static string sEmptyTables {
            get {
                return ResourceManager.GetString("sEmptyTables", resourceCulture);
            }
        }
        
        internal static string sEnglish {
            get {
                return ResourceManager.GetString("sEnglish", resourceCulture);
            }
        }
        
        internal static string sEnterValidIPAddress {
            get {
                return ResourceManager.GetString("sEnterValidIPAddress", resourceCulture);
            }
        }
        
        internal static string sEnterValidPort {
            get {
                return ResourceManager.GetString("sEnterValidPort", resourceCulture);
            }
        }
        
        internal static string sCalneniaMobile {
            get {
                return ResourceManager.GetString("sCalneniaMobile", resourceCulture);
            }
        }
        
        internal static string sError {
            get {
                return ResourceManager.GetString("sError", resourceCulture);
            }
        }
        
        internal static string sErrorHasOccured {
            get {
                return ResourceManager.GetString("sErrorHasOccured", resourceCulture);
            }
        }
        
        internal static string sErrorNotSupportedApplicationServerNumber {
            get {
                return ResourceManager.GetString("sErrorNotSupportedApplicationServerNumber", resourceCulture);
            }
        }
        
        internal static string sErrorReadingVersion {
            get {
                return ResourceManager.GetString("sErrorReadingVersion", resourceCulture);
            }
        }
        
        internal static string sErrorTransform {
            get {
                return ResourceManager.GetString("sErrorTransform", resourceCulture);
            }
        }
        
        internal static string sEvent {
            get {
                return ResourceManager.GetString("sEvent", resourceCulture);
            }
        }
        
        internal static string sExtraBed {
            get {
                return ResourceManager.GetString("sExtraBed", resourceCulture);
            }
        }
        
        internal static string sFailedGetEIPDocs {
            get {
                return ResourceManager.GetString("sFailedGetEIPDocs", resourceCulture);
            }
        }
        
        internal static string sFailedToGetInitialData {
            get {
                return ResourceManager.GetString("sFailedToGetInitialData", resourceCulture);
            }
        }
        
        internal static string sFailedToGetIPAddress {
            get {
                return ResourceManager.GetString("sFailedToGetIPAddress", resourceCulture);
            }
        }
        
        internal static string sFailedToGetSEctionSEtup {
            get {
                return ResourceManager.GetString("sFailedToGetSEctionSEtup", resourceCulture);
            }
        }
        
        internal static string sFailedToSync {
            get {
                return ResourceManager.GetString("sFailedToSync", resourceCulture);
            }
        }
        
        internal static string sFieldMandatory {
            get {
                return ResourceManager.GetString("sFieldMandatory", resourceCulture);
            }
        }
        
        internal static string sFilterCustomers {
            get {
                return ResourceManager.GetString("sFilterCustomers", resourceCulture);
            }
        }
        
        internal static string sFilterItems {
            get {
                return ResourceManager.GetString("sFilterItems", resourceCulture);
            }
        }
        
        internal static string sGrandTotal {
            get {
                return ResourceManager.GetString("sGrandTotal", resourceCulture);
            }
        }
        
        internal static string sGreek {
            get {
                return ResourceManager.GetString("sGreek", resourceCulture);
            }
        }
        
        internal static string sGroup {
            get {
                return ResourceManager.GetString("sGroup", resourceCulture);
            }
        }
        
        internal static string sHospMobile {
            get {
                return ResourceManager.GetString("sHospMobile", resourceCulture);
            }
        }
        
        internal static string sHowManyGuests {
            get {
                return ResourceManager.GetString("sHowManyGuests", resourceCulture);
            }
        }
        
        internal static string sHowManyPayments {
            get {
                return ResourceManager.GetString("sHowManyPayments", resourceCulture);
            }
        }
        
        internal static string sHubIPAddress {
            get {
                return ResourceManager.GetString("sHubIPAddress", resourceCulture);
            }
        }
        
        internal static string sHubPort {
            get {
                return ResourceManager.GetString("sHubPort", resourceCulture);
            }
        }
        
        internal static string sInformation {
            get {
                return ResourceManager.GetString("sInformation", resourceCulture);
            }
        }
        
        internal static string sInvalidSplitNo {
            get {
                return ResourceManager.GetString("sInvalidSplitNo", resourceCulture);
            }
        }
        
        internal static string sIPAddress {
            get {
                return ResourceManager.GetString("sIPAddress", resourceCulture);
            }
        }
        
        internal static string sIsDiscount {
            get {
                return ResourceManager.GetString("sIsDiscount", resourceCulture);
            }
        }
        
        internal static string sIsHotel {
            get {
                return ResourceManager.GetString("sIsHotel", resourceCulture);
            }
        }
        
        internal static string sItemsNo {
            get {
                return ResourceManager.GetString("sItemsNo", resourceCulture);
            }
        }
        
        internal static string sItemSpecifics {
            get {
                return ResourceManager.GetString("sItemSpecifics", resourceCulture);
            }
        }
        
        internal static string sKitchen {
            get {
                return ResourceManager.GetString("sKitchen", resourceCulture);
            }
        }
        
        internal static string sLastItemInfo {
            get {
                return ResourceManager.GetString("sLastItemInfo", resourceCulture);
            }
        }
        
        internal static string sLoading {
            get {
                return ResourceManager.GetString("sLoading", resourceCulture);
            }
        }
        
        internal static string sLogin {
            get {
                return ResourceManager.GetString("sLogin", resourceCulture);
            }
        }
        
        internal static string sLoginSettingsFailed {
            get {
                return ResourceManager.GetString("sLoginSettingsFailed", resourceCulture);
            }
        }
        
        internal static string sLoginsuccessful {
            get {
                return ResourceManager.GetString("sLoginsuccessful", resourceCulture);
            }
        }
        
        internal static string sLogout {
            get {
                return ResourceManager.GetString("sLogout", resourceCulture);
            }
        }
        
        internal static string sMandatoryFieldsNotSet {
            get {
                return ResourceManager.GetString("sMandatoryFieldsNotSet", resourceCulture);
            }
        }
        
        internal static string sManual {
            get {
                return ResourceManager.GetString("sManual", resourceCulture);
            }
        }
        
        internal static string sMaxAllowedDevicesExceeded {
            get {
                return ResourceManager.GetString("sMaxAllowedDevicesExceeded", resourceCulture);
            }
        }
        
        internal static string sMaxSelection {
            get {
                return ResourceManager.GetString("sMaxSelection", resourceCulture);
            }
        }
        
        internal static string sMealPlanCode {
            get {
                return ResourceManager.GetString("sMealPlanCode", resourceCulture);
            }
        }
        
        internal static string sMergeAction {
            get {
                return ResourceManager.GetString("sMergeAction", resourceCulture);
            }
        }
        
        internal static string sMergeTable {
            get {
                return ResourceManager.GetString("sMergeTable", resourceCulture);
            }
        }
        
        internal static string sMoreInfo {
            get {
                return ResourceManager.GetString("sMoreInfo", resourceCulture);
            }
        }
        
        internal static string sMultiPricelists {
            get {
                return ResourceManager.GetString("sMultiPricelists", resourceCulture);
            }
        }
        
        internal static string sName {
            get {
                return ResourceManager.GetString("sName", resourceCulture);
            }
        }
        
        internal static string sNewTotal {
            get {
                return ResourceManager.GetString("sNewTotal", resourceCulture);
            }
        }
        
        internal static string sNewUpdateAvailabile {
            get {
                return ResourceManager.GetString("sNewUpdateAvailabile", resourceCulture);
            }
        }
        
        internal static string sNext {
            get {
                return ResourceManager.GetString("sNext", resourceCulture);
            }
        }
        
        internal static string sNo {
            get {
                return ResourceManager.GetString("sNo", resourceCulture);
            }
        }
        
        internal static string sNoCancel {
            get {
                return ResourceManager.GetString("sNoCancel", resourceCulture);
            }
        }
        
        internal static string sNoCustomersFound {
            get {
                return ResourceManager.GetString("sNoCustomersFound", resourceCulture);
            }
        }
        
        internal static string sNoDataFound {
            get {
                return ResourceManager.GetString("sNoDataFound", resourceCulture);
            }
        }
        
        internal static string sNoItemsToRemove {
            get {
                return ResourceManager.GetString("sNoItemsToRemove", resourceCulture);
            }
        }
        
        internal static string sNoOrdersFound {
            get {
                return ResourceManager.GetString("sNoOrdersFound", resourceCulture);
            }
        }
        
        internal static string sNoPricelistError {
            get {
                return ResourceManager.GetString("sNoPricelistError", resourceCulture);
            }
        }
        
        internal static string sNoPriceListFound {
            get {
                return ResourceManager.GetString("sNoPriceListFound", resourceCulture);
            }
        }
        
        internal static string sNotAllowedRoomCharge {
            get {
                return ResourceManager.GetString("sNotAllowedRoomCharge", resourceCulture);
            }
        }
        
        internal static string sNotNullFiscalSignalChannel {
            get {
                return ResourceManager.GetString("sNotNullFiscalSignalChannel", resourceCulture);
            }
        }
        
        internal static string sNotValidOrder {
            get {
                return ResourceManager.GetString("sNotValidOrder", resourceCulture);
            }
        }
        
        internal static string sNotValidOrder1 {
            get {
                return ResourceManager.GetString("sNotValidOrder1", resourceCulture);
            }
        }
        
        internal static string sNotValidOrder2 {
            get {
                return ResourceManager.GetString("sNotValidOrder2", resourceCulture);
            }
        }
        
        internal static string sNotValidTable {
            get {
                return ResourceManager.GetString("sNotValidTable", resourceCulture);
            }
        }
        
        internal static string sOccupied {
            get {
                return ResourceManager.GetString("sOccupied", resourceCulture);
            }
        }
        
        internal static string sOk {
            get {
                return ResourceManager.GetString("sOk", resourceCulture);
            }
        }
        
        internal static string sOperationNotSupported {
            get {
                return ResourceManager.GetString("sOperationNotSupported", resourceCulture);
            }
        }
        
        internal static string sOrder {
            get {
                return ResourceManager.GetString("sOrder", resourceCulture);
            }
        }
        
        internal static string sOrderNo {
            get {
                return ResourceManager.GetString("sOrderNo", resourceCulture);
            }
        }
        
        internal static string sOrderRemarks {
            get {
                return ResourceManager.GetString("sOrderRemarks", resourceCulture);
            }
        }
        
        internal static string sOrderTotal {
            get {
                return ResourceManager.GetString("sOrderTotal", resourceCulture);
            }
        }
        
        internal static string sPassword {
            get {
                return ResourceManager.GetString("sPassword", resourceCulture);
            }
        }
        
        internal static string sPax {
            get {
                return ResourceManager.GetString("sPax", resourceCulture);
            }
        }
        
        internal static string sPay {
            get {
                return ResourceManager.GetString("sPay", resourceCulture);
            }
        }
        
        internal static string sPayment {
            get {
                return ResourceManager.GetString("sPayment", resourceCulture);
            }
        }
        
        internal static string sPaymentCompleted {
            get {
                return ResourceManager.GetString("sPaymentCompleted", resourceCulture);
            }
        }
        
        internal static string sPaymentNo {
            get {
                return ResourceManager.GetString("sPaymentNo", resourceCulture);
            }
        }
        
        internal static string sPayments {
            get {
                return ResourceManager.GetString("sPayments", resourceCulture);
            }
        }
        
        internal static string sPaymentTableNo {
            get {
                return ResourceManager.GetString("sPaymentTableNo", resourceCulture);
            }
        }
        
        internal static string sPort {
            get {
                return ResourceManager.GetString("sPort", resourceCulture);
            }
        }
        
        internal static string sPosCashOnly {
            get {
                return ResourceManager.GetString("sPosCashOnly", resourceCulture);
            }
        }
        
        internal static string sPreferences {
            get {
                return ResourceManager.GetString("sPreferences", resourceCulture);
            }
        }
        
        internal static string sPrevious {
            get {
                return ResourceManager.GetString("sPrevious", resourceCulture);
            }
        }
        
        internal static string sPrice {
            get {
                return ResourceManager.GetString("sPrice", resourceCulture);
            }
        }
        
        internal static string sPricelistName {
            get {
                return ResourceManager.GetString("sPricelistName", resourceCulture);
            }
        }
        
        internal static string sPrint {
            get {
                return ResourceManager.GetString("sPrint", resourceCulture);
            }
        }
        
        internal static string sPrintFail {
            get {
                return ResourceManager.GetString("sPrintFail", resourceCulture);
            }
        }
        
        internal static string sQtyNotZero {
            get {
                return ResourceManager.GetString("sQtyNotZero", resourceCulture);
            }
        }
        
        internal static string sQuestionMerge {
            get {
                return ResourceManager.GetString("sQuestionMerge", resourceCulture);
            }
        }
        
        internal static string sQuestionTransfer {
            get {
                return ResourceManager.GetString("sQuestionTransfer", resourceCulture);
            }
        }
        
        internal static string sReceipt {
            get {
                return ResourceManager.GetString("sReceipt", resourceCulture);
            }
        }
        
        internal static string sRemoveAllItems {
            get {
                return ResourceManager.GetString("sRemoveAllItems", resourceCulture);
            }
        }
        
        internal static string sRemoveSelectedItems {
            get {
                return ResourceManager.GetString("sRemoveSelectedItems", resourceCulture);
            }
        }
        
        internal static string sReservedTables {
            get {
                return ResourceManager.GetString("sReservedTables", resourceCulture);
            }
        }
        
        internal static string sResNo {
            get {
                return ResourceManager.GetString("sResNo", resourceCulture);
            }
        }
        
        internal static string sReturnToLogin {
            get {
                return ResourceManager.GetString("sReturnToLogin", resourceCulture);
            }
        }
        
        internal static string sRoom {
            get {
                return ResourceManager.GetString("sRoom", resourceCulture);
            }
        }
        
        internal static string sRoomBilling {
            get {
                return ResourceManager.GetString("sRoomBilling", resourceCulture);
            }
        }
        
        internal static string sRoomBillingToSearch {
            get {
                return ResourceManager.GetString("sRoomBillingToSearch", resourceCulture);
            }
        }
        
        internal static string sRoomInfo {
            get {
                return ResourceManager.GetString("sRoomInfo", resourceCulture);
            }
        }
        
        internal static string sRoomInfoBilling {
            get {
                return ResourceManager.GetString("sRoomInfoBilling", resourceCulture);
            }
        }
        
        internal static string sSave {
            get {
                return ResourceManager.GetString("sSave", resourceCulture);
            }
        }
        
        internal static string sSearch {
            get {
                return ResourceManager.GetString("sSearch", resourceCulture);
            }
        }
        
        internal static string sSeat {
            get {
                return ResourceManager.GetString("sSeat", resourceCulture);
            }
        }
        
        internal static string sSeatError {
            get {
                return ResourceManager.GetString("sSeatError", resourceCulture);
            }
        }
        
        internal static string sSections {
            get {
                return ResourceManager.GetString("sSections", resourceCulture);
            }
        }
        
        internal static string sSectionTables {
            get {
                return ResourceManager.GetString("sSectionTables", resourceCulture);
            }
        }
        
        internal static string sSelect {
            get {
                return ResourceManager.GetString("sSelect", resourceCulture);
            }
        }
        
        internal static string sSelectAllItems {
            get {
                return ResourceManager.GetString("sSelectAllItems", resourceCulture);
            }
        }
        
        internal static string sSelectItemsToRemove {
            get {
                return ResourceManager.GetString("sSelectItemsToRemove", resourceCulture);
            }
        }
        
        internal static string sSelectLines {
            get {
                return ResourceManager.GetString("sSelectLines", resourceCulture);
            }
        }
        
        internal static string sSelectLinesToPay {
            get {
                return ResourceManager.GetString("sSelectLinesToPay", resourceCulture);
            }
        }
        
        internal static string sSelectOrder {
            get {
                return ResourceManager.GetString("sSelectOrder", resourceCulture);
            }
        }
        
        internal static string sSelectPricelist {
            get {
                return ResourceManager.GetString("sSelectPricelist", resourceCulture);
            }
        }
        
        internal static string sSelectSeat {
            get {
                return ResourceManager.GetString("sSelectSeat", resourceCulture);
            }
        }
        
        internal static string sSelectUpToXItems {
            get {
                return ResourceManager.GetString("sSelectUpToXItems", resourceCulture);
            }
        }
        
        internal static string sSend {
            get {
                return ResourceManager.GetString("sSend", resourceCulture);
            }
        }
        
        internal static string sSendToPrepCenter {
            get {
                return ResourceManager.GetString("sSendToPrepCenter", resourceCulture);
            }
        }
        
        internal static string sSetAlterMU {
            get {
                return ResourceManager.GetString("sSetAlterMU", resourceCulture);
            }
        }
        
        internal static string sSetCourse {
            get {
                return ResourceManager.GetString("sSetCourse", resourceCulture);
            }
        }
        
        internal static string sSetItemDiscount {
            get {
                return ResourceManager.GetString("sSetItemDiscount", resourceCulture);
            }
        }
        
        internal static string sSetOrderDiscount {
            get {
                return ResourceManager.GetString("sSetOrderDiscount", resourceCulture);
            }
        }
        
        internal static string sSettings {
            get {
                return ResourceManager.GetString("sSettings", resourceCulture);
            }
        }
        
        internal static string sSettingSavedSuccessfully {
            get {
                return ResourceManager.GetString("sSettingSavedSuccessfully", resourceCulture);
            }
        }
        
        internal static string sSplitPayment {
            get {
                return ResourceManager.GetString("sSplitPayment", resourceCulture);
            }
        }

        internal static string sStarting {
            get {
                return ResourceManager.GetString("sStarting", resourceCulture);
            }
        }
        
        internal static string sStartingBalance {
            get {
                return ResourceManager.GetString("sStartingBalance", resourceCulture);
            }
        }
        
        internal static string sStationName {
            get {
                return ResourceManager.GetString("sStationName", resourceCulture);
            }
        }
        
        internal static string sSubmit {
            get {
                return ResourceManager.GetString("sSubmit", resourceCulture);
            }
        }
        
        internal static string sSuccess {
            get {
                return ResourceManager.GetString("sSuccess", resourceCulture);
            }
        }
        
        internal static string sSynchronised {
            get {
                return ResourceManager.GetString("sSynchronised", resourceCulture);
            }
        }
        
        internal static string sSynchronising {
            get {
                return ResourceManager.GetString("sSynchronising", resourceCulture);
            }
        }
        
        internal static string sTableOrderTitle {
            get {
                return ResourceManager.GetString("sTableOrderTitle", resourceCulture);
            }
        }
        
        internal static string sTables {
            get {
                return ResourceManager.GetString("sTables", resourceCulture);
            }
        }
        
        internal static string sThereIsNewUpdate {
            get {
                return ResourceManager.GetString("sThereIsNewUpdate", resourceCulture);
            }
        }
        
        internal static string sTipChargeItem {
            get {
                return ResourceManager.GetString("sTipChargeItem", resourceCulture);
            }
        }
        
        internal static string sTotal {
            get {
                return ResourceManager.GetString("sTotal", resourceCulture);
            }
        }
        
        internal static string sTotalDiscount {
            get {
                return ResourceManager.GetString("sTotalDiscount", resourceCulture);
            }
        }
        
        internal static string sTotalDuePayment {
            get {
                return ResourceManager.GetString("sTotalDuePayment", resourceCulture);
            }
        }
        
        internal static string sTotalPayment {
            get {
                return ResourceManager.GetString("sTotalPayment", resourceCulture);
            }
        }
        
        internal static string sTotalSum {
            get {
                return ResourceManager.GetString("sTotalSum", resourceCulture);
            }
        }
        
        internal static string sTransferAction {
            get {
                return ResourceManager.GetString("sTransferAction", resourceCulture);
            }
        }
        
        internal static string sTransferTable {
            get {
                return ResourceManager.GetString("sTransferTable", resourceCulture);
            }
        }
        
        internal static string sTransform {
            get {
                return ResourceManager.GetString("sTransform", resourceCulture);
            }
        }
        
        internal static string sUnexpectedError {
            get {
                return ResourceManager.GetString("sUnexpectedError", resourceCulture);
            }
        }
        
        internal static string sUseItemList {
            get {
                return ResourceManager.GetString("sUseItemList", resourceCulture);
            }
        }
        
        internal static string sUsername {
            get {
                return ResourceManager.GetString("sUsername", resourceCulture);
            }
        }
        
        internal static string sUsernamePasswordError {
            get {
                return ResourceManager.GetString("sUsernamePasswordError", resourceCulture);
            }
        }
        
        internal static string sVivaAppNotInstalledError {
            get {
                return ResourceManager.GetString("sVivaAppNotInstalledError", resourceCulture);
            }
        }
        
        internal static string sVivaPayment {
            get {
                return ResourceManager.GetString("sVivaPayment", resourceCulture);
            }
        }
        
        internal static string sVoid {
            get {
                return ResourceManager.GetString("sVoid", resourceCulture);
            }
        }
        
        internal static string sVoidComplete {
            get {
                return ResourceManager.GetString("sVoidComplete", resourceCulture);
            }
        }
        
        internal static string sWarehouse {
            get {
                return ResourceManager.GetString("sWarehouse", resourceCulture);
            }
        }
        
        internal static string sWarning {
            get {
                return ResourceManager.GetString("sWarning", resourceCulture);
            }
        }
        
        internal static string sYes {
            get {
                return ResourceManager.GetString("sYes", resourceCulture);
            }
        }
        
        internal static string sYesImSure {
            get {
                return ResourceManager.GetString("sYesImSure", resourceCulture);
            }
        }
    }
}
