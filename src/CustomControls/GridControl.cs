/*
 * Draws a scrolling strip chart: a gradient background with a frame, a grid that shifts left, an
 * optional dashed threshold line, and a polyline of recent samples where each sample is the sum of
 * two values. Callers set ValueOne and ValueTwo. A sample is recorded either on each tick of an
 * internal WinForms timer, once TimerInterval is non-zero, or by calling Step while that timer is
 * off. Each recording pushes the pair onto the front of m_ValueList, trims the list to what fits
 * across the width, advances the grid's scroll offset and invalidates. OnPaint then redraws grid
 * and graph from that shared state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    public class GridControl : UserControl
    {
        /// <summary>
        /// Immutable pair of the two values captured at one step; the graph plots One + Two rather
        /// than each value separately.
        /// </summary>
        private class ValuePair
        {
            public ValuePair(int One, int Two) { this.One = One; this.Two = Two; }
            public int One { get; private set; }
            public int Two { get; private set; }
        }

        // Designer properties
        private bool m_EnableVerticalGridLines = true;
        private bool m_EnableHorizontalGridLines = true;
        /// <summary>
        /// Pixels between horizontal grid lines, stepped downward from y = 1; unrelated to the
        /// value scale used by GetYCoordinate.
        /// </summary>
        private int m_GridLineSpacingHorizontal = 20;
        /// <summary>
        /// Pixels between vertical grid lines; also the modulus for m_HorizontalScrollOffset, so it
        /// must be non-zero once a step is recorded.
        /// </summary>
        private int m_GridLineSpacingVertical = 10;
        /// <summary>
        /// Pixels the graph and grid move per recorded sample; it divides the width in Step,
        /// OnUpdateTimer, StepCount and DrawGraph, so zero would throw.
        /// </summary>
        private int m_StepLineSpacing = 4;
        /// <summary>
        /// Value drawn at the top edge; GetYCoordinate scales by Height / m_MaxValue and handles
        /// zero separately.
        /// </summary>
        private int m_MaxValue = 10;
        /// <summary>
        /// Zero suppresses the dashed line, and DrawGrid also skips it when it is not below
        /// m_MaxValue.
        /// </summary>
        private int m_CriticalValue = 0;

        // Designer properties
        private Color m_BackgroundColorTop = Color.Black;
        private Color m_BackgroundColorBottom = Color.Black;
        private Color m_ForeColorGrid = Color.LightGray;
        private Color m_ForeColorValueOne = Color.LightBlue;
        private Color m_ForeColorValueTwo = Color.Blue;
        private Color m_ForeColorCritical = Color.Red;
        private Color m_FrameColor = Color.Blue;

        /// <summary>
        /// Recorded samples, newest at index 0 and oldest at the end; DrawGraph plots index 0 at
        /// the right edge.
        /// </summary>
        private List<ValuePair> m_ValueList = new List<ValuePair>();
        private Timer m_UpdateTimer;
        /// <summary>
        /// How far the vertical grid lines have shifted left from the right edge, kept within
        /// 0..m_GridLineSpacingVertical by the modulo in Step and OnUpdateTimer.
        /// </summary>
        private int m_HorizontalScrollOffset = 0;
        /// <summary>
        /// Latest values written through ValueOne and ValueTwo; they are only read when a step is
        /// recorded, never drawn directly.
        /// </summary>
        private int m_CurrentValueOne = 0;
        private int m_CurrentValueTwo = 0;
        private System.ComponentModel.IContainer components = null;

        public GridControl()
        {
            // Runs first so the designer's Font assignment is replaced by the menu font below, and
            // so components exists before the timer is added to it.
            InitializeComponent();

            // Custom painting with double buffering avoids flicker on the frequent Invalidate
            // calls, and ResizeRedraw repaints the whole surface whenever the size changes.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            Font = SystemInformation.MenuFont;
            // Adding the timer to components lets Dispose release it; it stays off until
            // TimerInterval is set to a non-zero value.
            m_UpdateTimer = new Timer(components);
            m_UpdateTimer.Interval = 1000;
            m_UpdateTimer.Enabled = false;
            m_UpdateTimer.Tick += new EventHandler(OnUpdateTimer);
        }

        [Category("Appearance"), Description("Enables or disables vertical grid lines")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool EnableVerticalGridLines
        {
            set { m_EnableVerticalGridLines = value; }
            get { return m_EnableVerticalGridLines; }
        }

        [Category("Appearance"), Description("Enables or disables horizontal grid lines")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool EnableHorizontalGridLines
        {
            set { m_EnableHorizontalGridLines = value; }
            get { return m_EnableHorizontalGridLines; }
        }

        [Category("Appearance"), Description("The distance between horizontal grid lines")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int GridLineSpacingHorizontal
        {
            set { m_GridLineSpacingHorizontal = value; }
            get { return m_GridLineSpacingHorizontal; }
        }

        [Category("Appearance"), Description("The distance between vertical grid lines")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int GridLineSpacingVertical
        {
            set { m_GridLineSpacingVertical = value; }
            get { return m_GridLineSpacingVertical; }
        }

        [Category("Appearance"), Description("Specifies how much the grid moves to the left with every step")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int StepLineSpacing
        {
            set { m_StepLineSpacing = value; }
            get { return m_StepLineSpacing; }
        }

        [Category("Appearance"), Description("Specifies the maximum in vertical display.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int MaximumValue
        {
            set { m_MaxValue = value; }
            get { return m_MaxValue; }
        }

        [Category("Appearance"), Description("If not zero draw a dotted line to mark all above is critical.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int CriticalLineAt
        {
            set { m_CriticalValue = value; }
            get { return m_CriticalValue; }
        }

        [Category("Appearance"), Description("First color for the backgroung of the grid.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color BackgroundColor1
        {
            set { m_BackgroundColorTop = value; }
            get { return m_BackgroundColorTop; }
        }

        [Category("Appearance"), Description("First color for the backgroung of the grid.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color BackgroundColor2
        {
            set { m_BackgroundColorBottom = value; }
            get { return m_BackgroundColorBottom; }
        }

        [Category("Appearance"), Description("Foreground color for the grid.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ForeColorGrid
        {
            set { m_ForeColorGrid = value; }
            get { return m_ForeColorGrid; }
        }

        [Category("Appearance"), Description("Foreground color for the first value.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ForeColorValueOne
        {
            set { m_ForeColorValueOne = value; }
            get { return m_ForeColorValueOne; }
        }

        [Category("Appearance"), Description("Foreground color for the second value.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ForeColorValueTwo
        {
            set { m_ForeColorValueTwo = value; }
            get { return m_ForeColorValueTwo; }
        }

        [Category("Appearance"), Description("Foreground color for the critical line.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ForeColorCritical
        {
            set { m_ForeColorCritical = value; }
            get { return m_ForeColorCritical; }
        }

        [Category("Appearance"), Description("Color for the border.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ForeColorBorder
        {
            set { m_FrameColor = value; }
            get { return m_FrameColor; }
        }

        [Category("Action"), Description("Timer interval in milliseconds, zero disables the timer")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int TimerInterval
        {
            set
            {
                // Zero only stops the timer and leaves Interval unchanged, so the getter then
                // still returns the previous interval rather than zero.
                if (value != 0)
                {
                    m_UpdateTimer.Interval = value;
                    m_UpdateTimer.Enabled = true;
                }
                else
                {
                    m_UpdateTimer.Enabled = false;
                }
            }
            get { return m_UpdateTimer.Interval; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ValueOne
        {
            // Write-only; the stored value is picked up at the next Step call or timer tick, not
            // on assignment.
            set { m_CurrentValueOne = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ValueTwo
        {
            set { m_CurrentValueTwo = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int StepCount
        {
            // Number of step gaps across the inner width, e.g. Width 201 and StepLineSpacing 4
            // give 197 / 4 = 49; the value list keeps one more entry than this.
            get { return (Width - 4) / m_StepLineSpacing; }
        }

        public void Step()
        {
            // Manual stepping is ignored while the timer records samples, so the two sources never
            // both add entries.
            if (m_UpdateTimer.Enabled)
            {
                return;
            }
            m_HorizontalScrollOffset += m_StepLineSpacing;
            // With vertical spacing 10 and step 4 the offset goes 4, 8, 12 → 2, 6, 10, 14 → 4; a
            // value equal to the spacing is kept as is.
            if (m_HorizontalScrollOffset > m_GridLineSpacingVertical)
            {
                m_HorizontalScrollOffset %= m_GridLineSpacingVertical;
            }
            // The newest sample goes to the front; at most one entry is dropped from the end per
            // call, so after the control narrows the list shrinks one step at a time, while
            // DrawGraph caps how many it reads.
            m_ValueList.Insert(0, new ValuePair(m_CurrentValueOne, m_CurrentValueTwo));
            if (m_ValueList.Count > ((Width - 4) / m_StepLineSpacing + 1))
            {
                m_ValueList.RemoveAt(m_ValueList.Count - 1);
            }
            Invalidate();
        }

        /// <summary>
        /// Repaints without recording a sample; ignored while the timer runs.
        /// </summary>
        public void ShowSteps()
        {
            if (m_UpdateTimer.Enabled)
            {
                return;
            }
            Invalidate();
        }

        /// <summary>
        /// Zeroes the pending values as well as the history, so the next step records 0 unless
        /// ValueOne or ValueTwo are set again; the scroll offset is kept.
        /// </summary>
        public void Clear()
        {
            m_CurrentValueOne = 0;
            m_CurrentValueTwo = 0;
            m_ValueList.Clear();
            Invalidate();
        }

        private void DrawGrid(Graphics GDI)
        {
            Rectangle viewRect = new Rectangle(0, 0, Width, Height);
            // Vertical gradient from BackgroundColor1 at the top to BackgroundColor2 at the
            // bottom, covering the whole client area.
            using (Brush backBrush = new System.Drawing.Drawing2D.LinearGradientBrush(viewRect, m_BackgroundColorTop, m_BackgroundColorBottom, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
            {
                GDI.FillRectangle(backBrush, viewRect);
            }
            Pen FramePen = new Pen(m_FrameColor);
            // Width - 1 and Height - 1 because DrawRectangle's outline spans width + 1 pixels,
            // which places the frame on the last visible row and column.
            GDI.DrawRectangle(FramePen, new Rectangle(0, 0, Width - 1, Height - 1));
            FramePen.Dispose();
            Pen LinePen = new Pen(m_ForeColorGrid);
            if (m_EnableVerticalGridLines)
            {
                // Lines start offset from the right edge and repeat leftward, so a growing offset
                // makes the grid appear to scroll left in step with the graph.
                int x = Width - m_HorizontalScrollOffset;
                while (x > 0)
                {
                    GDI.DrawLine(LinePen, x, 1, x, Height - 2);
                    x -= m_GridLineSpacingVertical;
                }
            }
            if (m_EnableHorizontalGridLines)
            {
                int y = 1;
                while (y < (Height - 1))
                {
                    GDI.DrawLine(LinePen, 1, y, Width - 2, y);
                    y += m_GridLineSpacingHorizontal;
                }
            }
            if (m_CriticalValue != 0 && m_CriticalValue < m_MaxValue)
            {
                // Maps the threshold like GetYCoordinate, one pixel higher: Height 100, MaxValue
                // 10 and CriticalLineAt 7 give 100 - (70 + 1) = 29.
                int y = Height - (m_CriticalValue * Height / m_MaxValue + 1);
                // Dash pattern of 4 units drawn, 2 units blank, scaled by the pen width.
                float[] dashValues = {4, 2};
                Pen DashDotPen = new Pen(m_ForeColorCritical);
                DashDotPen.DashPattern = dashValues;
                GDI.DrawLine(DashDotPen, 0, y, Width, y);
                DashDotPen.Dispose();
            }
            LinePen.Dispose();
        }

        /// <summary>
        /// Converts a value to a row, clamped into 1..Height - 1 to stay inside the frame. With
        /// Height 100 and MaxValue 10: 3 → 70, 0 → 100 clamped to 99, 12 → -20 clamped to 1. A zero
        /// maximum avoids the division and pins every value to the bottom row.
        /// </summary>
        private int GetYCoordinate(int Value)
        {
            if (m_MaxValue == 0)
            {
                return Height - 1;
            }

            int YCoordinate = Height - Value * Height / m_MaxValue;
            if (YCoordinate >= Height)
            {
                YCoordinate = Height - 1;
            }
            else if (YCoordinate <= 0)
            {
                YCoordinate = 1;
            }
            return YCoordinate;
        }
        private void DrawGraph(Graphics GDI)
        {
            // Same capacity as the trim in Step, limited to the samples actually stored; an empty
            // list draws nothing, and a single sample draws no segment.
            int Steps = (Width - 4) / m_StepLineSpacing + 1;
            if (Steps > m_ValueList.Count)
            {
                Steps = m_ValueList.Count;
            }
            if (Steps == 0)
            {
                return;
            }
            // The newest sample sits at x = Width - 2 and each older one StepLineSpacing further
            // left, e.g. Width 201 and spacing 4 put the 50th sample at 199 - 49 * 4 = 3.
            Point prevLocation = new Point(Width - 2, GetYCoordinate(m_ValueList[0].One + m_ValueList[0].Two));
            Point CurrentLocation = new Point();
            Pen LinePen = new Pen(m_ForeColorValueOne);
            for (int i = 1; i < Steps; i++)
            {
                CurrentLocation.X = prevLocation.X - m_StepLineSpacing;
                CurrentLocation.Y = GetYCoordinate(m_ValueList[i].One + m_ValueList[i].Two);
                // Row Height - 1 is where values mapping to the bottom edge land; a segment
                // between two such points is skipped so the bottom frame stays visible, and a
                // single such endpoint is lifted to Height - 2 so the line stays above the frame.
                if (prevLocation.Y < Height - 1 || CurrentLocation.Y < Height - 1)
                {
                    if (prevLocation.Y >= Height - 1)
                    {
                        GDI.DrawLine(LinePen, new Point(prevLocation.X, Height - 2), CurrentLocation);
                    }
                    else if (CurrentLocation.Y >= Height - 1)
                    {
                        GDI.DrawLine(LinePen, prevLocation, new Point(CurrentLocation.X, Height - 2));
                    }
                    else
                    {
                        GDI.DrawLine(LinePen, prevLocation, CurrentLocation);
                    }
                }
                prevLocation = CurrentLocation;
            }
            LinePen.Dispose();
        }

        // Event Responders
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Nothing is painted while the control is hidden; the grid is drawn first so the graph
            // lies on top of it.
            if (!Visible)
            {
                return;
            }
            DrawGrid(e.Graphics);
            DrawGraph(e.Graphics);
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }
        /// <summary>
        /// Same recording as Step, driven by the timer, and skipped at design time.
        /// </summary>
        private void OnUpdateTimer(object sender, EventArgs e)
        {
            if (DesignMode)
            {
                return;
            }
            m_HorizontalScrollOffset += m_StepLineSpacing;
            if (m_HorizontalScrollOffset > m_GridLineSpacingVertical)
            {
                m_HorizontalScrollOffset %= m_GridLineSpacingVertical;
            }
            m_ValueList.Insert(0, new ValuePair(m_CurrentValueOne, m_CurrentValueTwo));
            if (m_ValueList.Count > ((Width - 4) / m_StepLineSpacing + 1))
            {
                m_ValueList.RemoveAt(m_ValueList.Count - 1);
            }
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the update timer, so disposing it stops and releases the timer too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.SuspendLayout();
            //
            // GridControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "GridControl";
            this.Size = new System.Drawing.Size(201, 100);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
