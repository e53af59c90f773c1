/*
 * Writes the host page's markup through a RenderTreeBuilder. The result is a Greek-language
 * document: its head loads Radzen's material stylesheet and then HeadOutlet, and its body holds
 * Routes followed by the Blazor and Radzen scripts.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Selvatro.Labels.Components;

/// <summary>
/// The HTML page that hosts the app; HeadOutlet and Routes run interactively on the server, since
/// the pages carry no render mode of their own.
/// </summary>
public class App : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are constants per call site, as the render-tree diff expects; reusing
        // or reordering them changes how Blazor matches frames between renders.
        builder.AddMarkupContent(0, "<!DOCTYPE html>\r\n");
        builder.OpenElement(1, "html");
        builder.AddAttribute(2, "lang", "el");
        builder.OpenElement(3, "head");
        builder.AddMarkupContent(4, "<meta charset=\"utf-8\">\r\n<meta name=\"viewport\" content=\"width=device-width, initial-scale=1.0\">\r\n<base href=\"/\">\r\n<title>Selvatro Labels</title>\r\n<link rel=\"stylesheet\" href=\"_content/Radzen.Blazor/css/material-base.css\">");
        builder.OpenComponent<HeadOutlet>(5);
        builder.AddComponentRenderMode(RenderMode.InteractiveServer);
        builder.CloseComponent();
        builder.CloseElement();
        builder.OpenElement(6, "body");
        builder.OpenComponent<Routes>(7);
        builder.AddComponentRenderMode(RenderMode.InteractiveServer);
        builder.CloseComponent();
        // blazor.web.js opens the connection to the server; without it the interactive components
        // would stay as static markup.
        builder.AddMarkupContent(8, "<script src=\"_framework/blazor.web.js\"></script>\r\n<script src=\"_content/Radzen.Blazor/Radzen.Blazor.js\"></script>");
        builder.CloseElement();
        builder.CloseElement();
    }
}
