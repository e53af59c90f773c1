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
    private bool _configured;
    private readonly SemaphoreSlim _lock = new(1, 1);

    public SelvatroLabelsHttpClient(HttpClient http, SettingsService settings)
    {
        _httpClient = http;
        _settings = settings;
    }

    private async Task EnsureConfiguredAsync()
    {
        if (_configured) return;

        await _lock.WaitAsync();
        try
        {
            // Checked again after taking the lock because another caller may have finished
            // configuring while this one waited.
            if (_configured) return;

            var s = await _settings.LoadAsync();
            if (s == null || string.IsNullOrWhiteSpace(s.serverUrl))
                throw new InvalidOperationException("Server URL δεν έχει οριστεί.");

            // BaseAddress must be set before the first request goes through this HttpClient, so it
            // is assigned only once; settings changed later are not picked up by this instance.
            _httpClient.BaseAddress = new Uri(NormalizeBaseUrl(s.serverUrl));
            _configured = true;
        }
        finally { _lock.Release(); }
    }

    private static string NormalizeBaseUrl(string v)
    {
        v = v.Trim();
        // A value saved without a scheme, such as "labels-server.example:5000", would not parse as
        // an absolute Uri, so plain http is assumed.
        if (!v.StartsWith("http", StringComparison.OrdinalIgnoreCase))
            v = "http://" + v;
        return v.TrimEnd('/') + "/";
    }

    public async Task<Item> GetItemAsync(string barcode, int priceCatalogueId)
    {
        await EnsureConfiguredAsync();
        var request = new HttpRequestMessage(HttpMethod.Get, "api/SelvatroLabels/searchProduct");
        request.Headers.Add("barcode", barcode);
        // The header name is spelled as the server expects it and must not be corrected here
        // alone.
        request.Headers.Add("priceCatelogueId", priceCatalogueId.ToString());
        
        var response = await _httpClient.SendAsync(request);
        if (response.IsSuccessStatusCode)
        {
            return await response.Content.ReadFromJsonAsync<Item>();
        }
        // For 404 the server's body text is thrown as is, so callers can show it as the "not
        // found" message.
        if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
        {
            throw new Exception(await response.Content.ReadAsStringAsync() ?? "");
        }
        
        var error = await response.Content.ReadAsStringAsync();
        if (!string.IsNullOrEmpty(error)) 
            throw new Exception("Error fetching item: " + error);
        throw new Exception("Error fetching item: " + response.ReasonPhrase);
    }

    public async Task<List<string>> GetPrintersAsync()
    {
        await EnsureConfiguredAsync();
        try
        {
            var response = await _httpClient.GetAsync("api/SelvatroLabels/getInstalledPrinters");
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
        await EnsureConfiguredAsync();
        var response = await _httpClient.PostAsJsonAsync("api/SelvatroLabels/addPrintJob", printJob);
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
