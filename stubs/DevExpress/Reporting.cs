// Stand-in for the DevExpress reporting library, which no registry here serves: only the types and
// members that LabelReport calls, each holding the values it is given. It renders and prints nothing.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraPrinting.Drawing;

namespace DevExpress.XtraReports.UI
{
    public class XtraReport : Component, ISupportInitialize
    {
        /// <summary>
        /// A plain list here, where XtraReport's Bands is the library's BandCollection.
        /// </summary>
        public List<Band> Bands { get; } = new List<Band>();
        public List<IComponent> ComponentStorage { get; } = new List<IComponent>();
        public object DataSource { get; set; }
        public DXMargins Margins { get; set; }
        public string Version { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class StylePriority
    {
        public bool UseFont { get; set; }
        public bool UseTextAlignment { get; set; }
        public bool UseBorders { get; set; }
        public bool UseBorderWidth { get; set; }
    }

    public class XRControl
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public PointFloat LocationFloat { get; set; }
        public SizeF SizeF { get; set; }
        public DXFont Font { get; set; }
        public bool CanGrow { get; set; }
        public bool Multiline { get; set; }
        public bool WordWrap { get; set; }
        public BorderSide Borders { get; set; }
        public float BorderWidth { get; set; }
        public StylePriority StylePriority { get; } = new StylePriority();
    }

    public class Band : XRControl
    {
        public float HeightF { get; set; }
        public List<XRControl> Controls { get; } = new List<XRControl>();
    }

    public class DetailBand : Band { }
    public class TopMarginBand : Band { }
    public class BottomMarginBand : Band { }

    public class XRLabel : XRControl { }

    public class XRBarCode : XRControl
    {
        public bool AutoModule { get; set; }
        public BarCodeGeneratorBase Symbology { get; set; }
    }

    public class XRPictureBox : XRControl
    {
        public ImageSource ImageSource { get; set; }
        public ImageSizeMode Sizing { get; set; }
    }
}

namespace DevExpress.XtraPrinting
{
    public struct PaddingInfo
    {
        public PaddingInfo(int left, int right, int top, int bottom, float dpi)
        {
            Left = left; Right = right; Top = top; Bottom = bottom; Dpi = dpi;
        }

        public int Left { get; }
        public int Right { get; }
        public int Top { get; }
        public int Bottom { get; }
        public float Dpi { get; }
    }

    /// <summary>
    /// Only four members, where DevExpress's TextAlignment has more, so these numeric values do not
    /// match the library's.
    /// </summary>
    public enum TextAlignment { TopLeft, TopCenter, MiddleRight, BottomLeft }

    /// <summary>
    /// The library's BorderSide also has the single sides Left, Top, Right and Bottom.
    /// </summary>
    public enum BorderSide { None, All }

    /// <summary>
    /// DevExpress's ImageSizeMode has further modes, such as StretchImage, that are missing here.
    /// </summary>
    public enum ImageSizeMode { Normal, ZoomImage }
}

namespace DevExpress.XtraPrinting.BarCode
{
    public abstract class BarCodeGeneratorBase { }

    public class EAN13Generator : BarCodeGeneratorBase { }
}

namespace DevExpress.XtraPrinting.Drawing
{
    public class ImageSource
    {
        public ImageSource(string imageType, string data)
        {
            ImageType = imageType;
            Data = data;
        }

        public string ImageType { get; }
        public string Data { get; }
    }
}

namespace DevExpress.DataAccess.ObjectBinding
{
    public class ObjectConstructorInfo { }

    public class ObjectDataSource : Component, ISupportInitialize
    {
        public ObjectDataSource(IContainer container) => container.Add(this);

        public ObjectConstructorInfo Constructor { get; set; }
        public object DataSource { get; set; }
        public string Name { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.Drawing
{
    public enum DXFontStyle { Regular, Bold }

    public enum DXGraphicsUnit { Point }

    public class DXFontAdditionalProperty
    {
        public DXFontAdditionalProperty(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public object Value { get; }
    }

    public class DXFont
    {
        public DXFont(string name, float size, DXFontStyle style = DXFontStyle.Regular,
            DXGraphicsUnit unit = DXGraphicsUnit.Point, DXFontAdditionalProperty[] additionalProperties = null)
        {
            Name = name;
            Size = size;
            Style = style;
            Unit = unit;
            AdditionalProperties = additionalProperties ?? new DXFontAdditionalProperty[0];
        }

        public string Name { get; }
        public float Size { get; }
        public DXFontStyle Style { get; }
        public DXGraphicsUnit Unit { get; }
        public DXFontAdditionalProperty[] AdditionalProperties { get; }
    }

    public struct DXMargins
    {
        public DXMargins(float left, float right, float top, float bottom)
        {
            Left = left; Right = right; Top = top; Bottom = bottom;
        }

        public float Left { get; }
        public float Right { get; }
        public float Top { get; }
        public float Bottom { get; }
    }
}

namespace DevExpress.Utils
{
    public struct PointFloat
    {
        public PointFloat(float x, float y)
        {
            X = x; Y = y;
        }

        public float X { get; }
        public float Y { get; }
    }
}
