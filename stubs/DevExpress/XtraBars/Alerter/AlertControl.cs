// Stand-in for DevExpress (not served here): AlertControl, AlertInfo, AlertButton and the button-click event. An alert
// is a small borderless window at the bottom right of the screen with a caption, the text (simple HTML tags removed),
// the control's buttons and a close button; it closes itself after AutoFormDelay. Written from the calls in src/, built
// on WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Alerter
{
    public class AlertInfo
    {
        public AlertInfo(string caption, string text) { Caption = caption ?? ""; Text = text ?? ""; }

        public string Caption { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
    }

    public class AlertButton
    {
        public AlertButton(Image image) { Image = image; }

        public Image Image { get; set; }
        public string Name { get; set; } = "";
        public string Hint { get; set; } = "";
    }

    public class AlertButtonCollection : IEnumerable<AlertButton>
    {
        private readonly List<AlertButton> list = new List<AlertButton>();
        public int Add(AlertButton button) { list.Add(button); return list.Count - 1; }
        public IEnumerator<AlertButton> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }

    public delegate void AlertButtonClickEventHandler(object sender, AlertButtonClickEventArgs e);

    public class AlertButtonClickEventArgs : EventArgs
    {
        public AlertButtonClickEventArgs(AlertButton button, AlertInfo info) { Button = button; Info = info; }

        public AlertButton Button { get; }
        public string ButtonName => Button?.Name ?? "";
        public AlertInfo Info { get; }
    }

    public class AlertControl : Component
    {
        private readonly List<Form> open = new List<Form>();

        public AlertControl() { }

        /// <summary>How long an alert stays on screen, in milliseconds.</summary>
        public int AutoFormDelay { get; set; } = 7000;
        /// <summary>When true, the text may hold simple HTML tags; they are removed and &lt;br&gt; starts a new line.</summary>
        public bool AllowHtmlText { get; set; }
        public AlertButtonCollection Buttons { get; } = new AlertButtonCollection();

        public event AlertButtonClickEventHandler ButtonClick;

        public void Show(Form owner, AlertInfo info)
        {
            if (info == null) return;
            // With AllowHtmlText set, this stub strips the tags to plain text and keeps only <br>
            // as a line break, unlike DevExpress, which draws the formatting that tags such as
            // bold or italic ask for.
            var form = new AlertForm(this, info, AllowHtmlText ? PlainText(info.Text) : info.Text);
            var area = (owner != null && !owner.IsDisposed ? Screen.FromControl(owner) : Screen.PrimaryScreen).WorkingArea;
            int bottom = area.Bottom - 8 - open.Sum(f => f.Height + 6);
            form.Location = new Point(area.Right - form.Width - 8, Math.Max(area.Top, bottom - form.Height));
            open.Add(form);
            form.FormClosed += (s, e) => open.Remove(form);
            // The alert appears at once in its final place, with none of the animated show effect
            // that DevExpress alert windows play.
            form.Show();
            if (AutoFormDelay > 0)
            {
                var timer = new Timer { Interval = AutoFormDelay };
                timer.Tick += (s, e) => { timer.Stop(); timer.Dispose(); if (!form.IsDisposed) form.Close(); };
                form.FormClosed += (s, e) => timer.Dispose();
                timer.Start();
            }
        }

        internal void RaiseButtonClick(AlertButton button, AlertInfo info) =>
            ButtonClick?.Invoke(this, new AlertButtonClickEventArgs(button, info));

        /// <summary>The text without HTML tags: &lt;br&gt; becomes a new line, the few entities are decoded.</summary>
        internal static string PlainText(string html)
        {
            if (string.IsNullOrEmpty(html)) return "";
            string s = Regex.Replace(html, @"<\s*br\s*/?\s*>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<[^>]*>", "");
            return s.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&nbsp;", " ").Replace("&amp;", "&");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) foreach (var f in open.ToList()) f.Close();
            base.Dispose(disposing);
        }

        private class AlertForm : Form
        {
            internal AlertForm(AlertControl owner, AlertInfo info, string text)
            {
                FormBorderStyle = FormBorderStyle.FixedToolWindow;
                ControlBox = true;
                ShowInTaskbar = false;
                TopMost = true;
                StartPosition = FormStartPosition.Manual;
                Text = info.Caption;
                Size = new Size(320, 130);
                BackColor = SystemColors.Info;

                var body = new Label { Dock = DockStyle.Fill, Text = text, Padding = new Padding(8), ForeColor = SystemColors.InfoText };
                var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 30, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(2) };
                var tips = new ToolTip();
                Disposed += (s, e) => tips.Dispose();
                foreach (var b in owner.Buttons.Reverse())
                {
                    var btn = new Button { Size = new Size(26, 24), Image = b.Image, Text = b.Image == null ? b.Name : "", FlatStyle = FlatStyle.Flat, TabStop = false };
                    btn.FlatAppearance.BorderSize = 0;
                    if (!string.IsNullOrEmpty(b.Hint)) tips.SetToolTip(btn, b.Hint);
                    var button = b;
                    btn.Click += (s, e) => owner.RaiseButtonClick(button, info);
                    bar.Controls.Add(btn);
                }
                Controls.Add(body);
                Controls.Add(bar);
            }

            // The alert appears without taking the focus from the program's window.
            protected override bool ShowWithoutActivation => true;
        }
    }
}
