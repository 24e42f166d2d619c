// Stand-in for DevExpress (not served here): the small enums of DevExpress.Utils. Written from the calls in src/, built on WinForms.
namespace DevExpress.Utils
{
    public enum DefaultBoolean { True = 0, False = 1, Default = 2 }

    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused, DoubleClick }

    public enum FormatType { None, Numeric, DateTime, Custom }

    public enum HKeyPrefix { Default, None, Show, Hide }

    public enum HorzAlignment { Default, Near, Center, Far }

    public enum VertAlignment { Default, Top, Center, Bottom }

    public enum WordWrap { Default, Wrap, NoWrap }

    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
}
