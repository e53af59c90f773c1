namespace Selvatro.Labels.Models
{
    /// <summary>
    /// Represents the settings for Selvatro Labels, including server URL, price catalogue, and printer settings.
    /// </summary>
    public class SelvatroLabelsSettings
    {
        /// <summary>
        /// The URL of the server where the Selvatro Labels service is hosted.
        /// </summary>
        public string serverUrl { get; set; } = "labels-server.example:5000";
        /// <summary>
        /// The ID of the price catalogue to use for fetching product prices.
        /// </summary>
        public int PriceCatalogueId { get; set; } = 1;

        /// <summary>
        /// The name of the printer to use for printing labels. This should match the name of a printer installed on the system.
        /// </summary>
        public string PrinterName { get; set; } = string.Empty;
    }
}
