/*
 * Runs a barcode label page. The user scans into a text box, and a script's keydown listener sends
 * the text to BarcodeTextValueChanged when Enter is pressed. LookupAsync then fetches the matching
 * item with the price catalogue from the loaded settings. The page shows the item's fields, a
 * copies counter and a print button, and AddPrintJob posts a job built from that item and then
 * clears it. A shared Busy flag shows a centred spinner and disables the input and button during
 * each request. Focus is pushed back to the text box after renders and requests.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Radzen;
using Radzen.Blazor;
using Selvatro.Labels.Domain;
using Selvatro.Labels.Models;
using Selvatro.Labels.Services;

namespace Selvatro.Labels.Components.Pages;

[Route("/")]
public class Home : ComponentBase, IDisposable
{
    /// <summary>
    /// Markup holding a script that defines functions under window.pageFunctions; the `||` guards
    /// keep an existing namespace object and its stored focusListener and sortable references
    /// instead of replacing them. initializeBarcodeInput calls the .NET method by its JSInvokable
    /// name on Enter and then empties the box, so a scanner that ends each code with Enter leaves a
    /// blank input for the next scan.
    /// </summary>
    private const string PageScript =
        "<script>\r\n    window.pageFunctions = window.pageFunctions || {};\r\n\r\n    (function (ns) {\r\n    ns.focusListener = ns.focusListener || null;\r\n    ns.sortable = ns.sortable || null;\r\n\r\n" +
        "    ns.keepFocusOnInput = function (inputId) {\r\n    const inputElement = document.getElementById(inputId);\r\n    if (inputElement) {\r\n    document.removeEventListener('click', ns.focusListener);\r\n    ns.focusListener = function (event) {\r\n    inputElement.focus();\r\n    };\r\n    document.addEventListener('click', ns.focusListener);\r\n    }\r\n    };\r\n\r\n" +
        "    ns.loseFocusOnInput = function (inputId) {\r\n    const inputElement = document.getElementById(inputId);\r\n    if (inputElement && ns.focusListener) {\r\n    document.removeEventListener('click', ns.focusListener);\r\n    ns.focusListener = null;\r\n    }\r\n    };\r\n\r\n" +
        "    ns.initializeSortable = function (dotNetHelper) {\r\n    const container = document.getElementById('product-container');\r\n    if (container && !ns.sortable) {\r\n    ns.sortable = new Sortable(container, {\r\n    disabled: false,\r\n    animation: 150,\r\n    onEnd: function (evt) {\r\n    const items = container.children;\r\n    const order = [];\r\n    for (let i = 0; i < items.length; i++) {\r\n    order.push(items[i].getAttribute('data-id'));\r\n    }\r\n    dotNetHelper.invokeMethodAsync('SaveProductOrder', order);\r\n    }\r\n    });\r\n    }\r\n    };\r\n\r\n" +
        "    ns.toggleSortable = function (enable) {\r\n    if (ns.sortable) {\r\n    ns.sortable.option('disabled', !enable);\r\n    }\r\n    };\r\n\r\n" +
        "    ns.initializeBarcodeInput = function (inputId, dotNetHelper) {\r\n    const inputElement = document.getElementById(inputId);\r\n    if (inputElement) {\r\n    inputElement.addEventListener('keydown', function (event) {\r\n    if (event.key === 'Enter') {\r\n    console.log(inputElement.value);\r\n    dotNetHelper.invokeMethodAsync('BarcodeTextValueChanged', inputElement.value)\r\n    .then(() => console.log('Instance method called'))\r\n    .catch(err => console.error('Error:', err));\r\n    inputElement.value = '';\r\n    }\r\n    });\r\n    }\r\n    };\r\n\r\n" +
        "    })(window.pageFunctions);\r\n\r\n</script>";

    [Inject]
    private SettingsService SettingsService { get; set; }

    [Inject]
    private NotificationService NotificationService { get; set; }

    [Inject]
    private SelvatroLabelsHttpClient Http { get; set; }
    [Inject]
    private IJSRuntime JS { get; set; }

    /// <summary>
    /// Created on first render and handed to the barcode keydown listener; JS calls back into this
    /// instance through it until Dispose lets it go.
    /// </summary>
    private DotNetObjectReference<Home> _objectReference;
    /// <summary>
    /// True while a lookup or print request is in flight; each render reads it to show the spinner
    /// and to disable the text box and print button.
    /// </summary>
    private bool Busy;
    /// <summary>
    /// Captured from the rendered text box, so it is null until the first render has run;
    /// OnAfterRenderAsync checks it for that reason.
    /// </summary>
    private RadzenTextBox barcodeText;

    /// <summary>
    /// Label count for the next print job, bound two-way to the numeric field with a minimum of 1;
    /// nothing resets it after printing, so the next item starts from the last value.
    /// </summary>
    public int copies = 1;
    /// <summary>
    /// Result of the last lookup, or null; null hides the print button, the copies field and the
    /// detail card.
    /// </summary>
    private Item item;

    /// <summary>
    /// Same id as keyboardAttrs, but asks the browser for no on-screen keyboard and turns off
    /// autocomplete, autocorrect and autocapitalize.
    /// </summary>
    Dictionary<string, object> keyboardOffAttrs = new()
{
    { "inputmode", "none" },
    { "autocomplete", "off" },
    { "autocorrect", "off" },
    { "autocapitalize", "off" },
    { "id", "barcodeInput" }
};

    /// <summary>
    /// Splatted onto the barcode text box; its id entry is the element id the script functions look
    /// up, so changing it means changing the "barcodeInput" strings passed in OnAfterRenderAsync as
    /// well.
    /// </summary>
    Dictionary<string, object> keyboardAttrs = new()
{
    { "inputmode", "text" },
    { "autocomplete", "on" },
    { "autocorrect", "on" },
    { "autocapitalize", "sentences" },
    { "id", "barcodeInput" }
};

    /// <summary>
    /// Set in OnInitializedAsync; supplies PriceCatalogueId for lookups and PrinterName for print
    /// jobs.
    /// </summary>
    private SelvatroLabelsSettings selvatroLabelsSettings;

    /// <summary>
    /// Sequence numbers are fixed constants tied to each source position so Blazor's diff can match
    /// frames between renders; new frames need fresh unique numbers rather than shifting existing
    /// ones.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, PageScript);

        if (Busy)
        {
            builder.OpenComponent<RadzenProgressBarCircular>(1);
            builder.AddComponentParameter(2, "Mode", ProgressBarMode.Indeterminate);
            builder.AddComponentParameter(3, "ShowValue", false);
            builder.AddComponentParameter(4, "Style", "position:fixed; top:50%; left:50%; transform:translate(-50%, -50%); z-index:1000;");
            builder.CloseComponent();
        }

        builder.OpenComponent<RadzenRow>(5);
        builder.AddComponentParameter(6, "Style", "width:100%");
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(rowBuilder =>
        {
            rowBuilder.OpenComponent<RadzenTextBox>(8);
            rowBuilder.AddComponentParameter(9, "Placeholder", "Σκάναρε barcode...");
            rowBuilder.AddComponentParameter(10, "Attributes", keyboardAttrs);
            // Blocks typing into the box while a request runs.
            rowBuilder.AddComponentParameter(11, "Disabled", Busy);
            rowBuilder.AddComponentParameter(12, "Style", "width:100%; font-size:22px;");
            rowBuilder.AddComponentReferenceCapture(13, value => barcodeText = (RadzenTextBox)value);
            rowBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        // The print row, copies row and detail card exist only while a looked-up item is held.
        if (item is not null)
        {
            builder.OpenComponent<RadzenRow>(14);
            builder.AddComponentParameter(15, "Style", "width:100%; margin-top:10px;");
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(rowBuilder =>
            {
                rowBuilder.OpenComponent<RadzenButton>(17);
                rowBuilder.AddComponentParameter(18, "Text", "Εκτύπωση");
                rowBuilder.AddComponentParameter(19, "Icon", "print");
                rowBuilder.AddComponentParameter(20, "Style", "width:100%");
                rowBuilder.AddComponentParameter(21, "Disabled", Busy);
                rowBuilder.AddComponentParameter(22, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, AddPrintJob));
                rowBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<RadzenRow>(23);
            builder.AddComponentParameter(24, "Style", "width:100%");
            builder.AddAttribute(25, "ChildContent", (RenderFragment)(rowBuilder =>
            {
                rowBuilder.OpenComponent<RadzenFormField>(26);
                rowBuilder.AddComponentParameter(27, "Text", "Αντίγραφα");
                rowBuilder.AddComponentParameter(28, "Style", "width:100%");
                rowBuilder.AddAttribute(29, "ChildContent", (RenderFragment)(fieldBuilder =>
                {
                    fieldBuilder.OpenComponent<RadzenNumeric<int>>(30);
                    fieldBuilder.AddComponentParameter(31, "Min", (decimal?)1);
                    fieldBuilder.AddComponentParameter(32, "Step", "1");
                    fieldBuilder.AddComponentParameter(33, "ShowUpDown", true);
                    fieldBuilder.AddComponentParameter(34, "ReadOnly", false);
                    fieldBuilder.AddComponentParameter(35, "Style", "width:100%");
                    fieldBuilder.AddComponentParameter(36, "Value", copies);
                    // ValueChanged writes the new count straight into copies, so AddPrintJob reads
                    // what the user last set.
                    fieldBuilder.AddComponentParameter(37, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => copies = value));
                    fieldBuilder.AddComponentParameter(38, "ValueExpression", (Expression<Func<int>>)(() => copies));
                    fieldBuilder.CloseComponent();
                }));
                rowBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<RadzenCard>(39);
            builder.AddComponentParameter(40, "Style", "margin-top:10px;");
            builder.AddAttribute(41, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                // AddReadOnlyField uses sequence through sequence+10, eleven numbers per call: 42
                // takes 42–52, the markup takes 53 and the next field starts at 54, so each field
                // needs a step of 12.
                AddReadOnlyField(cardBuilder, 42, "Κωδ. είδους", item.CodeReferenceID);
                cardBuilder.AddMarkupContent(53, "\r\n        ");
                AddReadOnlyField(cardBuilder, 54, "Περιγραφή", item.Description);
                cardBuilder.AddMarkupContent(65, "\r\n        ");
                // "C2" formats the price as currency with two decimals in the current culture.
                AddReadOnlyField(cardBuilder, 66, "Τιμή", item.Price.ToString("C2"));
                cardBuilder.AddMarkupContent(77, "\r\n        ");
                AddReadOnlyField(cardBuilder, 78, "Barcode", item.Barcode);
            }));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Renders one labelled row whose text box is disabled and has no ValueChanged, so it shows the
    /// value without writing anything back.
    /// </summary>
    private static void AddReadOnlyField(RenderTreeBuilder builder, int sequence, string label, string value)
    {
        builder.OpenComponent<RadzenRow>(sequence);
        builder.AddComponentParameter(sequence + 1, "Style", "width:100%");
        builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(rowBuilder =>
        {
            rowBuilder.OpenComponent<RadzenFormField>(sequence + 3);
            rowBuilder.AddComponentParameter(sequence + 4, "Text", label);
            rowBuilder.AddComponentParameter(sequence + 5, "Style", "width:100%");
            rowBuilder.AddAttribute(sequence + 6, "ChildContent", (RenderFragment)(fieldBuilder =>
            {
                fieldBuilder.OpenComponent<RadzenTextBox>(sequence + 7);
                fieldBuilder.AddComponentParameter(sequence + 8, "Value", value);
                fieldBuilder.AddComponentParameter(sequence + 9, "Style", "width:100%");
                fieldBuilder.AddComponentParameter(sequence + 10, "Disabled", true);
                fieldBuilder.CloseComponent();
            }));
            rowBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Settings are read only here, once per instance of this page.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // Settings load as null when no settings file exists; a fresh default instance then stands
        // in, as on the settings page, so a lookup reaches the client's own check of the address.
        selvatroLabelsSettings = await SettingsService.LoadAsync() ?? new();
    }


    /// <summary>
    /// The name must match the string the script passes to invokeMethodAsync; the value is the
    /// box's text as it stood when Enter was pressed.
    /// </summary>
    [JSInvokable("BarcodeTextValueChanged")]
    public async void BarcodeTextValueChanged(string value)
    {
        await LookupAsync(value);
    }


    /// <summary>
    /// Refocuses the text box after every render once the reference exists, so the next scan lands
    /// in it.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (barcodeText is not null)
        {
            await barcodeText.FocusAsync();
        }

        if (firstRender)
        {

            _objectReference = DotNetObjectReference.Create(this);
            // Registers a document-wide click listener that moves focus back to the input, so taps
            // elsewhere do not take focus from the scanner; it replaces the one an earlier visit set.
            await JS.InvokeVoidAsync("pageFunctions.keepFocusOnInput", "barcodeInput");
            // Hands the reference created above to the script, which attaches the Enter listener;
            // it must come after the reference is created.
            await JS.InvokeVoidAsync("pageFunctions.initializeBarcodeInput", "barcodeInput", _objectReference);

            // focus on input
            await barcodeText.FocusAsync();
        }


    }

    /// <summary>
    /// Null-conditional because the page can be disposed before a first render has created the
    /// reference.
    /// </summary>
    public void Dispose() => _objectReference?.Dispose();

    async Task LookupAsync(string barcode)
    {

        // Blank or whitespace-only input returns at once, so Enter on an empty box leaves the
        // current item on screen.
        if (string.IsNullOrWhiteSpace(barcode))
            return;
        // Clearing the item first means a failed lookup ends with nothing shown instead of the
        // previous item.
        item = null;
        Busy = true;
        // Renders before the await so the spinner and disabled input appear while the request
        // runs.
        StateHasChanged();

        try
        {
            // If this throws, item stays null from the step above.
            item = await Http.GetItemAsync(barcode, selvatroLabelsSettings.PriceCatalogueId);
            await barcodeText.FocusAsync();
        }
        catch (Exception ex)
        {
            NotificationService.Notify(
                severity: NotificationSeverity.Error,
                summary: "Σφάλμα",
                detail: "Αδυναμία αναζήτησης είδους: " + ex.Message,
                duration: 4000);
            await barcodeText.FocusAsync();
        }
        finally
        {
            // Runs on success and failure alike, so the input is never left disabled after a
            // request.
            Busy = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Posts one job for the current item and copy count; on failure the item stays shown so the
    /// button can be pressed again.
    /// </summary>
    private async Task AddPrintJob()
    {
        // Guards the click arriving after the item was cleared.
        if (item is null) return;
        Busy = true;
        StateHasChanged();

        try
        {
            // Stamped in UTC and queued as not yet printed; the printer name comes from the
            // settings loaded when this page was created.
            var printJob = new PrintJob
            {
                Copies = copies,
                CreatedAt = DateTime.UtcNow,
                IsPrinted = false,
                ItemBarcode = item.Barcode,
                ItemDescription = item.Description,
                ItemPrice = item.Price,
                PrinterName = selvatroLabelsSettings.PrinterName,
                RealUnit = item.RealUnit,
                ItemCode = item.CodeReferenceID,
                UnitDescription = item.UnitDesctiption
            };
            await Http.AddPrintJobAsync(printJob);
            // Cleared only after the post succeeds, which hides the print controls and detail
            // card.
            item = null;
            await barcodeText.FocusAsync();

        }
        catch (Exception ex)
        {
            NotificationService.Notify(
                severity: NotificationSeverity.Error,
                summary: "Σφάλμα",
                detail: "Αδυναμία προσθήκης εργασίας εκτύπωσης: " + ex.Message,
                duration: 4000);
            await barcodeText.FocusAsync();
        }
        finally
        {
            Busy = false;
            StateHasChanged();
            // Refocuses after the re-render from the step above, since the input was disabled
            // while Busy.
            await barcodeText.FocusAsync();
        }

    }


}
