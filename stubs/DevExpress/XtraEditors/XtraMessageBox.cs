// Stand-in for DevExpress (not served here): XtraMessageBox (shows the WinForms MessageBox) and XtraInputBox (a small
// WinForms dialog with a prompt and a text box). Written from the calls in src/, built on WinForms.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Each overload hands its arguments straight to the WinForms MessageBox, so the box has the
    /// plain system look rather than the skinned form the library draws. A null text or caption is
    /// passed on as an empty string.
    /// </summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text) => MessageBox.Show(text ?? "");
        public static DialogResult Show(string text, string caption) => MessageBox.Show(text ?? "", caption ?? "");
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text ?? "", caption ?? "", buttons);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) =>
            MessageBox.Show(text ?? "", caption ?? "", buttons, icon);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) =>
            MessageBox.Show(text ?? "", caption ?? "", buttons, icon, defaultButton);
        public static DialogResult Show(IWin32Window owner, string text) => MessageBox.Show(owner, text ?? "");
        public static DialogResult Show(IWin32Window owner, string text, string caption) => MessageBox.Show(owner, text ?? "", caption ?? "");
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) =>
            MessageBox.Show(owner, text ?? "", caption ?? "", buttons);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) =>
            MessageBox.Show(owner, text ?? "", caption ?? "", buttons, icon);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) =>
            MessageBox.Show(owner, text ?? "", caption ?? "", buttons, icon, defaultButton);
    }

    public static class XtraInputBox
    {
        /// <summary>Asks for one line of text; returns it, or null when the user cancels.</summary>
        public static string Show(string prompt, string title, string defaultResponse)
        {
            // A plain WinForms dialog built on the spot stands in for the library's skinned input
            // form, and its button captions are fixed strings. Closing the window counts as
            // cancelling, so it also gives null.
            using (var form = new Form())
            {
                form.Text = title ?? "";
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.ClientSize = new Size(420, 10);

                var label = new Label { Text = prompt ?? "", AutoSize = false, Location = new Point(12, 12) };
                var size = TextRenderer.MeasureText(label.Text.Length == 0 ? " " : label.Text, form.Font, new Size(396, int.MaxValue), TextFormatFlags.WordBreak);
                label.Size = new Size(396, size.Height + 4);
                var box = new TextBox { Text = defaultResponse ?? "", Location = new Point(12, label.Bottom + 8), Width = 396 };
                var ok = new Button { Text = "Tamam", DialogResult = DialogResult.OK, Size = new Size(85, 26) };
                var cancel = new Button { Text = "İptal", DialogResult = DialogResult.Cancel, Size = new Size(85, 26) };
                ok.Location = new Point(form.ClientSize.Width - 12 - 85 - 6 - 85, box.Bottom + 12);
                cancel.Location = new Point(form.ClientSize.Width - 12 - 85, box.Bottom + 12);
                form.Controls.AddRange(new Control[] { label, box, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                form.ClientSize = new Size(420, ok.Bottom + 12);
                form.Shown += (s, e) => { box.Focus(); box.SelectAll(); };
                return form.ShowDialog() == DialogResult.OK ? box.Text : null;
            }
        }
    }
}
