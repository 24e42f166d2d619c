// Stand-in for DevExpress (not served here): the settings of the text editors (RepositoryItemTextEdit,
// RepositoryItemMemoEdit, RepositoryItemButtonEdit) and the ClearButton/SearchButton buttons. Written from the calls in
// src/, built on WinForms.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        private int maxLength;
        private bool useSystemPasswordChar;
        private char passwordChar;
        private CharacterCasing characterCasing;

        public RepositoryItemTextEdit()
        {
            Mask = new MaskProperties();
            MaskSettings = new MaskSettings(Mask);
            Mask.Changed += (s, e) => OnPropertiesChanged();
        }

        protected override BaseEdit CreateEditorCore() => new TextEdit();

        public MaskProperties Mask { get; }
        public MaskSettings MaskSettings { get; }
        public string EditMask { get => Mask.EditMask; set => Mask.EditMask = value; }
        public bool UseMaskAsDisplayFormat { get => Mask.UseMaskAsDisplayFormat; set => Mask.UseMaskAsDisplayFormat = value; }
        public int MaxLength { get => maxLength; set { maxLength = value; OnPropertiesChanged(); } }
        public bool UseSystemPasswordChar { get => useSystemPasswordChar; set { useSystemPasswordChar = value; OnPropertiesChanged(); } }
        public char PasswordChar { get => passwordChar; set { passwordChar = value; OnPropertiesChanged(); } }
        private string nullValuePrompt = "";
        public CharacterCasing CharacterCasing { get => characterCasing; set { characterCasing = value; OnPropertiesChanged(); } }
        public string NullValuePrompt { get => nullValuePrompt; set { nullValuePrompt = value ?? ""; OnPropertiesChanged(); } }
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public DevExpress.Utils.DefaultBoolean UseAdvancedMode { get; set; } = DevExpress.Utils.DefaultBoolean.Default;
        public HorizontalAlignment TextAlignment => Appearance.TextOptions.HAlignment == DevExpress.Utils.HorzAlignment.Far
            ? HorizontalAlignment.Right : Appearance.TextOptions.HAlignment == DevExpress.Utils.HorzAlignment.Center
            ? HorizontalAlignment.Center : HorizontalAlignment.Left;

        public override string GetDisplayText(object editValue)
        {
            if (EditValueHelper.IsNull(editValue)) return NullText;
            return EditValueHelper.Format(editValue, DisplayFormat, Mask);
        }

        /// <summary>The edit value for typed text: a number under a numeric mask (null when empty), else the text.</summary>
        internal virtual object ParseText(string text)
        {
            // Under a numeric mask, text that is neither a number nor blank is kept as the string
            // itself, whereas DevExpress's numeric mask does not let such text become the value.
            // Every other mask type passes the typed text through unchanged.
            if (Mask.IsNumeric)
                return EditValueHelper.TryParseDecimal(text, out var d) ? (object)d : string.IsNullOrWhiteSpace(text) ? null : text;
            return text;
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        private ScrollBars scrollBars = ScrollBars.Vertical;
        private bool wordWrap = true;

        protected override BaseEdit CreateEditorCore() => new MemoEdit();

        public ScrollBars ScrollBars { get => scrollBars; set { scrollBars = value; OnPropertiesChanged(); } }
        public bool WordWrap { get => wordWrap; set { wordWrap = value; OnPropertiesChanged(); } }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles textEditStyle;
        private bool replaceDefaultButtons = true;

        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection();
            var b = CreateDefaultButton();
            if (b != null) Buttons.Add(b);
            replaceDefaultButtons = true;
            Buttons.BeforeAdd += () =>
            {
                // The buttons that a new item starts with are replaced by the first buttons the program adds.
                if (replaceDefaultButtons) { replaceDefaultButtons = false; Buttons.Clear(); }
            };
            Buttons.CollectionChanged += (s, e) => { replaceDefaultButtons = false; OnPropertiesChanged(); };
        }

        protected virtual EditorButton CreateDefaultButton() => new EditorButton(ButtonPredefines.Ellipsis);

        protected override BaseEdit CreateEditorCore() => new ButtonEdit();

        public EditorButtonCollection Buttons { get; }
        public TextEditStyles TextEditStyle { get => textEditStyle; set { textEditStyle = value; OnPropertiesChanged(); } }

        public event ButtonPressedEventHandler ButtonClick;

        /// <summary>Fires ButtonClick for a pressed button.</summary>
        internal void RaiseButtonClick(object sender, EditorButton button) => ButtonClick?.Invoke(sender, new ButtonPressedEventArgs(button));
    }

    public class ClearButton : EditorButton
    {
        public ClearButton() : base(ButtonPredefines.Clear) { }
    }

    public class SearchButton : EditorButton
    {
        public SearchButton() : base(ButtonPredefines.Search) { }
    }
}
