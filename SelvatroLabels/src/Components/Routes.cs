/*
 * Renders a Router over this assembly. Its Found fragment shows the matched page through
 * RouteView, with MainLayout as the default layout.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Selvatro.Labels.Components.Layout;

namespace Selvatro.Labels.Components;

/// <summary>
/// Routes to the pages of this assembly, each inside MainLayout.
/// </summary>
public class Routes : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Router>(0);
        builder.AddComponentParameter(1, "AppAssembly", typeof(Routes).Assembly);
        // Found is a RenderFragment<RouteData>: the router calls it with the matched route, and
        // the inner lambda writes into the builder it is given, so its sequence numbers only need
        // to be unique inside it.
        builder.AddComponentParameter(2, "Found", (RenderFragment<Microsoft.AspNetCore.Components.RouteData>)(routeData => viewBuilder =>
        {
            viewBuilder.OpenComponent<RouteView>(3);
            viewBuilder.AddComponentParameter(4, "RouteData", routeData);
            // The default layout applies only to pages that declare no layout of their own.
            viewBuilder.AddComponentParameter(5, "DefaultLayout", typeof(MainLayout));
            viewBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
