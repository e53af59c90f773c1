// Stand-in for MAUI's Microsoft.Maui.Storage.FileSystem, whose served package throws on plain
// net10.0: only the member SettingsService calls, giving a per-user folder on this machine.
namespace Microsoft.Maui.Storage;

public static class FileSystem
{
    /// <summary>
    /// The app's folder under LocalApplicationData (XDG_DATA_HOME on Linux). That folder is created
    /// when missing, since .NET otherwise returns an empty path for it.
    /// </summary>
    public static string AppDataDirectory => Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
        "SelvatroLabels");
}
