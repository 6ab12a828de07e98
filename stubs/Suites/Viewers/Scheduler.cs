// Stand-in for DevExpress XtraScheduler (SchedulerControl, SchedulerStorage, appointments and labels; the UI and Visuals namespaces): own code, only the members the project uses.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraScheduler.Visuals;

namespace DevExpress.XtraScheduler
{
    public enum SchedulerViewType
    {
        Day,
        Week,
        WorkWeek,
        Month
    }

    public class TimeInterval
    {
        public TimeInterval(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; }
        public DateTime End { get; }
    }

    public class AppointmentLabel
    {
        public AppointmentLabel(Color color, string displayName)
        {
            Color = color;
            DisplayName = displayName;
        }

        public Color Color { get; set; }
        public string DisplayName { get; set; }
    }

    // A label's LabelId is its index here.
    public class AppointmentLabelCollection : Collection<AppointmentLabel>
    {
        public AppointmentLabel Add(Color color, string displayName)
        {
            AppointmentLabel label = new AppointmentLabel(color, displayName);
            Add(label);
            return label;
        }
    }

    public class Appointment
    {
        public Appointment(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Subject { get; set; } = "";
        public string Description { get; set; } = "";
        public string Location { get; set; } = "";
        public int LabelId { get; set; }
    }

    public class AppointmentCollection : Collection<Appointment>
    {
        internal event EventHandler Changed;

        public AppointmentLabelCollection Labels { get; } = new AppointmentLabelCollection();

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void InsertItem(int index, Appointment item)
        {
            base.InsertItem(index, item);
            OnChanged();
        }

        protected override void SetItem(int index, Appointment item)
        {
            base.SetItem(index, item);
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnChanged();
        }
    }

    public class SchedulerStorage : Component, ISupportInitialize
    {
        public AppointmentCollection Appointments { get; } = new AppointmentCollection();

