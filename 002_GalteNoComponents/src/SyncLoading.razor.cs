using Blazorise;
using Blazorise.Extensions;
using GalteNo.Components.ViewModels;
using GalteNo.Shared.Services.Contracts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Data;

namespace GalteNo.Components
{
    /// <summary>
    /// Downloads sync data once and writes each table locally. It shows a percentage and one result
    /// badge per table, then raises exactly one of the two callbacks.
    /// </summary>
    public class SyncLoading : ComponentBase
    {
        #region Parameters

        [Parameter]
        public EventCallback OnProgresBarFinished { get; set; }

        [Parameter]
        public EventCallback OnSyncFailed { get; set; }

        #endregion
        [Inject]
        private ISyncService _syncService { get; set; }
        /// <summary>
        /// Append-only, one badge per table, in dataset order.
        /// </summary>
        private List<CustomBadge> _badges { get; set; } = new List<CustomBadge>();

        private int _progress { get; set; }


        /// <summary>
        /// Runs once per component instance. If the download is not successful, no table is
        /// written, no badge appears, progress stays 0, and OnSyncFailed is raised.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            //Obtenemos los datos para sincronizar de base de Prod
            var response = await _syncService.GetDataForSync();
            bool hasFailed = false;
            //En caso de tener alguna respuesta recorreremos cada tabla para insertar
            //El progreso en SQL
            if (response.Success)
            {
                DataSet? data = response.Data;
                //Almacenamos la cantidad de tablas que hay en el dataset
                //con el propósito de poder calcular progreso
                //Ya que actualmente solo sabemos que la sincronización inició
                int tableCount = data.Tables.Count;
                //Llevamos el conteo de tablas que vamos insertando
                int count = 1;

                // Tables are written one after another, and a failed insert does not stop the
                // loop. Count starts at 1, so the last table gives exactly 100. Integer division
                // truncates: with 3 tables the display goes 33, 66, 100. StateHasChanged after
                // each table shows the progress and badge while later inserts are still awaited.
                // With zero tables the loop never divides, and the success callback fires with
                // progress 0.
                foreach (DataTable table in data.Tables)
                {
                    //Insertamos la información a la copia de base en SQL
                    var result = await _syncService.InsertSyncedTableToDB(table);
                    //Calculamos el porcentaje de descarga para mostrar al usuario
                    _progress = (count * 100) / tableCount;
                    //Decidimos si el insert fue exitoso o no para indicarselo al usuario
                    //Como información sobre la sincronización
                    if (result.Success)
                    {
                        // A missing resource string leaves the badge message empty rather than
                        // throwing.
                        _badges.Add(new CustomBadge()
                        {
                            Color = Color.Success,
                            IconName = IconName.CheckCircle,
                            Message = string.Format(Resources.sTableSuccedeed ?? string.Empty, table.TableName)
                        });
                    }
                    else
                    {
                        // A single failed table makes the final outcome a failure, even if every
                        // later table succeeds.
                        hasFailed = true;
                        _badges.Add(new CustomBadge()
                        {
                            Color = Color.Danger,
                            IconName = IconName.Ban,
                            Message = string.Format(Resources.sFailedToSync ?? string.Empty, table.TableName)
                        });
                    }
                    //Llevamos el conteo de tablas que vamos insertando
                    count++;
                    //Pedimos al componente que se actualice a cada momento.
                    StateHasChanged();
                }
                // Reached only after every table has been attempted.
                if (hasFailed)
                {
                    await OnSyncFailed.InvokeAsync();
                }
                else
                {
                    await OnProgresBarFinished.InvokeAsync();
                }
            }
            else
            {
                await OnSyncFailed.InvokeAsync();
            }
        }

        #region Layout
        /// <summary>
        /// Self-animating spinner written as raw SVG. Its motion is independent of _progress.
        /// </summary>
        private const string LoaderSvg =
            "<svg version=\"1.1\" id=\"loader-1\" xmlns=\"http://www.w3.org/2000/svg\" xmlns:xlink=\"http://www.w3.org/1999/xlink\" x=\"0px\" y=\"0px\" width=\"100px\" height=\"100px\" viewBox=\"0 0 40 40\" enable-background=\"new 0 0 40 40\" xml:space=\"preserve\">"
            + "<path opacity=\"0.2\" fill=\"#000\" d=\"M20.201,5.169c-8.254,0-14.946,6.692-14.946,14.946c0,8.255,6.692,14.946,14.946,14.946\n    s14.946-6.691,14.946-14.946C35.146,11.861,28.455,5.169,20.201,5.169z M20.201,31.749c-6.425,0-11.634-5.208-11.634-11.634\n    c0-6.425,5.209-11.634,11.634-11.634c6.425,0,11.633,5.209,11.633,11.634C31.834,26.541,26.626,31.749,20.201,31.749z\"></path>\n    "
            + "<path fill=\"#000\" d=\"M26.013,10.047l1.654-2.866c-2.198-1.272-4.743-2.012-7.466-2.012h0v3.312h0\n    C22.32,8.481,24.301,9.057,26.013,10.047z\">"
            + "<animateTransform attributeType=\"xml\" attributeName=\"transform\" type=\"rotate\" from=\"0 20 20\" to=\"360 20 20\" dur=\"0.5s\" repeatCount=\"indefinite\"></animateTransform></path></svg>\n\n    ";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            //Indicador de progreso
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "sync-loading-progress");
            builder.AddMarkupContent(2, LoaderSvg);
            builder.OpenComponent<Div>(3);
            builder.AddAttribute(4, "Class", "sync-loading-progress-text");
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(textBuilder =>
            {
                textBuilder.OpenComponent<Span>(6);
                textBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(spanBuilder =>
                {
                    // Whole-number percentage followed by "%", e.g. "66%".
                    spanBuilder.AddContent(8, _progress);
                    spanBuilder.AddContent(9, "%");
                }));
                textBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(10, "\n\n ");

            //Resultado por tabla
            builder.OpenComponent<Row>(11);
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(rowBuilder =>
            {
                rowBuilder.OpenComponent<Column>(13);
                rowBuilder.AddAttribute(14, "ColumnSize", ColumnSize.Is12);
                rowBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(columnBuilder =>
                {
                    // Badges appear in the order tables were processed.
                    foreach (var badge in _badges)
                    {
                        columnBuilder.OpenComponent<Badge>(16);
                        columnBuilder.AddAttribute(17, "Color", badge.Color);
                        columnBuilder.AddAttribute(18, "Pill", true);
                        columnBuilder.AddAttribute(19, "Class", "sync-badge");
                        columnBuilder.AddAttribute(20, "ChildContent", (RenderFragment)(badgeBuilder =>
                        {
                            badgeBuilder.OpenComponent<Icon>(21);
                            badgeBuilder.AddAttribute(22, "Name", badge.IconName);
                            badgeBuilder.CloseComponent();
                            badgeBuilder.AddMarkupContent(23, "\n                 ");
                            badgeBuilder.AddContent(24, badge.Message);
                        }));
                        columnBuilder.CloseComponent();
                    }
                }));
                rowBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
        #endregion
    }
}
