// Stand-in for DevExpress (not served here): DevExpress.XtraReports.UI report controls (XRControl, labels, lines, panels, tables, bar codes) and their collections. Written from the calls in src/, built on WinForms.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;

namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// A control on a report band: position and size in report units, text, look, and expression
    /// bindings that are evaluated against the current data record when the report is produced.
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class XRControl : Component
    {
        private XRControlCollection _controls;
        private DXFont _font;

        public XRControl()
        {
            ExpressionBindings = new ExpressionBindingCollection();
        }

        public string Name { get; set; } = "";

        public virtual string Text { get; set; } = "";

        public virtual float Dpi { get; set; } = 96f;

        public PointF LocationF { get; set; }

        public SizeF SizeF { get; set; }

        public float WidthF
        {
            get => SizeF.Width;
            set => SizeF = new SizeF(value, SizeF.Height);
        }

        public virtual float HeightF
        {
            get => SizeF.Height;
            set => SizeF = new SizeF(SizeF.Width, value);
        }

        [Browsable(false)]
        public float Right => LocationF.X + SizeF.Width;

        [Browsable(false)]
        public float Bottom => LocationF.Y + SizeF.Height;

        /// <summary>The control's own font, or the nearest parent's when none is set.</summary>
        public DXFont Font
        {
            get => _font ?? Parent?.Font ?? new DXFont("Arial", 9.75f);
            set => _font = value;
        }

        internal DXFont OwnFont => _font;

        public Color ForeColor { get; set; } = Color.Empty;

        public Color BackColor { get; set; } = Color.Empty;

        public Color BorderColor { get; set; } = Color.Empty;

        public float BorderWidth { get; set; } = 1f;

        public BorderSide Borders { get; set; } = BorderSide.None;

        public TextAlignment TextAlignment { get; set; } = TextAlignment.TopLeft;

        public PaddingInfo Padding { get; set; }

        public bool Multiline { get; set; }

        public bool WordWrap { get; set; } = true;

        public bool CanGrow { get; set; } = true;

        public bool Visible { get; set; } = true;

        /// <summary>Composite format applied to the bound value, e.g. "{0:N2} ₺".</summary>
        public string TextFormatString { get; set; } = "";

        [Browsable(false)]
        public XRControl Parent { get; internal set; }

        [Browsable(false)]
        public XRControlCollection Controls => _controls ?? (_controls = new XRControlCollection(this));

        internal bool HasControls => _controls != null && _controls.Count > 0;

        [Browsable(false)]
        public ExpressionBindingCollection ExpressionBindings { get; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Name) ? GetType().Name : Name + " (" + GetType().Name + ")";
        }
    }

    public class XRControlCollection : Collection<XRControl>
    {
        private readonly XRControl _owner;

        internal XRControlCollection(XRControl owner)
        {
            _owner = owner;
        }

        public void AddRange(XRControl[] controls)
        {
            if (controls == null) return;
            foreach (var c in controls) Add(c);
        }

        protected override void InsertItem(int index, XRControl item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            item.Parent = _owner;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, XRControl item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            item.Parent = _owner;
            base.SetItem(index, item);
        }
    }

    /// <summary>
    /// The label adds nothing to XRControl here, while the DevExpress XRLabel has members of its
    /// own such as Summary.
    /// </summary>
    public class XRLabel : XRControl { }

    public class XRPanel : XRControl { }

    public class XRLine : XRControl
    {
        public DXDashStyle LineStyle { get; set; } = DXDashStyle.Solid;

        public float LineWidth { get; set; } = 1f;
    }

    public class XRBarCode : XRControl
    {
        public BarCodeGeneratorBase Symbology { get; set; } = new Code128Generator();

        public bool AutoModule { get; set; }

        public bool ShowText { get; set; } = true;
    }

    public class XRTable : XRControl
    {
        public XRTable()
        {
            Rows = new XRTableRowCollection(this);
        }

        [Browsable(false)]
        public XRTableRowCollection Rows { get; }
    }

    public class XRTableRow : XRControl
    {
        public XRTableRow()
        {
            Cells = new XRTableCellCollection(this);
        }

        [Browsable(false)]
        public XRTableCellCollection Cells { get; }
    }

    /// <summary>
    /// Cells here have nothing of their own; DevExpress table cells also carry members such as
    /// Weight and RowSpan that size and span them.
    /// </summary>
    public class XRTableCell : XRControl { }

    public class XRTableRowCollection : Collection<XRTableRow>
    {
        private readonly XRTable _owner;

        internal XRTableRowCollection(XRTable owner)
        {
            _owner = owner;
        }

        public void AddRange(XRTableRow[] rows)
        {
            if (rows == null) return;
            foreach (var r in rows) Add(r);
        }

        protected override void InsertItem(int index, XRTableRow item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            item.Parent = _owner;
            base.InsertItem(index, item);
        }
    }

    public class XRTableCellCollection : Collection<XRTableCell>
    {
        private readonly XRTableRow _owner;

        internal XRTableCellCollection(XRTableRow owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, XRTableCell item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            item.Parent = _owner;
            base.InsertItem(index, item);
        }
    }

    /// <summary>Binds a control property to an expression over the data fields, e.g. "[FisNo]" or "Concat('No: ', [FisNo])".</summary>
    public class ExpressionBinding
    {
        public ExpressionBinding(string eventName, string propertyName, string expression)
        {
            EventName = eventName;
            PropertyName = propertyName;
            Expression = expression;
        }

        public string EventName { get; set; } = "BeforePrint";
        public string PropertyName { get; set; } = "Text";
        public string Expression { get; set; } = "";

        public override string ToString() => PropertyName + " = " + Expression;
    }

    public class ExpressionBindingCollection : Collection<ExpressionBinding> { }
}
