/*
 * Drives the Home page with bUnit over PageTestContext's recording handler. Each test saves
 * settings, renders the page, feeds a barcode through BarcodeTextValueChanged, then checks the
 * shown values, the notifications and the requests that reached the handler. The scan cases cover
 * lookup with the saved price list, a newly saved address, a blank scan, a server 404 and missing
 * settings. The print cases cover a posted job and a rejected one.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Bunit;
using Radzen;
using Radzen.Blazor;
using Selvatro.Labels.Components.Pages;
using Selvatro.Labels.Domain;

namespace Selvatro.Labels.Tests;

public class HomeTests : PageTestContext
{
    /// <summary>
    /// The one item used by the scan and print tests; the handler returns it as JSON, so both the
    /// shown text and the posted job are checked against these values.
    /// </summary>
    private static readonly Item Oil = new()
    {
        Code = 1001, Barcode = "5201234567894", Description = "Ελαιόλαδο 1L", Price = 9.80m,
        CodeReferenceID = "EL-1001", UnitDesctiption = "Λίτρο", RealUnit = 1m
    };

    /// <summary>
    /// Passing settingsSaved as false skips the wait for a second render.
    /// </summary>
    private async Task<IRenderedComponent<Home>> RenderAndScan(string barcode, bool settingsSaved = true)
    {
        var cut = Render<Home>();
        // A saved settings file is read asynchronously, and the page renders again once it is in.
        if (settingsSaved)
            cut.WaitForState(() => cut.RenderCount > 1);
        // Called on the renderer's dispatcher, as the page's own input event would be.
        await cut.InvokeAsync(() => cut.Instance.BarcodeTextValueChanged(barcode));
        return cut;
    }

    private async Task<IRenderedComponent<Home>> ShowOil()
    {
        // Every request gets the item as JSON until a test replaces Respond.
        Respond = _ => new HttpResponseMessage(HttpStatusCode.OK) { Content = JsonContent.Create(Oil) };
        var cut = await RenderAndScan(Oil.Barcode);
        // The lookup completes asynchronously, so the markup is polled for the description rather
        // than checked once.
        cut.WaitForAssertion(() => Assert.Contains("Ελαιόλαδο 1L", cut.Markup));
        return cut;
    }

    [Fact]
    public async Task Scan_LooksUpWithSavedPriceList_AndShowsItem()
    {
        await SaveSettings(priceCatalogueId: 3);

        var cut = await ShowOil();

        // Skip(1) passes over the first RadzenTextBox, leaving the four item boxes in page order,
        // with the price formatted in the current culture.
        var shown = cut.FindComponents<RadzenTextBox>().Skip(1).Select(t => t.Instance.Value);
        Assert.Equal(new[] { "EL-1001", "Ελαιόλαδο 1L", 9.80m.ToString("C2"), "5201234567894" }, shown);
        // The lookup must be the only request, and the URI carries no query string: the barcode
        // and the price list travel as headers.
        var request = Assert.Single(Requests).Request;
        Assert.Equal("http://labels.test:5000/api/SelvatroLabels/searchProduct", request.RequestUri!.ToString());
        Assert.Equal("5201234567894", request.Headers.GetValues("barcode").Single());
        Assert.Equal("3", request.Headers.GetValues("priceCatelogueId").Single());
    }

    [Fact]
    public async Task Scan_AfterANewAddressIsSaved_AsksThatAddress()
    {
        await SaveSettings("labels.test:5000");
        var cut = await ShowOil();
        // Saved while the page stays open, so the next scan must read the address again rather
        // than reuse 5000.
        await SaveSettings("labels.test:6000");

        await cut.InvokeAsync(() => cut.Instance.BarcodeTextValueChanged(Oil.Barcode));

        cut.WaitForAssertion(() => Assert.Equal("http://labels.test:6000/api/SelvatroLabels/searchProduct", Requests.Last().Request.RequestUri!.ToString()));
    }

    [Fact]
    public async Task EmptyScan_SendsNothing_AndKeepsTheItem()
    {
        await SaveSettings();
        var cut = await ShowOil();

        // Whitespace counts as an empty scan: the count stays at ShowOil's single lookup and the
        // item stays shown.
        await cut.InvokeAsync(() => cut.Instance.BarcodeTextValueChanged("  "));

        Assert.Single(Requests);
        Assert.Contains("Ελαιόλαδο 1L", cut.Markup);
    }

    [Fact]
    public async Task NotFound_ShowsTheServersText()
    {
        await SaveSettings();
        Respond = _ => Text(HttpStatusCode.NotFound, "Δεν βρέθηκε είδος.");

        var cut = await RenderAndScan("0000000000000");

        // The page puts its own prefix before the server's body text; with no item found, no print
        // button is rendered.
        cut.WaitForAssertion(() => Assert.Equal("Αδυναμία αναζήτησης είδους: Δεν βρέθηκε είδος.", Assert.Single(Notifications).Detail));
        Assert.Equal(NotificationSeverity.Error, Notifications.Single().Severity);
        Assert.Empty(cut.FindComponents<RadzenButton>());
    }

    [Fact]
    public async Task Scan_WithNoSettingsSaved_ShowsTheMissingAddress()
    {
        // No settings file exists, so the missing address stops the scan before any request is
        // sent.
        await RenderAndScan("5201234567894", settingsSaved: false);

        Assert.Equal("Αδυναμία αναζήτησης είδους: Server URL δεν έχει οριστεί.", Assert.Single(Notifications).Detail);
        Assert.Empty(Requests);
    }

    [Fact]
    public async Task Print_PostsTheJob_AndClearsTheItem()
    {
        await SaveSettings(printerName: "Ταμείο");
        var cut = await ShowOil();
        // From here on, every request, including the print job, gets an empty 200.
        Respond = _ => new HttpResponseMessage(HttpStatusCode.OK);

        // Copies are set through the numeric's ValueChanged, as user input would set them, so the
        // job must carry 3.
        await cut.InvokeAsync(() => cut.FindComponent<RadzenNumeric<int>>().Instance.ValueChanged.InvokeAsync(3));
        cut.FindComponent<RadzenButton>().Find("button").Click();

        cut.WaitForAssertion(() => Assert.Empty(cut.FindComponents<RadzenButton>()));
        var (request, body) = Requests.Last();
        Assert.Equal("http://labels.test:5000/api/SelvatroLabels/addPrintJob", request.RequestUri!.ToString());
        var job = JsonSerializer.Deserialize<PrintJob>(body, JsonSerializerOptions.Web)!;
        // The tuples compare eight job fields in one assertion; every value except the copies and
        // the printer comes from Oil.
        Assert.Equal((3, "Ταμείο", "EL-1001", "5201234567894", "Ελαιόλαδο 1L", 9.80m, 1m, "Λίτρο"),
            (job.Copies, job.PrinterName, job.ItemCode, job.ItemBarcode, job.ItemDescription, job.ItemPrice, job.RealUnit, job.UnitDescription));
        Assert.DoesNotContain("Ελαιόλαδο 1L", cut.Markup);
    }

    [Fact]
    public async Task PrintFailure_ShowsError_AndKeepsTheItem()
    {
        await SaveSettings();
        var cut = await ShowOil();
        Respond = _ => Text(HttpStatusCode.BadRequest, "άγνωστος εκτυπωτής");

        cut.FindComponent<RadzenButton>().Find("button").Click();

        // The detail nests three parts: the page's prefix, the client's own prefix, then the
        // server's body.
        cut.WaitForAssertion(() => Assert.Equal("Αδυναμία προσθήκης εργασίας εκτύπωσης: Error adding print job: άγνωστος εκτυπωτής", Assert.Single(Notifications).Detail));
        Assert.Contains("Ελαιόλαδο 1L", cut.Markup);
    }
}
