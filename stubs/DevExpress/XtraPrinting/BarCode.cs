// Stand-in for DevExpress (not served here): DevExpress.XtraPrinting.BarCode symbologies (Code 128, QR code) kept on XRBarCode. Written from the calls in src/, built on WinForms.
namespace DevExpress.XtraPrinting.BarCode
{
    public enum Code128Charset
    {
        CharsetA,
        CharsetB,
        CharsetC,
        CharsetAuto
    }

    /// <summary>Base of the symbologies; the stand-in only keeps the kind (shown in previews and saved in layouts).</summary>
    public abstract class BarCodeGeneratorBase
    {
        internal abstract string KindName { get; }
    }

    public class Code128Generator : BarCodeGeneratorBase
    {
        public Code128Charset CharacterSet { get; set; } = Code128Charset.CharsetAuto;
        internal override string KindName => "Code128";
    }

    public class QRCodeGenerator : BarCodeGeneratorBase
    {
        internal override string KindName => "QRCode";
    }
}
