// Stand-in for DevExpress (not served here): BarManager (the items of a form's bars and popup menus), its item
// collection and BarDockControl (an empty docked strip, as the designer places four of them). Written from the calls in
// src/, built on WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager() { Items = new BarManagerItems(this); DockControls = new BarDockControls(this); }
        public BarManager(IContainer container) : this() { container?.Add(this); }

        /// <summary>The form that hosts the bars and menus.</summary>
        public Control Form { get; set; }

        public BarManagerItems Items { get; }
        public BarDockControls DockControls { get; }
        public int MaxItemId { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

    }

    public class BarManagerItems : IEnumerable<BarItem>
    {
        private readonly List<BarItem> items = new List<BarItem>();
        private readonly BarManager manager;

        internal BarManagerItems(BarManager manager) { this.manager = manager; }

        public int Add(BarItem item)
        {
            if (item == null) return -1;
            if (!items.Contains(item)) items.Add(item);
            if (item.Manager != manager)
            {
                item.Manager?.Items.Remove(item);
                item.Manager = manager;
            }
            if (item.Id < 0) item.Id = manager.MaxItemId++;
            else if (item.Id >= manager.MaxItemId) manager.MaxItemId = item.Id + 1;
            return items.IndexOf(item);
        }

        public void AddRange(BarItem[] range) { foreach (var i in range ?? new BarItem[0]) Add(i); }

        public void Remove(BarItem item)
        {
            if (item != null && items.Remove(item) && item.Manager == manager) item.Manager = null;
        }


        public IEnumerator<BarItem> GetEnumerator() => items.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BarDockControls
    {
        private readonly List<BarDockControl> list = new List<BarDockControl>();
        private readonly BarManager manager;

        internal BarDockControls(BarManager manager) { this.manager = manager; }

        public void Add(BarDockControl control)
        {
            if (control == null || list.Contains(control)) return;
            list.Add(control);
            control.Manager = manager;
        }
    }

    /// <summary>The edge strip that would hold docked bars; the stand-in has no docked bars, so it stays empty.</summary>
    [ToolboxItem(false)]
    public class BarDockControl : Control
    {
        public BarDockControl() { TabStop = false; }

        public BarManager Manager { get; set; }
    }
}
