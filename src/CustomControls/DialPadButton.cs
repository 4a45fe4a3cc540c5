/*
 * A flat dial-pad button that shows a highlight colour either while marked selected or for a short
 * flash started by Animate. Selected and Animate share one saved background field, written only
 * while the button is unselected, so the colour from before any highlight is the one put back. The
 * flash uses a timer created on the first Animate call; its tick restores the saved colour unless
 * the button was selected meanwhile, then stops.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace CustomControls
{
    class DialPadButton : Button
    {
        Container components;
        Color m_SelectedBackground = Color.LightBlue;
        bool m_Selected;
        Color m_UnselectedBackground;
        Timer m_Timer;

        public DialPadButton()
        {
            InitializeComponent();

            this.BackgroundImageLayout = ImageLayout.None;
            FlatAppearance.BorderSize = 1;
            // Replaces the border colour that InitializeComponent copied from BackColor, so the
            // border is light blue.
            FlatAppearance.BorderColor = Color.LightBlue;
            this.FlatStyle = FlatStyle.Flat;
            this.UseVisualStyleBackColor = true;
        }

        void InitializeComponent()
        {
            this.components = new Container();
            this.FlatAppearance.BorderColor = this.BackColor;
        }

        protected override bool ShowFocusCues
        {
            get
            {
                return false;
            }
        }

        protected override bool ShowKeyboardCues
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Fires once per Animate call, because it stops the timer on its first tick.
        /// </summary>
        void OnTimer(object sender, EventArgs e)
        {
            // Fade
            if (!m_Selected) { BackColor = m_UnselectedBackground; }
            m_Timer.Stop();
        }

        /// <summary>
        /// Change appearance to reflect selection
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Selected
        {
            get { return m_Selected; 
            }
            set 
            {
                // Saving only while unselected keeps a second Selected = true from storing the
                // highlight colour as the one to return to.
                if (!m_Selected) { m_UnselectedBackground = BackColor; }
                BackColor = value ? m_SelectedBackground : m_UnselectedBackground;
                m_Selected = value;
            }
        }
        public void Animate(int Milliseconds)
        {
            if (m_Timer == null)
            {
                m_Timer = new Timer();
                m_Timer.Tick += new EventHandler(OnTimer);
                m_Timer.Enabled = false;
            }
            // Same rule as Selected: if already selected, keep the colour saved before selection.
            // While a flash still shows, keep the colour saved before that flash.
            if (!m_Selected && !m_Timer.Enabled) { m_UnselectedBackground = BackColor; }

            // Stopping first restarts the countdown, so calling Animate again during a flash
            // lengthens it from now.
            m_Timer.Stop();
            m_Timer.Interval = Milliseconds;
            BackColor = m_SelectedBackground;
            m_Timer.Start();
        }
    }
}
