// Stand-in for the label server, which this project does not hold: its three calls that
// SelvatroLabelsHttpClient makes, answered from data.json beside it. It logs print jobs and prints
// nothing.
using System.Text.Json;
using Microsoft.AspNetCore.Mvc;
using Selvatro.Labels.Domain;

var app = WebApplication.CreateBuilder(args).Build();

// Read on each call, so every answer is a fresh copy and an edited file takes effect at once.
LabelsData Load() => JsonSerializer.Deserialize<LabelsData>(
    File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")), JsonSerializerOptions.Web)!;

app.MapGet("api/SelvatroLabels/searchProduct", ([FromHeader] string barcode, [FromHeader] int priceCatelogueId) =>
{
    var stock = Load().Items.FirstOrDefault(s => s.Item.Barcode == barcode || s.Item.Barcodes.Contains(barcode));
    if (stock is null)
        return Results.Text($"Δεν βρέθηκε είδος με barcode {barcode}.", statusCode: 404);
    if (!stock.Prices.TryGetValue(priceCatelogueId, out var price))
        return Results.Text($"Το είδος δεν έχει τιμή στον τιμοκατάλογο {priceCatelogueId}.", statusCode: 404);
    stock.Item.Price = price;
    return Results.Ok(stock.Item);
});

app.MapGet("api/SelvatroLabels/getInstalledPrinters", () => Load().Printers);

app.MapPost("api/SelvatroLabels/addPrintJob", (PrintJob job) =>
{
    if (!Load().Printers.Contains(job.PrinterName))
        return Results.Text($"Ο εκτυπωτής «{job.PrinterName}» δεν υπάρχει στον server.", statusCode: 400);
    Console.WriteLine($"Print job: {job.PrinterName} x{job.Copies} | {job.ItemBarcode} | {job.ItemDescription} | " +
        $"{job.ItemPrice:C2} | {job.ItemCodeToPrint} | {job.UnitPriceToPrint} | {job.DateTimeToPrint}");
    return Results.Ok();
});

app.Run();

record StockItem(Item Item, Dictionary<int, decimal> Prices);

record LabelsData(List<StockItem> Items, List<string> Printers);
