// Stand-in for DevExpress (not served here): SuperToolTip, a title and text lines that the owning control may show as a
// plain tool tip. Written from the calls in src/, built on WinForms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Utils
{
    public partial class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();

        /// <summary>All titles and lines joined by new lines, for a plain tool tip.</summary>
        public override string ToString() => string.Join(Environment.NewLine, Items.Select(i => i.Text));
    }

    public partial class ToolTipItem
    {
        public string Text { get; set; } = "";
    }

    public partial class ToolTipTitleItem : ToolTipItem { }

    public partial class ToolTipItemCollection : List<ToolTipItem>
    {
        public ToolTipItem Add(string text)
        {
            var item = new ToolTipItem { Text = text ?? "" };
            Add(item);
            return item;
        }

        public ToolTipTitleItem AddTitle(string text)
        {
            var item = new ToolTipTitleItem { Text = text ?? "" };
            Add(item);
            return item;
        }
    }
}
