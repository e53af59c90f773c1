/*
 * Keeps settings as indented JSON in one file under a "data" folder in the app data directory;
 * LoadAsync returns null when that file is absent, and both shown callers then fall back to a
 * default instance.
 */
using System.Text.Json;
using Microsoft.Maui.Storage;
using Selvatro.Labels.Models;

namespace Selvatro.Labels.Services;
public class SettingsService
{
    private readonly string _filePath;

    public SettingsService()
    {
        var dir = Path.Combine(FileSystem.AppDataDirectory, "data");
        // CreateDirectory does nothing when the folder already exists, so every construction can
        // call it.
        Directory.CreateDirectory(dir);
        _filePath = Path.Combine(dir, "selvatro_label_settings.json");
    }

    public async Task<SelvatroLabelsSettings?> LoadAsync()
    {
        if (!File.Exists(_filePath)) return null;
        var json = await File.ReadAllTextAsync(_filePath);
        return JsonSerializer.Deserialize<SelvatroLabelsSettings>(json);
    }

    public async Task SaveAsync(SelvatroLabelsSettings settings)
    {
        var json = JsonSerializer.Serialize(settings, new JsonSerializerOptions { WriteIndented = true });
        await File.WriteAllTextAsync(_filePath, json);
    }
}
