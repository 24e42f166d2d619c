// Stand-in for DevExpress (not served here): the enums of DevExpress.XtraEditors.Controls. Written from the calls in
// src/, built on WinForms.
namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, OK, Plus, Minus, Redo, Undo, Combo, Delete, Search, Clear, Ellipsis, SpinUp, SpinDown, SpinLeft, SpinRight, DropDown }

    public enum CameraMenuItemVisibility { Auto, Always, Never }

    public enum EditValueChangedFiringMode { Default, Buffered }

    public enum ExceptionMode { Default, DisplayError, ThrowException, NoAction, Ignore }

    public enum PaintStyles { Default, Light }

    public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }

    public enum ProgressViewStyle { Default, Solid, Broken }

    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
}
