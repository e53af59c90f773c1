/*
 * Tests the Settings page. One test checks that saved values fill the address box, the price list
 * and the printer drop-down. Others check that saving writes the file, shows success and returns
 * to the root, and that an empty address only warns. The last two cover opening the printer list:
 * fetching from the typed address and reporting a server error.
 */
using System.Net;
using System.Net.Http.Json;
using Bunit;
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Radzen;
using Radzen.Blazor;
using Selvatro.Labels.Components.Pages;
using Selvatro.Labels.Services;

namespace Selvatro.Labels.Tests;

public class SettingsTests : PageTestContext
{
    /// <summary>
    /// The address box is the first RadzenTextBox; its ValueChanged is invoked as typing would
    /// invoke it.
    /// </summary>
    private static Task SetAddress(IRenderedComponent<Settings> cut, string address) =>
        cut.InvokeAsync(() => cut.FindComponent<RadzenTextBox>().Instance.ValueChanged.InvokeAsync(address));

    /// <summary>
    /// The printer list is filled when the drop-down opens, so the tests invoke its Open callback
    /// instead of clicking.
    /// </summary>
    private static Task OpenPrinters(IRenderedComponent<Settings> cut) =>
        cut.InvokeAsync(() => cut.FindComponent<RadzenDropDown<string>>().Instance.Open.InvokeAsync());

    [Fact]
    public async Task ShowsTheSavedSettings()
    {
        await SaveSettings("labels.test:5000", 4, "Αποθήκη");

        var cut = Render<Settings>();

        // The file loads asynchronously, so the address box is polled before the price list and
        // the printer are checked.
        cut.WaitForAssertion(() => Assert.Equal("labels.test:5000", cut.FindComponent<RadzenTextBox>().Instance.Value));
        Assert.Equal(4, cut.FindComponent<RadzenNumeric<int>>().Instance.Value);
        Assert.Equal("Αποθήκη", cut.FindComponent<RadzenDropDown<string>>().Instance.Value);
    }

    [Fact]
    public async Task Save_WritesTheFile_AndReturnsToScan()
    {
        var cut = Render<Settings>();
        await SetAddress(cut, "labels.test:6000");

        cut.FindComponent<RadzenButton>().Find("button").Click();

        // The page's only navigation is to the root, the scan page.
        cut.WaitForAssertion(() => Assert.Equal("/", Services.GetRequiredService<BunitNavigationManager>().History.Single().Uri));
        Assert.Equal(NotificationSeverity.Success, Assert.Single(Notifications).Severity);
        var saved = await new SettingsService().LoadAsync();
        // Only the address was typed, so the price list keeps the page's starting value of 1.
        Assert.Equal(("labels.test:6000", 1), (saved!.serverUrl, saved.PriceCatalogueId));
    }

    [Fact]
    public async Task EmptyAddress_WarnsOnSaveAndOnPrinters_AndWritesNothing()
    {
        var cut = Render<Settings>();
        await SetAddress(cut, "");

        cut.FindComponent<RadzenButton>().Find("button").Click();
        Assert.Equal(NotificationSeverity.Warning, Assert.Single(Notifications).Severity);
        // LoadAsync gives null here because no file was written.
        Assert.Null(await new SettingsService().LoadAsync());

        // Cleared so that the second warning is checked on its own.
        Notifications.Clear();
        await OpenPrinters(cut);
        Assert.Equal(NotificationSeverity.Warning, Assert.Single(Notifications).Severity);
        Assert.Empty(Requests);
    }

    [Fact]
    public async Task OpeningPrinters_FillsTheListFromTheTypedAddress_BeforeSaving()
    {
        Respond = _ => new HttpResponseMessage(HttpStatusCode.OK) { Content = JsonContent.Create(new[] { "Ταμείο", "Αποθήκη" }) };
        var cut = Render<Settings>();
        await SetAddress(cut, "labels.test:5000");

        await OpenPrinters(cut);

        Assert.Equal(new[] { "Ταμείο", "Αποθήκη" }, cut.FindComponent<RadzenDropDown<string>>().Instance.Data.Cast<string>());
        // The typed address is used even though nothing was saved.
        Assert.Equal("http://labels.test:5000/api/SelvatroLabels/getInstalledPrinters", Assert.Single(Requests).Request.RequestUri!.ToString());
    }

    [Fact]
    public async Task PrinterServerError_ShowsThePrefixOnce()
    {
        await SaveSettings();
        Respond = _ => Text(HttpStatusCode.InternalServerError, "ο spooler δεν απαντά");
        var cut = Render<Settings>();

        await OpenPrinters(cut);

        var message = Assert.Single(Notifications);
        Assert.Equal(NotificationSeverity.Error, message.Severity);
        // The page's prefix appears once, followed by the client's own prefix and the server's
        // body.
        Assert.Equal("Σφάλμα κατά την ανάκτηση των εκτυπωτών: Error fetching printers: ο spooler δεν απαντά", message.Detail);
    }
}
