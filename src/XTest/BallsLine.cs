/*
 * Animates a row of gradient-filled balls across a PictureBox by stepping through a fixed table of
 * frames. A Windows Forms timer only invalidates the control, and the Paint handler draws the
 * balls of the current frame and then advances the frame counter, wrapping at the end of the
 * table. Setting Run starts or stops the timer and always rewinds to the first frame.
 * UpdateInterval clamps the frame delay and applies it to the timer at once.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace XTest
{
    /// <summary>
    /// Drawing is done through the base Paint event, so any Image or background of the PictureBox
    /// is painted before the balls.
    /// </summary>
    class BallsLine : PictureBox
    {
        public BallsLine()
            : base()
        {
            // The handler named OnPaint takes (object, PaintEventArgs), so it is an overload
            // beside the base OnPaint(PaintEventArgs), not an override.
            base.Paint += new PaintEventHandler(OnPaint);

            // A System.Windows.Forms.Timer raises Tick on the UI thread, so OnTimer can call
            // Invalidate directly.
            m_DisplayTimer = new Timer();
            m_DisplayTimer.Interval = m_TimerInterval;
            m_DisplayTimer.Tick += new EventHandler(OnTimer);
            // Nothing moves until Run is set to true.
            m_DisplayTimer.Enabled = false; // Wait till the window paints itself
        }

        /// <summary>
        /// How often should the values be updated?
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Update interval in milliseconds. Range 50 .. 1000")]
        public int UpdateInterval
        {
            get { return m_TimerInterval; }
            set 
            { 
                // Out-of-range values are clamped, not rejected: 20 becomes 50, 5000 becomes 1000,
                // 300 stays 300.
                m_TimerInterval = value;
                if (m_TimerInterval < 50) m_TimerInterval = 50; // Don't wanna see flickering...
                if (m_TimerInterval > 1000) m_TimerInterval = 1000; // Don't be so lazy...
                // A running timer picks up the new interval without being restarted.
                m_DisplayTimer.Interval = m_TimerInterval;
            }
        }

        /// <summary>
        /// First color of the gradient brush.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("First color of the gradient brush to draw the balls")]
        public Color GradientColor1
        {
            get { return m_GradientColor1; }
            set { m_GradientColor1 = value; }
        }

        /// <summary>
        /// Second color of the gradient brush.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Second color of the gradient brush to draw the balls")]
        public Color GradientColor2
        {
            get { return m_GradientColor2; }
            set { m_GradientColor2 = value; }
        }

        /// <summary>
        /// As soon as this property is set to TRUE, the control starts the display
        /// timer and the balls begin to move; FALSE stops the animation.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean Run
        {
            // Run is not stored separately; it reports whether the timer is enabled.
            get { return m_DisplayTimer.Enabled; }
            set 
            {
                // Reset iteration counter
                m_ActiveTick = 0;

                // The counter is reset on every set, including false or a repeated true, so the
                // next frame drawn is always frame 0.
                m_DisplayTimer.Enabled = value;
            }
        }

        /// <summary>
        /// Draws the balls of the active tick with the gradient brush and moves
        /// on to the next tick.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            // m_ActiveTick stays within 0..36 because Paint wraps it and Run resets it to 0.
            float[] positions = m_Positions[m_ActiveTick];

            // Each ball is a circle whose diameter is the control height minus 2, with a 1-pixel
            // top margin, so it fits the height exactly.
            int height = Height - 2;
            int startY = 1;

            // Draw the balls of the active tick
            foreach (float position in positions)
            {
                // Positions are percentages of the width giving the left edge of a ball; for Width
                // 220 and position 50.0, startX is 110. A value near 100 puts most of the ball
                // past the right edge, where it is clipped.
                int startX = (int)((float)Width * position / 100.0f);

                // Redraw the rectangle
                using (System.Drawing.Drawing2D.LinearGradientBrush Brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(startX, startY), new Point(startX + height, Height - 2), m_GradientColor1, m_GradientColor2))
                    e.Graphics.FillEllipse(Brush, startX, startY, height, height );
            }
            
            // Move to the next tick to change the place of the balls
            m_ActiveTick++;
            // The frame advances on each paint, not each timer tick, so extra repaints such as a
            // resize or uncovering the window also move the animation. With 37 frames at the
            // default 100 ms a full cycle takes 3.7 seconds.
            if (m_ActiveTick >= m_Positions.Length) m_ActiveTick = 0;
        }

        /// <summary>
        /// Only marks the control dirty; the drawing and frame advance happen in the following
        /// Paint.
        /// </summary>
        private void OnTimer(object sender, EventArgs e)
        {
            Invalidate();
        }

        private Timer m_DisplayTimer;
        private int m_ActiveTick;
        /// <summary>
        /// The default of 100 ms is copied to the timer in the constructor without passing through
        /// the clamp, so it must stay within 50..1000.
        /// </summary>
        private int m_TimerInterval = 100;

        /// <summary>
        /// Default gradient runs from these two colors; the setters do not invalidate, so a change
        /// shows on the next paint.
        /// </summary>
        private Color m_GradientColor1 = Color.LightBlue;
        private Color m_GradientColor2 = Color.Blue;

        /// <summary>
        /// Frame 0 is empty, so that frame draws no balls. Each array holds the left-edge
        /// percentages of the balls drawn in one frame.
        /// </summary>
        static private float[] m_PositionsTick00 = new float[]{  };
        static private float[] m_PositionsTick01 = new float[]{ 17.272728f };
        static private float[] m_PositionsTick02 = new float[]{ 35.454544f };
        static private float[] m_PositionsTick03 = new float[]{ 49.090908f };
        static private float[] m_PositionsTick04 = new float[]{ 58.18182f };
        static private float[] m_PositionsTick05 = new float[]{ 62.727272f };
        static private float[] m_PositionsTick06 = new float[]{ 10.454545f , 63.18182f };
        static private float[] m_PositionsTick07 = new float[]{ 28.636364f , 63.636364f };
        static private float[] m_PositionsTick08 = new float[]{ 42.272728f , 64.09091f };
        static private float[] m_PositionsTick09 = new float[]{ 51.363636f , 64.545456f };
        static private float[] m_PositionsTick10 = new float[]{ 55.909092f , 65.0f };
        static private float[] m_PositionsTick11 = new float[]{ 3.1818182f , 56.363636f , 65.454544f };
        static private float[] m_PositionsTick12 = new float[]{ 21.363636f , 56.81818f , 65.90909f };
        static private float[] m_PositionsTick13 = new float[]{ 35.454544f , 57.272728f , 66.36364f };
        static private float[] m_PositionsTick14 = new float[]{ 44.090908f , 57.727272f , 66.818184f };
        static private float[] m_PositionsTick15 = new float[]{ 48.636364f , 58.18182f , 67.27273f };
        static private float[] m_PositionsTick16 = new float[]{ 0.0f , 49.090908f , 58.636364f , 67.72727f };
        static private float[] m_PositionsTick17 = new float[]{ 14.090909f , 49.545456f , 59.090908f , 68.181816f };
        static private float[] m_PositionsTick18 = new float[]{ 27.727272f , 50.0f , 59.545456f , 68.63636f };
        static private float[] m_PositionsTick19 = new float[]{ 36.81818f , 50.454544f , 60.0f , 69.09091f };
        static private float[] m_PositionsTick20 = new float[]{ 41.363636f , 50.909092f , 60.454544f , 69.545456f };
        static private float[] m_PositionsTick21 = new float[]{ 41.81818f , 51.363636f , 60.909092f , 74.09091f };
        static private float[] m_PositionsTick22 = new float[]{ 42.272728f , 51.81818f , 61.363636f , 83.181816f };
        static private float[] m_PositionsTick23 = new float[]{ 42.727272f , 52.272728f , 61.81818f , 96.818184f };
        static private float[] m_PositionsTick24 = new float[]{ 43.18182f , 52.727272f , 62.272728f };
        static private float[] m_PositionsTick25 = new float[]{ 43.636364f , 53.18182f , 66.818184f };
        static private float[] m_PositionsTick26 = new float[]{ 44.090908f , 53.636364f , 75.90909f };
        static private float[] m_PositionsTick27 = new float[]{ 44.545456f , 54.090908f , 89.545456f };
        static private float[] m_PositionsTick28 = new float[]{ 45.0f , 54.545456f };
        static private float[] m_PositionsTick29 = new float[]{ 45.454544f , 59.090908f };
        static private float[] m_PositionsTick30 = new float[]{ 45.909092f , 68.181816f };
        static private float[] m_PositionsTick31 = new float[]{ 46.363636f , 81.818184f };
        static private float[] m_PositionsTick32 = new float[]{ 46.81818f };
        static private float[] m_PositionsTick33 = new float[]{ 51.363636f };
        static private float[] m_PositionsTick34 = new float[]{ 60.909092f };
        static private float[] m_PositionsTick35 = new float[]{ 74.09091f };
        static private float[] m_PositionsTick36 = new float[]{ 92.27273f };

        /// <summary>
        /// Frames play in the order listed here, and the array length sets the wrap point. It must
        /// stay declared after the per-tick arrays, because static initializers run in textual
        /// order and an earlier declaration would capture null entries.
        /// </summary>
        static private float[][] m_Positions = new float[][] { m_PositionsTick00, m_PositionsTick01, m_PositionsTick02, m_PositionsTick03, m_PositionsTick04, m_PositionsTick05, m_PositionsTick06, m_PositionsTick07, m_PositionsTick08, m_PositionsTick09, m_PositionsTick10, m_PositionsTick11, m_PositionsTick12, m_PositionsTick13, m_PositionsTick14, m_PositionsTick15, m_PositionsTick16, m_PositionsTick17, m_PositionsTick18, m_PositionsTick19, m_PositionsTick20, m_PositionsTick21, m_PositionsTick22, m_PositionsTick23, m_PositionsTick24, m_PositionsTick25, m_PositionsTick26, m_PositionsTick27, m_PositionsTick28, m_PositionsTick29, m_PositionsTick30, m_PositionsTick31, m_PositionsTick32, m_PositionsTick33, m_PositionsTick34, m_PositionsTick35, m_PositionsTick36 };

    }
}
