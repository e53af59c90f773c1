/*
 * Builds a DevExpress label whose content sits entirely in the top margin band, while the detail
 * band and bottom margin have zero height. Its labels bind to PrintJob members through an object
 * data source, with the price formatted as currency and the barcode rendered as EAN-13.
 */
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraReports.UI;
using System.ComponentModel;


namespace Selvatro.Labels.Domain
{
    public class LabelReport : XtraReport
    {
        private IContainer components = null;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private XRLabel txtPerUnit;
        private XRLabel txtPrice;
        private XRLabel txtDescription;
        private XRPictureBox xrPictureBox1;
        private BottomMarginBand BottomMargin;
        private XRBarCode txtBarcode;
        private XRLabel xrLabel1;
        private XRLabel txtCode;
        private XRLabel txtDate;
        private ObjectDataSource objectDataSource1;

        public LabelReport() => this.InitializeComponent();

        protected override void Dispose(bool disposing)
        {
            // The object data source is created with this container, so disposing the container
            // releases it before the base report is disposed.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit and EndInit bracket all property setup, so the report and its data source
        /// finish initializing together.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            EAN13Generator ean13Generator1 = new EAN13Generator();
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof (LabelReport));
            DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo objectConstructorInfo = new DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo();
            this.Detail = new DetailBand();
            this.TopMargin = new TopMarginBand();
            this.txtCode = new XRLabel();
            this.txtDate = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.txtBarcode = new XRBarCode();
            this.txtPerUnit = new XRLabel();
            this.txtPrice = new XRLabel();
            this.txtDescription = new XRLabel();
            this.xrPictureBox1 = new XRPictureBox();
            this.BottomMargin = new BottomMarginBand();
            this.objectDataSource1 = new ObjectDataSource(this.components);
            ((ISupportInitialize) this.objectDataSource1).BeginInit();
            ((ISupportInitialize) this).BeginInit();
            this.Detail.HeightF = 0.0f;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.TopMargin.Controls.AddRange(new XRControl[8]
            {
                this.txtCode,
                this.txtDate,
                this.xrLabel1,
                this.txtBarcode,
                this.txtPerUnit,
                this.txtPrice,
                this.txtDescription,
                this.xrPictureBox1
            });
            this.TopMargin.HeightF = 110f;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.txtCode.CanGrow = false;
            this.txtCode.LocationFloat = new DevExpress.Utils.PointFloat(85.22573f, 26.59895f);
            this.txtCode.Multiline = true;
            this.txtCode.Name = "txtCode";
            this.txtCode.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
            this.txtCode.SizeF = new System.Drawing.SizeF(164.2605f, 12.88865f);
            this.txtCode.Text = "[ItemCodeToPrint]";
            this.txtDate.CanGrow = false;
            this.txtDate.Font = new DevExpress.Drawing.DXFont("Times New Roman", 6f, DevExpress.Drawing.DXFontStyle.Bold);
            this.txtDate.LocationFloat = new DevExpress.Utils.PointFloat(0.0f, 10.49999f);
            this.txtDate.Multiline = true;
            this.txtDate.Name = "txtDate";
            this.txtDate.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
            this.txtDate.SizeF = new System.Drawing.SizeF(84.64241f, 10.5f);
            this.txtDate.StylePriority.UseFont = false;
            this.txtDate.StylePriority.UseTextAlignment = false;
            this.txtDate.Text = "[DateTimeToPrint]";
            this.txtDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.xrLabel1.Font = new DevExpress.Drawing.DXFont("Times New Roman", 6f);
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0.0f, 0.0f);
            this.xrLabel1.Multiline = true;
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(84.64241f, 10.5f);
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "Ημερ/νία εκτύπωσης";
            this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.txtBarcode.AutoModule = true;
            this.txtBarcode.LocationFloat = new DevExpress.Utils.PointFloat(84.64241f, 64.16854f);
            this.txtBarcode.Name = "txtBarcode";
            this.txtBarcode.Padding = new PaddingInfo(10, 10, 0, 0, 100f);
            this.txtBarcode.SizeF = new System.Drawing.SizeF(266.8157f, 35.83147f);
            this.txtBarcode.Symbology = ean13Generator1;
            this.txtBarcode.Text = "[ItemBarcode]";
            this.txtPerUnit.CanGrow = false;
            this.txtPerUnit.Font = new DevExpress.Drawing.DXFont("Times New Roman", 11.25f, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[1]
            {
                new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", (byte) 161)
            });
            this.txtPerUnit.LocationFloat = new DevExpress.Utils.PointFloat(84.6424f, 39.84571f);
            this.txtPerUnit.Name = "txtPerUnit";
            this.txtPerUnit.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
            this.txtPerUnit.SizeF = new System.Drawing.SizeF(164.4063f, 18.85408f);
            this.txtPerUnit.StylePriority.UseFont = false;
            this.txtPerUnit.StylePriority.UseTextAlignment = false;
            this.txtPerUnit.Text = "[UnitPriceToPrint]";
            this.txtPerUnit.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.txtPerUnit.WordWrap = false;
            this.txtPrice.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.txtPrice.BorderWidth = 2f;
            this.txtPrice.Font = new DevExpress.Drawing.DXFont("Times New Roman", 18f, DevExpress.Drawing.DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[1]
            {
                new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", (byte) 161)
            });
            this.txtPrice.LocationFloat = new DevExpress.Utils.PointFloat(249.9237f, 26.59894f);
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
            this.txtPrice.SizeF = new System.Drawing.SizeF(101.5345f, 32.10085f);
            this.txtPrice.StylePriority.UseBorders = false;
            this.txtPrice.StylePriority.UseBorderWidth = false;
            this.txtPrice.StylePriority.UseFont = false;
            this.txtPrice.StylePriority.UseTextAlignment = false;
            this.txtPrice.Text = "[ItemPrice!C2]";
            this.txtPrice.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.txtDescription.CanGrow = false;
            this.txtDescription.Font = new DevExpress.Drawing.DXFont("Times New Roman", 11f, DevExpress.Drawing.DXFontStyle.Bold);
            this.txtDescription.LocationFloat = new DevExpress.Utils.PointFloat(85.22573f, 0.0f);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
            this.txtDescription.SizeF = new System.Drawing.SizeF(266.2325f, 26.59895f);
            this.txtDescription.StylePriority.UseFont = false;
            this.txtDescription.Text = "[ItemDescription]";
            this.xrPictureBox1.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", componentResourceManager.GetString("xrPictureBox1.ImageSource"));
            this.xrPictureBox1.LocationFloat = new DevExpress.Utils.PointFloat(0.0f, 20.99999f);
            this.xrPictureBox1.Name = "xrPictureBox1";
            this.xrPictureBox1.SizeF = new System.Drawing.SizeF(84.64241f, 68.58334f);
            this.xrPictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            this.BottomMargin.HeightF = 0.0f;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.objectDataSource1.Constructor = objectConstructorInfo;
            this.objectDataSource1.DataSource = typeof (PrintJob);
            this.objectDataSource1.Name = "objectDataSource1";
            this.Bands.AddRange(new Band[3]
            {
                this.Detail,
                this.TopMargin,
                this.BottomMargin
            });
            this.ComponentStorage.AddRange(new IComponent[1]
            {
                this.objectDataSource1
            });
            this.DataSource = this.objectDataSource1;
            this.Margins = new DevExpress.Drawing.DXMargins(34f, 458f, 110f, 0.0f);
            this.Version = "24.2";
            ((ISupportInitialize) this.objectDataSource1).EndInit();
            ((ISupportInitialize) this).EndInit();
        }
    }
}
