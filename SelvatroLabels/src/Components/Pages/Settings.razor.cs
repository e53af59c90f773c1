/*
 * Lets the user edit and store the server address, price catalogue id and printer name.
 * OnInitializedAsync swaps the default settings object for the stored one when a file exists. The
 * form fields write straight into that object, and Save persists it and returns to the home page.
 * The printer list is fetched when the dropdown opens, from the address typed so far.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Radzen;
using Radzen.Blazor;
using Selvatro.Labels.Models;
using Selvatro.Labels.Services;

namespace Selvatro.Labels.Components.Pages;

[Route("/settings")]
public class Settings : ComponentBase
{
    [Inject]
    private SettingsService SettingsService { get; set; }

    [Inject]
    private NotificationService NotificationService { get; set; }
    [Inject]
    private SelvatroLabelsHttpClient Http { get; set; }
    [Inject]
    private DialogService DialogService { get; set; }

    [Inject]
    private NavigationManager Nav { get; set; }

    /// <summary>
    /// Set true only when a stored file was read; stays false while the default instance is in use.
    /// </summary>
    private bool loadedSettings = false;

    /// <summary>
    /// A default instance lets the form bind before OnInitializedAsync finishes; loading replaces
    /// the whole object rather than copying fields into it.
    /// </summary>
    SelvatroLabelsSettings settings = new();
    /// <summary>
    /// Empty until the dropdown is opened with an address set; a failed request leaves the previous
    /// list in place.
    /// </summary>
    List<string> printers = new();

    private bool Busy;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h3>⚙\uFE0F Ρυθμίσεις</h3>");

        if (Busy)
        {
            builder.OpenComponent<RadzenProgressBarCircular>(1);
            builder.AddComponentParameter(2, "Mode", ProgressBarMode.Indeterminate);
            builder.AddComponentParameter(3, "ShowValue", false);
            builder.AddComponentParameter(4, "Style", "position:fixed; top:50%; left:50%; transform:translate(-50%, -50%); z-index:1000;");
            builder.CloseComponent();
        }

        builder.OpenComponent<RadzenCard>(5);
        builder.AddComponentParameter(6, "Style", "width:100%; margin-bottom: 2rem;");
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(cardBuilder =>
        {
            cardBuilder.OpenComponent<RadzenFormField>(8);
            cardBuilder.AddComponentParameter(9, "Text", "Διεύθυνση server");
            cardBuilder.AddComponentParameter(10, "Style", "width:100%");
            cardBuilder.AddAttribute(11, "ChildContent", (RenderFragment)(fieldBuilder =>
            {
                fieldBuilder.OpenComponent<RadzenTextBox>(12);
                fieldBuilder.AddComponentParameter(13, "Style", "width:100%");
                // Bound on every ValueChanged, so the unsaved address is what OnPrintersOpen
                // checks and asks for printers.
                fieldBuilder.AddComponentParameter(14, "Value", settings.serverUrl);
                fieldBuilder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => settings.serverUrl = value));
                fieldBuilder.AddComponentParameter(16, "ValueExpression", (Expression<Func<string>>)(() => settings.serverUrl));
                fieldBuilder.CloseComponent();
            }));
            cardBuilder.CloseComponent();
            cardBuilder.AddMarkupContent(17, "\r\n    ");

            cardBuilder.OpenComponent<RadzenFormField>(18);
            cardBuilder.AddComponentParameter(19, "Text", "Κωδ. Τιμοκαταλόγου");
            cardBuilder.AddComponentParameter(20, "Style", "width:100%");
            cardBuilder.AddAttribute(21, "ChildContent", (RenderFragment)(fieldBuilder =>
            {
                fieldBuilder.OpenComponent<RadzenNumeric<int>>(22);
                fieldBuilder.AddComponentParameter(23, "Style", "width:100%");
                fieldBuilder.AddComponentParameter(24, "Name", "PriceCatalogueId");
                // The price catalogue field cannot be stepped below 1.
                fieldBuilder.AddComponentParameter(25, "Min", (decimal?)1);
                fieldBuilder.AddComponentParameter(26, "ShowUpDown", true);
                fieldBuilder.AddComponentParameter(27, "Step", "1");
                fieldBuilder.AddComponentParameter(28, "Value", settings.PriceCatalogueId);
                fieldBuilder.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => settings.PriceCatalogueId = value));
                fieldBuilder.AddComponentParameter(30, "ValueExpression", (Expression<Func<int>>)(() => settings.PriceCatalogueId));
                fieldBuilder.CloseComponent();
            }));
            cardBuilder.CloseComponent();
            cardBuilder.AddMarkupContent(31, "\r\n    ");

            cardBuilder.OpenComponent<RadzenFormField>(32);
            cardBuilder.AddComponentParameter(33, "Text", "Εκτυπωτής");
            cardBuilder.AddComponentParameter(34, "Style", "width:100%");
            cardBuilder.AddAttribute(35, "ChildContent", (RenderFragment)(fieldBuilder =>
            {
                fieldBuilder.OpenComponent<RadzenDropDown<string>>(36);
                fieldBuilder.AddComponentParameter(37, "AllowClear", true);
                fieldBuilder.AddComponentParameter(38, "Style", "width:100%");
                fieldBuilder.AddComponentParameter(39, "Name", "PrinterName");
                fieldBuilder.AddComponentParameter(40, "Data", printers);
                // Each opening of the dropdown asks the server again, so a changed address takes
                // effect without leaving the page.
                fieldBuilder.AddComponentParameter(41, "Open", EventCallback.Factory.Create(this, OnPrintersOpen));
                fieldBuilder.AddComponentParameter(42, "Disabled", Busy);
                fieldBuilder.AddComponentParameter(43, "Value", settings.PrinterName);
                fieldBuilder.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => settings.PrinterName = value));
                fieldBuilder.AddComponentParameter(45, "ValueExpression", (Expression<Func<string>>)(() => settings.PrinterName));
                fieldBuilder.CloseComponent();
            }));
            cardBuilder.CloseComponent();
            cardBuilder.AddMarkupContent(46, "\r\n\r\n    ");

            cardBuilder.OpenComponent<RadzenButton>(47);
            cardBuilder.AddComponentParameter(48, "Text", "Αποθήκευση");
            cardBuilder.AddComponentParameter(49, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
            cardBuilder.AddComponentParameter(50, "Style", "margin-top:10px;");
            cardBuilder.AddComponentParameter(51, "ButtonStyle", ButtonStyle.Primary);
            cardBuilder.AddComponentParameter(52, "Icon", "save");
            cardBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Without a stored file the default object and loadedSettings = false remain.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        var loaded = await SettingsService.LoadAsync();
        if (loaded is not null)
        {
            settings = loaded;
            loadedSettings = true;
        }

    }

    /// <summary>
    /// Warns and returns without a request when no address is typed; otherwise fills printers from
    /// the server at the unsaved address.
    /// </summary>
    private async Task OnPrintersOpen()
    {
        if (string.IsNullOrEmpty(settings.serverUrl))
        {
            NotificationService.Notify(new NotificationMessage()
            {
                Severity = NotificationSeverity.Warning,
                Summary = "Προσοχή",
                Detail = "Πρέπει πρώτα να ορίσετε τη διεύθυνση του server.",
                Duration = 4000
            });
            return;
        }
        // Blazor re-renders a Task-returning event handler when it first yields, so the spinner
        // and disabled dropdown show during the request below.
        Busy = true;
        try
        {
            // Replaced only on success; the catch keeps the old list.
            printers = await Http.GetPrintersAsync(settings.serverUrl);

        }
        catch (Exception ex)
        {
            NotificationService.Notify(new NotificationMessage()
            {
                Severity = NotificationSeverity.Error,
                Summary = "Σφάλμα",
                Detail = "Σφάλμα κατά την ανάκτηση των εκτυπωτών: " + ex.Message,
                Duration = 4000
            });
        }

        // Placed after the catch, which handles every exception, so Busy is cleared on both paths;
        // StateHasChanged then repaints the list.
        Busy = false;
        StateHasChanged();
    }


    private async Task Save()
    {
        // The address is the only field checked; catalogue id and printer name are saved as they
        // stand, including a cleared printer.
        if (string.IsNullOrEmpty(settings.serverUrl))
        {
            NotificationService.Notify(new NotificationMessage()
            {
                Severity = NotificationSeverity.Warning,
                Summary = "Προσοχή",
                Detail = "Πρέπει πρώτα να ορίσετε τη διεύθυνση του server.",
                Duration = 4000
            });
            return;
        }
        // If this throws, the exception leaves the handler before the success notice and
        // navigation run.
        await SettingsService.SaveAsync(settings);
        NotificationService.Notify(new NotificationMessage()
        {
            Severity = NotificationSeverity.Success,
            Summary = "Επιτυχία",
            Detail = "Οι ρυθμίσεις αποθηκεύτηκαν.",
            Duration = 4000
        });
        // Client-side navigation without a full page reload; the home page reads settings only
        // when it initializes, which happens after this navigation.
        Nav.NavigateTo("/", false, false);

    }

}
