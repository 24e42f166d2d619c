// Stand-in for DevExpress (not served here): the settings of CheckEdit, RadioGroup, PictureEdit and the progress bars.
// Written from the calls in src/, built on WinForms.
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = "Check";

        protected override BaseEdit CreateEditorCore() => new CheckEdit();

        public string Caption { get => caption; set { caption = value ?? ""; OnPropertiesChanged(); } }

        /// <summary>The check state of a value: true, 1, "True"... are checked.</summary>
        internal static bool IsChecked(object value)
        {
            if (EditValueHelper.IsNull(value)) return false;
            if (value is bool b) return b;
            if (EditValueHelper.IsNumber(value)) return Convert.ToDecimal(value) != 0;
            var s = Convert.ToString(value)?.Trim();
            return string.Equals(s, "true", StringComparison.OrdinalIgnoreCase) || s == "1";
        }

        /// <summary>
        /// In this stub a cell shows a check mark for a checked value and nothing otherwise,
        /// whereas DevExpress gives localized check-state words such as Checked or Unchecked.
        /// </summary>
        public override string GetDisplayText(object editValue) => IsChecked(editValue) ? "✓" : "";
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        private int columns;

        public RepositoryItemRadioGroup()
        {
            Items = new RadioGroupItemCollection();
            Items.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        protected override BaseEdit CreateEditorCore() => new RadioGroup();

        public RadioGroupItemCollection Items { get; }

        /// <summary>Items per row; 0 lets the editor choose one row or one column from its shape.</summary>
        public int Columns { get => columns; set { columns = value; OnPropertiesChanged(); } }

        public override string GetDisplayText(object editValue)
        {
            int i = Items.GetItemIndexByValue(editValue);
            return i >= 0 ? Items[i].Description : base.GetDisplayText(editValue);
        }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        private PictureSizeMode sizeMode;

        protected override BaseEdit CreateEditorCore() => new PictureEdit();

        public PictureSizeMode SizeMode { get => sizeMode; set { sizeMode = value; OnPropertiesChanged(); } }
        public bool ShowMenu { get; set; } = true;
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }

        public override string GetDisplayText(object editValue) => "";
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        private int minimum, maximum = 100, step = 10;
        private ProgressViewStyle progressViewStyle;

        protected override BaseEdit CreateEditorCore() => new ProgressBarControl();

        public int Minimum { get => minimum; set { minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get => maximum; set { maximum = value; OnPropertiesChanged(); } }
        public int Step { get => step; set { step = value; OnPropertiesChanged(); } }
        public bool PercentView { get; set; } = true;
        public bool ShowTitle { get; set; }
        public ProgressViewStyle ProgressViewStyle { get => progressViewStyle; set { progressViewStyle = value; OnPropertiesChanged(); } }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItem
    {
        private bool stopped;
        private int marqueeAnimationSpeed = 100;

        protected override BaseEdit CreateEditorCore() => new MarqueeProgressBarControl();

        public bool Stopped { get => stopped; set { stopped = value; OnPropertiesChanged(); } }
        public int MarqueeAnimationSpeed { get => marqueeAnimationSpeed; set { marqueeAnimationSpeed = value; OnPropertiesChanged(); } }
        public bool ShowTitle { get; set; }
    }
}
