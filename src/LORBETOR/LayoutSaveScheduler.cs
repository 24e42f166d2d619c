using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LORBETOR._4
{
    /// <summary>
    /// Delays a layout save (for example a splitter position) until the user stops moving it: each
    /// call replaces the save waiting for the same form, the last one runs once after the delay on
    /// the UI thread, and a save still waiting when the form closes is dropped.
    /// </summary>
    public static class LayoutSaveScheduler
    {
        private static readonly Dictionary<Form, (System.Windows.Forms.Timer Timer, Action Save)> _bekleyenler = new Dictionary<Form, (System.Windows.Forms.Timer, Action)>();

        public static void ScheduleSave(Form owner, Action save, int delayMs)
        {
            if (owner == null || save == null || owner.IsDisposed) return;

            if (_bekleyenler.TryGetValue(owner, out var mevcut))
            {
                mevcut.Timer.Stop();
                _bekleyenler[owner] = (mevcut.Timer, save);
                mevcut.Timer.Interval = Math.Max(1, delayMs);
                mevcut.Timer.Start();
                return;
            }

            var timer = new System.Windows.Forms.Timer { Interval = Math.Max(1, delayMs) };
            _bekleyenler[owner] = (timer, save);
            timer.Tick += (s, e) =>
            {
                var kayit = _bekleyenler[owner];
                Iptal(owner);
                kayit.Save();
            };
            owner.FormClosed += (s, e) => Iptal(owner);
            timer.Start();
        }

        private static void Iptal(Form owner)
        {
            if (!_bekleyenler.TryGetValue(owner, out var kayit)) return;
            kayit.Timer.Stop();
            kayit.Timer.Dispose();
            _bekleyenler.Remove(owner);
        }
    }
}
