/*
 * Shows the failed EIP documents handed over by the previous page through the global data service
 * and lets the user toggle documents, then print them or request a delayed send for them.
 * _failedEIPDocViewModels is the shared working list: OnInitializedAsync fills it, the render tree
 * draws one item per entry, and the click handlers remove entries once the server or the printer
 * reports success. When a handler empties the list it navigates to the table order page. The
 * markup is built by hand with Blazorise components, and a modal shows the error text of one
 * document on request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Blazorise;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using GalteNo.Models.Extensions.DocEntries;
using GalteNo.Shared.Dtos.DocEntries;
using GalteNo.Shared.Dtos.Print;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels.DocEntries;
using GalteNo.Shared.ViewModels.Orders;

namespace GalteNo.Components.Pages
{
    /// <summary>
    /// The Authorize attribute has the router render this page only for an authorized user, and the
    /// Route attribute maps it to /checkEIPDocs.
    /// </summary>
    [Authorize]
    [Route("/checkEIPDocs")]
    public class CheckEIPDocs : ComponentBase
    {
        #region Injection Properties

        [Inject]
        protected ICustomNavigationManager Navigation { get; set; }

        [Inject]
        protected IGlobalDataService DataTransferService { get; set; }

        [Inject]
        protected IMessageNotificationService NotificationService { get; set; }

        [Inject]
        private IPrinterService _printerService { get; set; }

        [Inject]
        private IPylonWebService<Dictionary<string, List<PrintServerWebResultDto>>> _pylonWebService { get; set; }


        #endregion Injection Properties

        #region Private Properties

        /// <summary>
        /// Replaced in OnInitializedAsync with the current order entry from the data service once a
        /// section setup has been found.
        /// </summary>
        private PDAOrderEntryViewModel _pDASelectedOrderEntryViewModel { get; set; } = new PDAOrderEntryViewModel();

        /// <summary>
        /// Global initial data; its SectionsSetupList is searched for the current section's setup.
        /// </summary>
        private InitialDataDto _initialDataDto;

        /// <summary>
        /// Setup of the current section, passed to the view-model mapping; when it is null,
        /// initialization stops early and the list stays empty.
        /// </summary>
        private SectionsSetupDto _sectionSetupDto;

        /// <summary>
        /// Raw failed documents taken from the data service's second transfer slot; they are only
        /// read once to build the view models below.
        /// </summary>
        private List<PDAFailedEIPDocDto> _failedEIPDocs = new List<PDAFailedEIPDocDto>();

        /// <summary>
        /// Working list bound to the render tree. PrintClicked and DelayedSendClicked remove
        /// entries from it, and an empty list after a successful action triggers navigation to
        /// /tableOrder.
        /// </summary>
        private List<PDAFailedEIPDocViewModel> _failedEIPDocViewModels = new List<PDAFailedEIPDocViewModel>();

        /// <summary>
        /// Starts as a plain instance and is overwritten by the rendered modal through the
        /// reference capture in BuildRenderTree, so Show and Hide act on the modal on screen.
        /// </summary>
        Modal _modalErrorMesgRef = new Modal();
        /// <summary>
        /// Text shown in the modal's MemoEdit; set per document by OnShowErrorMessagesClicked and
        /// kept in sync with edits through the TextChanged callback.
        /// </summary>
        private string _errorMessage = string.Empty;


        #endregion Private Properties

        /// <summary>
        /// Loads page state in order: section setup first, then the order entry and the failed
        /// documents, and finally the view models. Each missing prerequisite shows an error
        /// notification and returns without calling the base method, leaving an empty list on
        /// screen.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            var getGlobalData = DataTransferService.GetGlobalData();
            _initialDataDto = getGlobalData.InitialDataDto;
            // FirstOrDefault returns null when no setup has the global SectionId, which the next
            // check turns into an error message.
            _sectionSetupDto = _initialDataDto.SectionsSetupList.FirstOrDefault(x => x.SectionId.Equals(getGlobalData.SectionId));
            if (_sectionSetupDto is null)
            {
                await NotificationService.ShowErrorMessage(StringResources.sFailedToGetSEctionSEtup);
                return;
            }
            _pDASelectedOrderEntryViewModel = DataTransferService.GetCurrentOrderEntryViewModel();
            // The as cast yields null both when nothing was transferred and when the slot holds
            // another type; the fallback to an empty list routes both cases into the Count check
            // below.
            _failedEIPDocs = DataTransferService.GetTransferSecondData() as List<PDAFailedEIPDocDto> ?? new List<PDAFailedEIPDocDto>();

            if (_failedEIPDocs.Count == 0)
            {
                await NotificationService.ShowErrorMessage(StringResources.sFailedGetEIPDocs);
                return;
            }

            // The mapping receives the section setup along with the documents, so the view models
            // depend on the current section.
            _failedEIPDocViewModels = _failedEIPDocs.ToPDAFailedEIPDocViewModel(_sectionSetupDto);

            await base.OnInitializedAsync();
        }

        /// <summary>
        /// Flips selection only; the handlers below read IsSelected later. Because the callback is
        /// created with this as receiver, the page re-renders after the toggle.
        /// </summary>
        private void OnEIPDocClicked(PDAFailedEIPDocViewModel docItem)
        {
            docItem.IsSelected = !docItem.IsSelected;
        }

        /// <summary>
        /// The message must be stored before the modal opens, because the modal body renders
        /// _errorMessage.
        /// </summary>
        private void OnShowErrorMessagesClicked(string errorMessage)
        {
            _errorMessage = errorMessage;
            ShowModal();
        }


        /// <summary>
        /// Thin wrappers so the modal can be opened from code and closed through an EventCallback
        /// on the OK button.
        /// </summary>
        private Task ShowModal()
        {
            return _modalErrorMesgRef.Show();
        }

        private Task HideModal()
        {
            return _modalErrorMesgRef.Hide();
        }

        
        /// <summary>
        /// Prints selected documents whose IsPrinted is 0. The server first returns print data
        /// keyed by document ID, and each entry is then printed one at a time with the print type
        /// chosen for that ID. Only documents whose own print succeeds leave the list. For example,
        /// if three are selected and the server returns data for two, of which one prints, only
        /// that one is removed and the other two stay selected.
        /// </summary>
        private async Task PrintClicked()
        {
            var selectedDocs = _failedEIPDocViewModels
                               .Where(s => s.IsSelected && s.IsPrinted == 0)
                               .ToList();
            // Nothing selected, or only already-printed documents selected, means no request is
            // made.
            if (selectedDocs.Count == 0)
            {
                return;
            }

            // A document with no print type falls back to Unofficial. ToDictionary throws if
            // two selected documents share an ID, so IDs are expected to be unique in the list.
            var docIDAndPrintEnum = selectedDocs.ToDictionary(s => s.ID, s => s.DocPrintEnum ?? PrintEnumModel.Unofficial);

            // Args holds one element, the list of selected IDs, which the server operation
            // receives as a single argument.
            var request = new ServerRequestDto
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "GetPrintResultsByDocID",
                Args = new object[] { docIDAndPrintEnum.Keys.ToList() }
            };

            var result = await _pylonWebService.ServerRequest(request);
            
            // When the request fails, the list and selections stay unchanged and no message is
            // shown.
            if (result.Success)
            {
                var webResultDataByDocID = result.Data;

                var idsToRemove = new HashSet<string>();

                foreach (var printResult in webResultDataByDocID)
                {
                    // Each key the server returns must be one of the requested IDs, because the
                    // indexer throws for an unknown key.
                    var printEnum = docIDAndPrintEnum[printResult.Key];

                    // Prints run sequentially, since each is awaited before the next starts; the
                    // print type comes from the dictionary built above.
                    var printResultOfDoc = await _printerService.PrintDocument(printResult.Value, printEnum);

                    if (printResultOfDoc.Success)
                    {
                        // IDs are collected first and removed after the loop, so the list bound to
                        // the render tree does not change while printing.
                        idsToRemove.Add(printResult.Key);
                    }
                }

                _failedEIPDocViewModels.RemoveAll(s => idsToRemove.Contains(s.ID));

                // Navigation happens only once every failed document has been handled; otherwise
                // the user stays here with the remaining ones.
                if (_failedEIPDocViewModels.Count == 0)
                {
                    await Navigation.NavigateTo("/tableOrder");
                }
            }
        }

        /// <summary>
        /// Handles selected documents whose IsPrinted is 1 by sending each document's ID together
        /// with its Channel to the server's force-print operation. Unlike PrintClicked, the
        /// response data is not examined: a successful request removes every selected document at
        /// once.
        /// </summary>
        private async Task DelayedSendClicked()
        {
            var selectedDocs = _failedEIPDocViewModels
                               .Where(s => s.IsSelected && s.IsPrinted == 1)
                               .ToList();
            if (selectedDocs.Count == 0)
            {
                return;
            }

            // The ID set is built before the request so that the removal after success covers
            // exactly the documents that were sent.
            var selectedIDs = new HashSet<string>(selectedDocs.Select(s => s.ID));

            // Channel is a nullable short, so documents without a channel are still sent, with a
            // null second item.
            var tuples = selectedDocs
                         .Select(s => new Tuple<string, short?>(s.ID, s.Channel))
                         .ToList();

            var webServiceRequest = new ServerRequestDto
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "GetForcePrintResultsByDocID",
                Args = new object[] { tuples }
            };

            var forcePrintResult = await _pylonWebService.ServerRequest(webServiceRequest);

            // A failed request leaves the list unchanged and shows no message.
            if (forcePrintResult.Success)
            {
                _failedEIPDocViewModels.RemoveAll(s => selectedIDs.Contains(s.ID));

                if (_failedEIPDocViewModels.Count == 0)
                {
                    await Navigation.NavigateTo("/tableOrder");
                }
            }
        }

        /// <summary>
        /// Leaves without handling the remaining documents; they are not removed or reported.
        /// </summary>
        private async Task ContinueToTableClicked()
        {
            await Navigation.NavigateTo("/tableOrder");
        }

        /// <summary>
        /// Back from the info bar goes to the section tables page rather than the table order page.
        /// </summary>
        private async Task BackButtonPressed()
        {
            await Navigation.NavigateTo("/sectionTables");
        }

        #region Rendering

        /// <summary>
        /// Builds the page in three parts: the info bar with a back button, the content area with
        /// the document list and three action buttons, and the error modal. The sequence numbers
        /// are fixed per call site, which Blazor's diffing relies on, so a new call needs its own
        /// unused number rather than a shifted one.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<InfoBar>(0);
            builder.AddComponentParameter(1, "Title", StringResources.sCheckEIPDocs);
            builder.AddComponentParameter(2, "IsBackButtonVisible", true);
            builder.AddComponentParameter(3, "OnBackButtonPressed", EventCallback.Factory.Create(this, BackButtonPressed));
            builder.CloseComponent();

            builder.OpenComponent<Div>(5);
            builder.AddComponentParameter(6, "Padding", Padding.Is0.OnY);
            builder.AddComponentParameter(7, "Class", "table-order");
            builder.AddComponentParameter(8, "Style", "padding-top: 1.25rem;");
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(pageContent =>
            {
                pageContent.OpenComponent<Div>(10);
                pageContent.AddComponentParameter(11, "Class", "order-itemlist__container");
                pageContent.AddComponentParameter(12, "Margin", Margin.Is4.OnY);
                pageContent.AddAttribute(13, "ChildContent", (RenderFragment)(listContent =>
                {
                    // One EIPDocItem per view model; after a handler removes entries, the next
                    // render simply omits them.
                    foreach (var docItem in _failedEIPDocViewModels)
                    {
                        listContent.OpenComponent<EIPDocItem>(14);
                        // The lambda captures the foreach variable, which is fresh on each
                        // iteration, so every item's callback toggles its own document; the value
                        // the child passes to the callback is ignored.
                        listContent.AddComponentParameter(15, "OnEIPDocClicked",
                            EventCallback.Factory.Create<PDAFailedEIPDocViewModel>(this, () => OnEIPDocClicked(docItem)));
                        // docItem.ErrorMessages is read when the click happens, not when the item
                        // is rendered.
                        listContent.AddComponentParameter(16, "OnShowErrorMessagesClicked",
                            EventCallback.Factory.Create<string>(this, () => OnShowErrorMessagesClicked(docItem.ErrorMessages)));
                        listContent.AddComponentParameter(17, "DocItem", docItem);
                        // Keying by document ID keeps each EIPDocItem instance matched to its
                        // document when entries earlier in the list are removed.
                        listContent.SetKey(docItem.ID);
                        listContent.CloseComponent();
                    }
                }));
                pageContent.CloseComponent();

                pageContent.OpenComponent<Div>(19);
                pageContent.AddComponentParameter(20, "Class", "send-order");
                pageContent.AddAttribute(21, "ChildContent", (RenderFragment)(sendContent =>
                {
                    sendContent.OpenComponent<Div>(22);
                    sendContent.AddComponentParameter(23, "Background", Background.Light);
                    sendContent.AddComponentParameter(24, "Class", "eip-order__container");
                    sendContent.AddAttribute(25, "ChildContent", (RenderFragment)(containerContent =>
                    {
                        containerContent.OpenComponent<Row>(26);
                        containerContent.AddComponentParameter(27, "Class", "eip-btns__container");
                        containerContent.AddComponentParameter(28, "Gap", Gap.Is2);
                        containerContent.AddAttribute(29, "ChildContent", (RenderFragment)(rowContent =>
                        {
                            // Three buttons in a row, in this order: continue to the table,
                            // delayed send, and print.
                            rowContent.OpenComponent<Column>(30);
                            rowContent.AddComponentParameter(31, "ColumnSize", ColumnSize.IsAuto);
                            rowContent.AddAttribute(32, "ChildContent", (RenderFragment)(columnContent =>
                            {
                                columnContent.OpenComponent<Button>(33);
                                columnContent.AddComponentParameter(34, "Color", Color.Primary);
                                columnContent.AddComponentParameter(35, "Class", "eip-btn");
                                // MouseEventArgs from the click is discarded; the handler takes no
                                // arguments.
                                columnContent.AddComponentParameter(36, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, ContinueToTableClicked));
                                columnContent.AddAttribute(37, "ChildContent", (RenderFragment)(buttonContent =>
                                {
                                    buttonContent.AddContent(38, StringResources.sContinueToTable);
                                    buttonContent.AddMarkupContent(39, " ");
                                    buttonContent.OpenComponent<Span>(40);
                                    buttonContent.AddAttribute(41, "ChildContent", (RenderFragment)(spanContent =>
                                    {
                                        spanContent.OpenComponent<Icon>(42);
                                        spanContent.AddComponentParameter(43, "Color", "Color.Danger");
                                        spanContent.AddComponentParameter(44, "Class", "fa-solid fa-arrow-right");
                                        spanContent.CloseComponent();
                                    }));
                                    buttonContent.CloseComponent();
                                }));
                                columnContent.CloseComponent();
                            }));
                            rowContent.CloseComponent();

                            rowContent.OpenComponent<Column>(46);
                            rowContent.AddComponentParameter(47, "ColumnSize", ColumnSize.IsAuto);
                            rowContent.AddAttribute(48, "ChildContent", (RenderFragment)(columnContent =>
                            {
                                columnContent.OpenComponent<Button>(49);
                                columnContent.AddComponentParameter(50, "Color", Color.Secondary);
                                columnContent.AddComponentParameter(51, "Outline", true);
                                columnContent.AddComponentParameter(52, "Class", "eip-btn");
                                // The delayed send button acts only on documents already marked
                                // printed, as filtered in DelayedSendClicked.
                                columnContent.AddComponentParameter(53, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, DelayedSendClicked));
                                columnContent.AddAttribute(54, "ChildContent", (RenderFragment)(buttonContent =>
                                {
                                    buttonContent.AddContent(55, StringResources.sDelayedSend);
                                    buttonContent.AddMarkupContent(56, " ");
                                    buttonContent.OpenComponent<Span>(57);
                                    buttonContent.AddAttribute(58, "ChildContent", (RenderFragment)(spanContent =>
                                    {
                                        spanContent.OpenComponent<Icon>(59);
                                        spanContent.AddComponentParameter(60, "Color", "Color.Primary");
                                        spanContent.AddComponentParameter(61, "Class", "fa-solid fa-print");
                                        spanContent.CloseComponent();
                                    }));
                                    buttonContent.CloseComponent();
                                }));
                                columnContent.CloseComponent();
                            }));
                            rowContent.CloseComponent();

                            rowContent.OpenComponent<Column>(63);
                            rowContent.AddComponentParameter(64, "ColumnSize", ColumnSize.IsAuto);
                            rowContent.AddAttribute(65, "ChildContent", (RenderFragment)(columnContent =>
                            {
                                columnContent.OpenComponent<Button>(66);
                                columnContent.AddComponentParameter(67, "Color", Color.Info);
                                columnContent.AddComponentParameter(68, "Outline", true);
                                columnContent.AddComponentParameter(69, "Class", "eip-btn");
                                // The print button acts only on documents not yet printed, as
                                // filtered in PrintClicked.
                                columnContent.AddComponentParameter(70, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, PrintClicked));
                                columnContent.AddAttribute(71, "ChildContent", (RenderFragment)(buttonContent =>
                                {
                                    buttonContent.AddContent(72, StringResources.sPrint);
                                    buttonContent.AddMarkupContent(73, " ");
                                    buttonContent.OpenComponent<Span>(74);
                                    buttonContent.AddAttribute(75, "ChildContent", (RenderFragment)(spanContent =>
                                    {
                                        spanContent.OpenComponent<Icon>(76);
                                        spanContent.AddComponentParameter(77, "Color", "Color.Primary");
                                        spanContent.AddComponentParameter(78, "Class", "fa-solid fa-print");
                                        spanContent.CloseComponent();
                                    }));
                                    buttonContent.CloseComponent();
                                }));
                                columnContent.CloseComponent();
                            }));
                            rowContent.CloseComponent();
                        }));
                        containerContent.CloseComponent();
                    }));
                    sendContent.CloseComponent();
                }));
                pageContent.CloseComponent();
            }));
            builder.CloseComponent();

            // The modal is always part of the tree and stays hidden until ShowModal is called
            // through the captured reference.
            builder.OpenComponent<Modal>(80);
            builder.AddAttribute(81, "ChildContent", (RenderFragment)(modal =>
            {
                modal.OpenComponent<ModalContent>(82);
                modal.AddComponentParameter(83, "Background", Background.Light);
                modal.AddComponentParameter(84, "Centered", true);
                modal.AddAttribute(85, "ChildContent", (RenderFragment)(modalContent =>
                {
                    modalContent.OpenComponent<ModalHeader>(86);
                    modalContent.AddAttribute(87, "ChildContent", (RenderFragment)(header =>
                    {
                        header.OpenComponent<ModalTitle>(88);
                        header.AddComponentParameter(89, "TextColor", TextColor.Primary);
                        header.AddAttribute(90, "ChildContent", (RenderFragment)(title =>
                        {
                            title.OpenComponent<Strong>(91);
                            title.AddAttribute(92, "ChildContent", (RenderFragment)(strong =>
                            {
                                strong.AddContent(93, StringResources.sEIPDocError);
                            }));
                            title.CloseComponent();
                        }));
                        header.CloseComponent();
                        // The header close button dismisses the modal without touching
                        // _errorMessage.
                        header.OpenComponent<CloseButton>(95);
                        header.CloseComponent();
                    }));
                    modalContent.CloseComponent();

                    modalContent.OpenComponent<ModalBody>(97);
                    modalContent.AddAttribute(98, "ChildContent", (RenderFragment)(body =>
                    {
                        body.OpenComponent<MemoEdit>(99);
                        body.AddComponentParameter(100, "Class", "eip-modal-textarea");
                        body.AddComponentParameter(101, "Background", Background.Light);
                        body.AddComponentParameter(102, "TextColor", TextColor.Primary);
                        body.AddComponentParameter(103, "Text", _errorMessage);
                        // Together with Text and TextExpression, this is the hand-written form of
                        // a two-way binding: edits in the textarea are written back to
                        // _errorMessage.
                        body.AddComponentParameter(104, "TextChanged", EventCallback.Factory.Create<string>(this, value => { _errorMessage = value; }));
                        body.AddComponentParameter(105, "TextExpression", (Expression<Func<string>>)(() => _errorMessage));
                        body.CloseComponent();
                    }));
                    modalContent.CloseComponent();

                    modalContent.OpenComponent<ModalFooter>(107);
                    modalContent.AddAttribute(108, "ChildContent", (RenderFragment)(footer =>
                    {
                        footer.OpenComponent<Button>(109);
                        footer.AddComponentParameter(110, "Style", "width: 80px;");
                        footer.AddComponentParameter(111, "Color", Color.Success);
                        // The OK button only hides the modal; the text stays in _errorMessage
                        // until another document's errors are opened.
                        footer.AddComponentParameter(112, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, HideModal));
                        footer.AddAttribute(113, "ChildContent", (RenderFragment)(okContent =>
                        {
                            okContent.AddContent(114, StringResources.sOk);
                        }));
                        footer.CloseComponent();
                    }));
                    modalContent.CloseComponent();
                }));
                modal.CloseComponent();
            }));
            // The capture sits inside the Modal's open and close calls, so it receives that
            // component instance and replaces the field's initial value after the first render.
            builder.AddComponentReferenceCapture(115, value => _modalErrorMesgRef = (Modal)value);
            builder.CloseComponent();
        }

        #endregion Rendering

    }
}
