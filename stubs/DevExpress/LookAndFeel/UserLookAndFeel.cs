// Stand-in for DevExpress (not served here): UserLookAndFeel and LookAndFeelStyle. Skin, palette and style values are
// kept and StyleChanged is raised; nothing visible changes. Written from the calls in src/, built on WinForms.
using System;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }

    public partial class UserLookAndFeel
    {
        private static readonly UserLookAndFeel defaultLookAndFeel = new UserLookAndFeel(null);
        private string skinName = "";
        private string paletteName;
        private LookAndFeelStyle style = LookAndFeelStyle.Skin;
        private bool useDefaultLookAndFeel = true;

        /// <summary>The owner is accepted and not used: nothing is drawn differently per skin.</summary>
        public UserLookAndFeel(object ownerControl) { }

        public static UserLookAndFeel Default => defaultLookAndFeel;

        public event EventHandler StyleChanged;

        public string SkinName
        {
            get => skinName;
            set { if (skinName != (value ?? "")) { skinName = value ?? ""; OnStyleChanged(); } }
        }

        public LookAndFeelStyle Style
        {
            get => style;
            set { if (style != value) { style = value; OnStyleChanged(); } }
        }

        public bool UseDefaultLookAndFeel
        {
            get => useDefaultLookAndFeel;
            set { if (useDefaultLookAndFeel != value) { useDefaultLookAndFeel = value; OnStyleChanged(); } }
        }

        /// <summary>The palette set with SetSkinStyle(skin, palette), or null when none was set.</summary>
        public string ActiveSvgPaletteName => UseDefaultLookAndFeel && this != defaultLookAndFeel ? defaultLookAndFeel.ActiveSvgPaletteName : paletteName;

        public void SetSkinStyle(string skinName) => SetSkinStyle(skinName, null);

        public void SetSkinStyle(string skinName, string paletteName)
        {
            this.skinName = skinName ?? "";
            this.paletteName = string.IsNullOrEmpty(paletteName) ? null : paletteName;
            style = LookAndFeelStyle.Skin;
            if (this != defaultLookAndFeel) useDefaultLookAndFeel = false;
            OnStyleChanged();
        }

        protected virtual void OnStyleChanged() => StyleChanged?.Invoke(this, EventArgs.Empty);
    }
}
