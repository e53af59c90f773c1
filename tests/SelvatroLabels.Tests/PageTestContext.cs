/*
 * Base class for the page tests. Each test instance gets its own temporary data folder, and an
 * HttpClient whose handler records every request and answers it through Respond. Tests set Respond
 * before the page calls out, then read Requests and Notifications.
 */
using System.Net;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using Radzen;
using Selvatro.Labels.Models;
using Selvatro.Labels.Services;

// The pages' settings folder comes from XDG_DATA_HOME, which is one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Selvatro.Labels.Tests;

/// <summary>
/// Renders pages with the services Program registers: the real SettingsService under a temporary
/// XDG_DATA_HOME, and the real SelvatroLabelsHttpClient over a handler that records each request.
/// </summary>
public abstract class PageTestContext : BunitContext
{
    /// <summary>
    /// The body is read inside the handler, so tests can still inspect posted JSON after the call.
    /// </summary>
    protected readonly List<(HttpRequestMessage Request, string Body)> Requests = new();
    /// <summary>
    /// The default answer to any request is an empty 200.
    /// </summary>
    protected Func<HttpRequestMessage, HttpResponseMessage> Respond = _ => new HttpResponseMessage(HttpStatusCode.OK);

    private readonly string dataHome = Directory.CreateTempSubdirectory().FullName;

    protected PageTestContext()
    {
        // Set per instance, so each test's settings file lands in its own folder; with parallelism
        // off, no other test changes the variable meanwhile.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
        // In loose mode, Radzen's unplanned JS calls return defaults instead of failing the
        // render.
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddRadzenComponents();
        Services.AddSingleton<SettingsService>();
        Services.AddScoped(_ => new HttpClient(new RecordingHandler(this)));
        Services.AddScoped<SelvatroLabelsHttpClient>();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // Recursive, so the settings file the test wrote goes with the folder.
        Directory.Delete(dataHome, true);
    }

    protected IList<NotificationMessage> Notifications => Services.GetRequiredService<NotificationService>().Messages;

    /// <summary>
    /// A separate SettingsService instance that writes the same file the page reads from the
    /// temporary folder.
    /// </summary>
    protected Task SaveSettings(string serverUrl = "labels.test:5000", int priceCatalogueId = 3, string printerName = "Ταμείο") =>
        new SettingsService().SaveAsync(new SelvatroLabelsSettings { serverUrl = serverUrl, PriceCatalogueId = priceCatalogueId, PrinterName = printerName });

    protected static HttpResponseMessage Text(HttpStatusCode status, string text) => new(status) { Content = new StringContent(text) };

    private sealed class RecordingHandler(PageTestContext context) : HttpMessageHandler
    {
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The request is recorded before Respond runs, so requests answered with an error
            // still count.
            var body = request.Content is null ? "" : await request.Content.ReadAsStringAsync(cancellationToken);
            context.Requests.Add((request, body));
            return context.Respond(request);
        }
    }
}
