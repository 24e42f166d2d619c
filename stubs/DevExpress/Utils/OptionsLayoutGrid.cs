// Stand-in for DevExpress (not served here): OptionsLayoutGrid, what a grid layout save/restore keeps. Written from the
// calls in src/, built on WinForms.
namespace DevExpress.Utils
{
    public partial class OptionsLayoutGrid
    {
        public bool StoreAllOptions { get; set; }
        public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
    }

    public partial class OptionsColumnLayout
    {
        public bool AddNewColumns { get; set; } = true;
        public bool RemoveOldColumns { get; set; } = true;
    }
}
