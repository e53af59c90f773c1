/*
 * Records one label print request for a named printer, keyed by JobId, with flat item fields and
 * read-only properties that format the code, date and unit price.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Selvatro.Labels.Domain
{
    public class PrintJob
    {
        [Key]
        public Guid JobId { get; set; }
        public string PrinterName { get; set; }

        public string ItemCode { get; set; }
        public string ItemBarcode { get; set; }
        public string ItemDescription { get; set; }
        public decimal ItemPrice { get; set; }
        public decimal RealUnit { get; set; } //real Unit
        public string UnitDescription { get; set; }
        public int Copies { get; set; }

        public bool IsPrinted { get; set; }
        /// <summary>
        /// Local time at construction; DateTimeToPrint keeps only day, month and year.
        /// </summary>
        public DateTime CreatedAt { get; set; } = DateTime.Now;



        public string ItemCodeToPrint
        {
            get
            {
                return ("Κωδικός:" + ItemCode);
            }
        }



        public string DateTimeToPrint
        {
            get
            {
                return (CreatedAt.ToString("dd/MM/yyyy"));
            }
        }


        public string UnitPriceToPrint
        {
            get
            {
                // Price per unit is ItemPrice divided by RealUnit, so 3.00 with RealUnit 0.5
                // prints 6.00 as current-culture currency; zero or negative RealUnit yields empty.
                if (RealUnit > 0)
                    return (UnitDescription + " " + (ItemPrice * (1 / RealUnit)).ToString("C2"));
                else
                    return (string.Empty);
            }
        }



    }
}
