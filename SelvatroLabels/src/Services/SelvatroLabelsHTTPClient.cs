/*
 * Sends the labels program's requests to its server: it looks up an item by barcode and price
 * catalogue, lists the server's installed printers, and adds print jobs. Item lookup and print
 * jobs load the saved settings before each call and resolve their paths against the normalized
 * server address, while the printer list takes its address from the caller. Failures surface as
 * exceptions that carry the response body when it is non-empty, otherwise the status reason
 * phrase.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Selvatro.Labels.Domain;
using Selvatro.Labels.Models;

namespace Selvatro.Labels.Services;

public class SelvatroLabelsHttpClient
{
    private readonly HttpClient _httpClient;
    private readonly SettingsService _settings;

    public SelvatroLabelsHttpClient(HttpClient http, SettingsService settings)
    {
        _httpClient = http;
        _settings = settings;
    }

    /// <summary>
    /// Throws InvalidOperationException before any request is sent when the settings are null or
    /// the address is blank.
    /// </summary>
    private async Task<Uri> EnsureConfiguredAsync()
    {
        var s = await _settings.LoadAsync();
        if (s == null || string.IsNullOrWhiteSpace(s.serverUrl))
            throw new InvalidOperationException("Server URL δεν έχει οριστεί.");

        // Read again before each request, and given to it rather than set as the HttpClient's
        // BaseAddress, which cannot change after its first request, so a newly saved address
        // applies at once.
        return new Uri(NormalizeBaseUrl(s.serverUrl));
    }

    private static string NormalizeBaseUrl(string v)
    {
        v = v.Trim();
        if (!v.Contains("://"))
            v = "http://" + v;
        return v.TrimEnd('/') + "/";
    }

    public async Task<Item> GetItemAsync(string barcode, int priceCatalogueId)
    {
        var baseAddress = await EnsureConfiguredAsync();
        using var request = new HttpRequestMessage(HttpMethod.Get, new Uri(baseAddress, "api/SelvatroLabels/searchProduct"));
        // The barcode and catalogue id travel as custom request headers, not in the query string.
        request.Headers.Add("barcode", barcode);
        request.Headers.Add("priceCatelogueId", priceCatalogueId.ToString());
        
        using var response = await _httpClient.SendAsync(request);
        if (response.IsSuccessStatusCode)
        {
            return await response.Content.ReadFromJsonAsync<Item>();
        }
        if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
        {
            // On 404 the body text alone becomes the message, with no "Error fetching item"
            // prefix.
            throw new Exception(await response.Content.ReadAsStringAsync() ?? "");
        }
        
        var error = await response.Content.ReadAsStringAsync();
        if (!string.IsNullOrEmpty(error)) 
            throw new Exception("Error fetching item: " + error);
        throw new Exception("Error fetching item: " + response.ReasonPhrase);
    }

    /// <summary>
    /// Asks the given address, such as one entered in the settings form and not saved yet.
    /// </summary>
    public async Task<List<string>> GetPrintersAsync(string serverUrl)
    {
        try
        {
            var response = await _httpClient.GetAsync(new Uri(new Uri(NormalizeBaseUrl(serverUrl)), "api/SelvatroLabels/getInstalledPrinters"));
            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<List<string>>() ?? new List<string>();
            }
            var error = await response.Content.ReadAsStringAsync();
            if (!string.IsNullOrEmpty(error)) 
                throw new Exception(error);
            throw new Exception(response.ReasonPhrase);
        }
        catch (Exception ex)
        {
            // Every failure, including the ones thrown just above, is wrapped here once, which
            // gives the message its prefix.
            throw new Exception("Error fetching printers: " + ex.Message, ex);
        }
    }

    public async Task<bool> AddPrintJobAsync(PrintJob printJob)
    {
        var baseAddress = await EnsureConfiguredAsync();
        // Never returns false: any non-success status throws instead.
        var response = await _httpClient.PostAsJsonAsync(new Uri(baseAddress, "api/SelvatroLabels/addPrintJob"), printJob);
        if (response.IsSuccessStatusCode)
        {
            return true;
        }
        var error = await response.Content.ReadAsStringAsync();
        if (!string.IsNullOrEmpty(error))
            throw new Exception("Error adding print job: " + error);
        throw new Exception("Error adding print job: " + response.ReasonPhrase);
    }
}
