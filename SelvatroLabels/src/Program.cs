using Radzen;
using Selvatro.Labels.Components;
using Selvatro.Labels.Services;

// Does on ASP.NET Core the host's part that MAUI's BlazorWebView did: registers what the pages
// inject and serves them with interactive server rendering.
var builder = WebApplication.CreateBuilder(args);
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddRadzenComponents();
builder.Services.AddSingleton<SettingsService>();
// Scoped, so a reload gets a client that reads the saved server address again.
builder.Services.AddScoped(_ => new HttpClient());
builder.Services.AddScoped<SelvatroLabelsHttpClient>();

var app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
