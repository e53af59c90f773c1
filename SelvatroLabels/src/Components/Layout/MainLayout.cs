using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Radzen.Blazor;

namespace Selvatro.Labels.Components.Layout;

/// <summary>
/// The app's shell: a link to each page, and Radzen's component host, without which no
/// notification shows.
/// </summary>
public class MainLayout : LayoutComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<RadzenComponents>(0);
        builder.CloseComponent();
        builder.AddMarkupContent(1, "<nav style=\"margin-bottom:10px;\"><a href=\"\">Σάρωση</a> | <a href=\"settings\">Ρυθμίσεις</a></nav>");
        builder.AddContent(2, Body);
    }
}
