/*
 * Holds one product's label data, with print settings that default to one copy and printing
 * switched on.
 */
using System.Collections.Generic;

namespace Selvatro.Labels.Domain
{
    public class Item
    {
        /// <summary>
        /// Starts empty rather than null, so callers can add barcodes without a null check.
        /// </summary>
        public List<string> Barcodes { get; set; } = new List<string>();

        public int Code {  get; set; }
        public string Barcode { get; set; }
        public string Description { get; set; }
        public decimal Price { get; set; }
        public int Copies { get; set; } = 1;
        public bool Print { get; set; } = true;
        public int? ExtraItemCode { get; set; }
        public string UnitDesctiption { get; set; } 
        public decimal RealUnit { get; set; } 
        public string CodeReferenceID { get; set; } 
    }
}