        public void RefreshData()
        {
            // Changing an appointment's own properties raises nothing in this stub, so the control
            // repaints only on a collection change or this call, while XtraScheduler's storage
            // notices changes to its appointments itself.
            Appointments.OnChanged();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public delegate void AppointmentFormEventHandler(object sender, AppointmentFormEventArgs e);

    public class AppointmentFormEventArgs : EventArgs
    {
        public AppointmentFormEventArgs(Appointment appointment, bool openRecurrenceForm)
        {
            Appointment = appointment;
            OpenRecurrenceForm = openRecurrenceForm;
        }

        public Appointment Appointment { get; }
        public bool OpenRecurrenceForm { get; }
        public bool Handled { get; set; }
        public DialogResult DialogResult { get; set; }
    }

    //====================================================================================
    // A grid of time slots: day, week and work-week views show half-hour rows per day
    // (scroll bar or wheel for the hours), the month view six weeks of days. The arrows
    // in the top bar page back and forward. Click or drag selects an interval
    // (SelectionChanged). Appointments are drawn in their label's colour; double-clicking
    // one raises EditAppointmentFormShowing, double-clicking free time does so for a new
    // appointment over the selection, added to the storage when the form returns OK.
    //====================================================================================
    public class SchedulerControl : Control, ISupportInitialize
    {
        private const int NavHeight = 24;
        private const int HeadHeight = 20;
        private const int TimeWidth = 48;
        private const int RowHeight = 20;
        private const int SlotMinutes = 30;
        private const int Slots = 24 * 60 / SlotMinutes;

        private readonly VScrollBar m_Scroll = new VScrollBar { Maximum = Slots - 1, Value = 8 * 60 / SlotMinutes };
        private readonly List<KeyValuePair<Appointment, Rectangle>> m_Drawn = new List<KeyValuePair<Appointment, Rectangle>>();
        private SchedulerStorage m_Storage;
        private DateTime m_Start = DateTime.Today;
        private SchedulerViewType m_View = SchedulerViewType.Day;
        private TimeInterval m_Selected;
        private SchedulerCell m_Anchor;

        public SchedulerControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            m_Scroll.ValueChanged += (s, e) => Invalidate();
            Controls.Add(m_Scroll);
            Storage = new SchedulerStorage();
        }

        public event EventHandler SelectionChanged;
        public event AppointmentFormEventHandler EditAppointmentFormShowing;

        public SchedulerStorage Storage
        {
            get { return m_Storage; }
            set
            {
                if (m_Storage != null) m_Storage.Appointments.Changed -= StorageChanged;
                m_Storage = value ?? new SchedulerStorage();
                m_Storage.Appointments.Changed += StorageChanged;
                Invalidate();
            }
        }

        public DateTime Start
        {
            get { return m_Start; }
            set { m_Start = value.Date; Invalidate(); }
        }

        public SchedulerViewType ActiveViewType
        {
            get { return m_View; }
            set
            {
                m_View = value;
                m_Scroll.Visible = value != SchedulerViewType.Month;
                Invalidate();
            }
        }

        public TimeInterval SelectedInterval
        {
            // This stays null here until the first click in the grid, while XtraScheduler always
            // has a selected interval.
            get { return m_Selected; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private bool IsMonth
        {
            get { return m_View == SchedulerViewType.Month; }
        }

        private int VisibleRows
        {
            get { return Math.Max(1, (ClientSize.Height - NavHeight - HeadHeight) / RowHeight); }
        }

        private int TopSlot
        {
            get { return Math.Max(0, Math.Min(m_Scroll.Value, Slots - VisibleRows)); }
        }

        private void StorageChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        private DateTime[] Days()
        {
            int count = m_View == SchedulerViewType.Day ? 1 : m_View == SchedulerViewType.WorkWeek ? 5 : IsMonth ? 42 : 7;
            DayOfWeek first = m_View == SchedulerViewType.WorkWeek ? DayOfWeek.Monday : CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            DateTime from = IsMonth ? new DateTime(m_Start.Year, m_Start.Month, 1) : m_Start;
            if (m_View != SchedulerViewType.Day)
            {
                from = from.AddDays(-(((int)from.DayOfWeek - (int)first + 7) % 7));
            }
            return Enumerable.Range(0, count).Select(i => from.AddDays(i)).ToArray();
        }

        private List<SchedulerCell> Cells()
        {
            List<SchedulerCell> cells = new List<SchedulerCell>();
            DateTime[] days = Days();
            int top = NavHeight + HeadHeight;
            if (IsMonth)
            {
                int width = ClientSize.Width / 7, height = Math.Max(1, (ClientSize.Height - top) / 6);
                for (int i = 0; i < days.Length; i++)
                {
                    cells.Add(new SchedulerCell(days[i], days[i].AddDays(1), new Rectangle(i % 7 * width, top + i / 7 * height, width, height)));
                }
                return cells;
            }
            int columnWidth = (ClientSize.Width - TimeWidth - m_Scroll.Width) / days.Length;
            for (int row = 0; row < VisibleRows && TopSlot + row < Slots; row++)
            {
                for (int d = 0; d < days.Length; d++)
                {
                    DateTime time = days[d].AddMinutes((TopSlot + row) * SlotMinutes);
                    cells.Add(new SchedulerCell(time, time.AddMinutes(SlotMinutes), new Rectangle(TimeWidth + d * columnWidth, top + row * RowHeight, columnWidth, RowHeight)));
                }
            }
            return cells;
        }

        private SchedulerCell CellAt(Point point)
        {
            return Cells().FirstOrDefault(c => c.Bounds.Contains(point));
        }

        private Color LabelColor(int labelId)
        {
            AppointmentLabelCollection labels = m_Storage.Appointments.Labels;
            Color c = labelId >= 0 && labelId < labels.Count ? labels[labelId].Color : Color.SteelBlue;
            return Color.FromArgb((c.R + 255) / 2, (c.G + 255) / 2, (c.B + 255) / 2);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            m_Scroll.SetBounds(ClientSize.Width - m_Scroll.Width, NavHeight + HeadHeight, m_Scroll.Width, Math.Max(0, ClientSize.Height - NavHeight - HeadHeight));
            m_Scroll.LargeChange = VisibleRows;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            DateTime[] days = Days();
            List<SchedulerCell> cells = Cells();
            int columns = IsMonth ? 7 : days.Length;
            int columnWidth = cells.Count > 0 ? cells[0].Bounds.Width : 0;
            int left = IsMonth ? 0 : TimeWidth;

            // Top bar: the period shown, with the arrows that page through it.
            g.FillRectangle(SystemBrushes.Control, 0, 0, ClientSize.Width, NavHeight);
            string period = IsMonth ? m_Start.ToString("MMMM yyyy") : days.Length == 1 ? days[0].ToString("D") : days[0].ToString("d") + " - " + days[days.Length - 1].ToString("d");
            TextRenderer.DrawText(g, "\u25C4", Font, new Rectangle(0, 0, 30, NavHeight), ForeColor);
            TextRenderer.DrawText(g, "\u25BA", Font, new Rectangle(ClientSize.Width - 30, 0, 30, NavHeight), ForeColor);
            TextRenderer.DrawText(g, period, Font, new Rectangle(30, 0, ClientSize.Width - 60, NavHeight), ForeColor);
            for (int d = 0; d < columns; d++)
            {
                TextRenderer.DrawText(g, days[d].ToString(IsMonth ? "dddd" : "ddd d MMM"), Font,
                    new Rectangle(left + d * columnWidth, NavHeight, columnWidth, HeadHeight), ForeColor);
            }

            // Cells: working hours white, other hours and other months shaded, the selection highlighted.
            foreach (SchedulerCell cell in cells)
            {
                bool selected = m_Selected != null && m_Selected.Start < cell.End && cell.Start < m_Selected.End;
                bool shaded = IsMonth ? cell.Start.Month != m_Start.Month : cell.Start.Hour < 8 || cell.Start.Hour >= 18;
                using (SolidBrush brush = new SolidBrush(selected ? Color.FromArgb(190, 215, 250) : shaded ? Color.FromArgb(245, 243, 230) : Color.White))
                {
                    g.FillRectangle(brush, cell.Bounds);
                }
                g.DrawRectangle(Pens.LightGray, cell.Bounds);
                if (IsMonth)
                {
                    TextRenderer.DrawText(g, cell.Start.Day.ToString(), Font, new Point(cell.Bounds.X + 2, cell.Bounds.Y + 2), ForeColor);
                }
                else if (cell.Bounds.X == TimeWidth && cell.Start.Minute == 0)
                {
                    TextRenderer.DrawText(g, cell.Start.ToString("HH:mm"), Font, new Point(2, cell.Bounds.Y + 2), ForeColor);
                }
            }

            // Appointments: one line each in a month day, a block over its hours in the other views.
            m_Drawn.Clear();
            g.SetClip(new Rectangle(0, NavHeight + HeadHeight, ClientSize.Width, ClientSize.Height));
            for (int d = 0; d < days.Length; d++)
            {
                int line = 0;
                foreach (Appointment apt in m_Storage.Appointments.Where(a => a.Start < days[d].AddDays(1) && days[d] < a.End || a.Start == days[d]).OrderBy(a => a.Start))
                {
                    Rectangle box;
                    if (IsMonth)
                    {
                        Rectangle cell = cells[d].Bounds;
                        box = new Rectangle(cell.X + 2, cell.Y + 18 + line++ * 16, cell.Width - 4, 15);
                    }
                    else
                    {
                        double from = Math.Max(0, (apt.Start - days[d]).TotalMinutes), to = Math.Min(24 * 60, (apt.End - days[d]).TotalMinutes);
                        int y = NavHeight + HeadHeight + (int)((from / SlotMinutes - TopSlot) * RowHeight);
                        box = new Rectangle(left + d * columnWidth + 3, y, columnWidth - 6, Math.Max(12, (int)((to - from) / SlotMinutes * RowHeight)));
                    }
                    using (SolidBrush brush = new SolidBrush(LabelColor(apt.LabelId)))
                    {
                        g.FillRectangle(brush, box);
                    }
                    g.DrawRectangle(Pens.Gray, box);
                    TextRenderer.DrawText(g, apt.Start.ToString("t") + " " + apt.Subject, Font, box, Color.Black, TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
                    m_Drawn.Add(new KeyValuePair<Appointment, Rectangle>(apt, box));
                }
            }
            g.ResetClip();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button != MouseButtons.Left) return;
            if (e.Y < NavHeight)
            {
                int step = e.X < 30 ? -1 : e.X > ClientSize.Width - 30 ? 1 : 0;
                m_Start = IsMonth ? m_Start.AddMonths(step) : m_Start.AddDays(step * (m_View == SchedulerViewType.Day ? 1 : 7));
                Invalidate();
                return;
            }
            m_Anchor = CellAt(e.Location);
            if (m_Anchor != null) SetSelection(m_Anchor.Start, m_Anchor.End);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            SchedulerCell cell = m_Anchor == null || e.Button != MouseButtons.Left ? null : CellAt(e.Location);
            if (cell != null)
            {
                SetSelection(cell.Start < m_Anchor.Start ? cell.Start : m_Anchor.Start, cell.End > m_Anchor.End ? cell.End : m_Anchor.End);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_Anchor = null;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!IsMonth)
            {
                m_Scroll.Value = Math.Max(0, Math.Min(Slots - VisibleRows, TopSlot - Math.Sign(e.Delta) * 2));
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            Appointment apt = m_Drawn.LastOrDefault(p => p.Value.Contains(e.Location)).Key;
            bool isNew = apt == null;
            if (isNew)
            {
                if (m_Selected == null || e.Y < NavHeight) return;
                apt = new Appointment(m_Selected.Start, m_Selected.End);
            }
            AppointmentFormEventArgs args = new AppointmentFormEventArgs(apt, false);
            EditAppointmentFormShowing?.Invoke(this, args);
            // When no handler sets Handled, no form appears here and the new appointment is
            // dropped, while XtraScheduler then shows its own appointment form.
            if (isNew && args.Handled && args.DialogResult == DialogResult.OK)
            {
                m_Storage.Appointments.Add(apt);
            }
            Invalidate();
        }

        private void SetSelection(DateTime start, DateTime end)
        {
            if (m_Selected != null && m_Selected.Start == start && m_Selected.End == end) return;
            m_Selected = new TimeInterval(start, end);
            Invalidate();
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace DevExpress.XtraScheduler.Visuals
{
    // One time slot (or month day) of the scheduler's grid and where it is drawn.
    public class SchedulerCell
    {
        public SchedulerCell(DateTime start, DateTime end, Rectangle bounds)
        {
            Start = start;
            End = end;
            Bounds = bounds;
        }

        public DateTime Start { get; }
        public DateTime End { get; }
        public Rectangle Bounds { get; }
    }
}

namespace DevExpress.XtraScheduler.UI
{
    // Exists so the namespace resolves for the screens that import it; a custom appointment form may derive from it.
    public class AppointmentForm : DevExpress.XtraEditors.XtraForm
    {
    }
}
