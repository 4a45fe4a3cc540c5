/*
 * A tab control drawn entirely by its own OnPaint: a white surface, a grey frame round the page
 * area, captions centred in their tab rectangles, a hover fill on unselected tabs under the
 * cursor, and a three-sided box joining the selected tab to the page. Tabs whose page Name is in
 * an exception list get red captions; SetTabStyle adds or removes names and repaints. An optional
 * image sits in the top-right corner; coordinates passed to SetMousePosition are hit-tested
 * against it with the same offsets OnPaint uses, and a change of hover state repaints.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace CustomControls
{
    [ToolboxBitmap(typeof(TabControl))]
    class FlatTabControl : TabControl
    {
        public enum TabStyle
        {
            Normal,
            Exception
        }

        /// <summary>
        /// Offsets of the corner button from the right and top edges, used both to place it in
        /// OnPaint and for the hit test in SetMousePosition.
        /// </summary>
        const int m_ButtonXOffsetRight = 2;
        const int m_ButtonYOffsetTop = 2;
        Container components;
        Image m_ButtonImage;
        Color m_BackGroundColor = Color.White;
        ArrayList m_ExceptionList = new ArrayList();
        bool m_MouseOnButton = false;

        public FlatTabControl()
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        void InitializeComponent()
        {
            components = new Container();
        }

        /// <summary>
        /// The hover fill uses the cursor position read at paint time, so it changes only when
        /// something invalidates the control.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint (e);

            // Don't bother drawing if we're not visible
            if (!Visible) { return; }

            // Get mouse position
            Point MousePosition = PointToClient(Cursor.Position);

            // Draw the display area
            Rectangle DisplayArea = DisplayRectangle;
            e.Graphics.FillRectangle(Brushes.White, ClientRectangle);
            // A zero tab width leaves just the white fill: no frame, tabs or corner button.
            if (ItemSize.Width != 0)
            {
                Pen LinePen = SystemPens.ControlDark;
                // Grown by one pixel on each side so the frame sits just outside the page area.
                DisplayArea.Inflate(1, 1);
                e.Graphics.DrawRectangle(LinePen, DisplayArea);

                // Draw the tabs
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                for (int i = 0; i < this.TabCount; i++)
                {
                    // Paint tab
                    RectangleF rect = GetTabRect(i);
                    Color ForeColor = TabPages[i].ForeColor;
                    // Red overrides the page's own ForeColor for any tab named in the exception
                    // list.
                    if (m_ExceptionList.Contains(TabPages[i].Name)) { ForeColor = Color.Red; }

                    // Mouse over?
                    if (rect.Contains(MousePosition) && (i != SelectedIndex))
                    {
                        e.Graphics.FillRectangle(SystemBrushes.ControlLight,
                            rect.X + 2, rect.Y + 2, rect.Width - 4, rect.Height - 4);
                    }

                    using (SolidBrush TextBrush = new SolidBrush(ForeColor))
                        e.Graphics.DrawString (TabPages[i].Text, this.Font, TextBrush, rect, format);

                    // Draw bounding box for selected
                    if ((i == SelectedIndex))
                    {
                        // Three-sided bounding box
                        e.Graphics.DrawLine(LinePen, rect.X + 1, rect.Y, rect.X + rect.Width, rect.Y);
                        e.Graphics.DrawLine(LinePen, rect.X + 1, rect.Y, rect.X + 1, rect.Y + rect.Height);
                        // After this right side, a white line one pixel below the tab rectangle
                        // covers the frame so the selected tab opens into the page.
                        e.Graphics.DrawLine(LinePen, rect.X + rect.Width, rect.Y, rect.X + rect.Width, rect.Y + rect.Height);

                        // Erase line so that tab is connected to surface below
                        e.Graphics.DrawLine(Pens.White, rect.X + 2, rect.Y + rect.Height + 1, 
                            rect.X + rect.Width - 1, rect.Y + rect.Height + 1);
                    }
                }
                format.Dispose();

                // Draw button (if any)
                if (m_ButtonImage != null)
                {
                    // Right-aligned: with Width 200, a 16-pixel image and offset 2, the image
                    // spans x 182 to 198 and y 2 to 18.
                    Rectangle r = new Rectangle (Width - m_ButtonImage.Width - m_ButtonXOffsetRight, m_ButtonYOffsetTop,
                        m_ButtonImage.Width, m_ButtonImage.Height);
                    if (m_MouseOnButton)
                    {
                        e.Graphics.FillRectangle(Brushes.LightGray, r);
                    }
                    e.Graphics.DrawImage(m_ButtonImage, r);
                }
            }
        }

        public void SetTabStyle(string Name, TabStyle Style)
        {
            // Look for tab name in exception list
            foreach (String s in m_ExceptionList)
            {
                // Matching uses Equals, so it is case-sensitive, and since Add only runs when no
                // match is found each name is listed at most once.
                if (s.Equals(Name))
                {
                    // Already there
                    if (TabStyle.Normal == Style)
                    {
                        // Remove existing
                        m_ExceptionList.Remove(Name);

                        // Redraw
                        Invalidate();
                    }
                    return;
                }
            }
            // An unlisted name with Normal style changes nothing and causes no repaint.
            if (TabStyle.Exception== Style)
            {
                m_ExceptionList.Add(Name);

                // Redraw
                Invalidate();
            }
        }

        public Image ButtonImage
        {
            get { return m_ButtonImage; }
            set 
            { 
                m_ButtonImage = value;  
                Invalidate(); 
            }
        }

        public void SetMousePosition(int X, int Y)
        {
            // Starts as on the button and either axis test can clear it; bounds match the
            // rectangle OnPaint draws, edges counted as inside. With no image the stored hover
            // state is left unchanged.
            bool OnButton = true;

            // Only when a button image is set
            if (m_ButtonImage == null) { return; }

            // Are we in button coordinates
            if (X < (Width - m_ButtonImage.Width - m_ButtonXOffsetRight) || 
                X > (Width - m_ButtonXOffsetRight))
            {
                OnButton = false;
            }
            if ((Y < m_ButtonYOffsetTop) || Y > (m_ButtonYOffsetTop + m_ButtonImage.Height))
            {
                OnButton = false;
            }

            // Changed?
            if (m_MouseOnButton != OnButton)
            {
                // Repaints only on a change, so repeated moves that stay inside or outside the
                // button don't redraw.
                m_MouseOnButton = OnButton;
                Invalidate();
            }
        }

        public bool IsMouseOnButton { get { return m_MouseOnButton; } }
    }
}
