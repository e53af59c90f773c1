/*
 * Checks the label side of PrintJob and LabelReport. The first test checks PrintJob's computed
 * print texts under el-GR. The second checks that each bracketed field in the report's controls
 * names a PrintJob property, and that the picture box holds base64 data.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using DevExpress.XtraReports.UI;
using Selvatro.Labels.Domain;

namespace Selvatro.Labels.Tests;

public class LabelTests
{
    [Fact]
    public void LabelTexts_FollowTheJob_InTheCurrentCulture()
    {
        var machineCulture = CultureInfo.CurrentCulture;
        // The texts format with the current culture, so it is pinned here and restored in finally
        // for the tests that follow.
        CultureInfo.CurrentCulture = new CultureInfo("el-GR");
        try
        {
            var job = new PrintJob { ItemCode = "FE-1002", ItemPrice = 3.00m, RealUnit = 0.5m, UnitDescription = "Κιλό", CreatedAt = new DateTime(2026, 3, 9) };

            Assert.Equal("Κωδικός:FE-1002", job.ItemCodeToPrint);
            Assert.Equal("09/03/2026", job.DateTimeToPrint);
            // This is the price per whole unit: 3.00 for 0.5 gives 6.00, shown as "6,00 €" in
            // el-GR.
            Assert.Equal("Κιλό 6,00 €", job.UnitPriceToPrint);
            job.RealUnit = 0m;
            Assert.Equal("", job.UnitPriceToPrint);
        }
        finally
        {
            CultureInfo.CurrentCulture = machineCulture;
        }
    }

    [Fact]
    public void LabelReport_BindsEveryFieldToPrintJob_AndHasItsLogo()
    {
        using var report = new LabelReport();

        var controls = report.Bands.SelectMany(b => b.Controls).ToList();
        // Matches [Name] or [Name!format] and keeps the name from group 1.
        var fields = controls.SelectMany(c => Regex.Matches(c.Text ?? "", @"\[(\w+)(![^\]]*)?\]")).Select(m => m.Groups[1].Value).ToList();
        Assert.Equal(6, fields.Count);
        Assert.All(fields, f => Assert.NotNull(typeof(PrintJob).GetProperty(f)));
        Assert.NotEmpty(Convert.FromBase64String(controls.OfType<XRPictureBox>().Single().ImageSource.Data));
    }
}
