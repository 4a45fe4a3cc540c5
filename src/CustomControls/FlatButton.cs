/*
 * A borderless flat button with a selectable highlight colour, and a way to swap its image and
 * text for a while and later put the first ones back. Selected saves the current background only
 * while unselected, so repeated selection keeps the original colour. SetLayout records the image
 * and text once, on its first call, and RestoreLayout returns to them; before any SetLayout call,
 * RestoreLayout does nothing.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace CustomControls
{
    class FlatButton : Button
    {
        Container components;
        Color m_SelectedBackground = Color.LightBlue;
        bool m_Selected;
        Color m_UnselectedBackground;
        bool m_bInitialValuesStored = false;
        Image m_InitialImage;
        string m_InitialText;

        public FlatButton()
        {
            InitializeComponent();

            this.BackgroundImageLayout = ImageLayout.None;
            FlatAppearance.BorderSize = 0;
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

        /// <summary>
        /// Change appearance to reflect selection
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Selected
        {
            get
            {
                return m_Selected;
            }
            set
            {
                // Skipped while selected, so setting true twice still restores the colour seen
                // before the first selection.
                if (!m_Selected) { m_UnselectedBackground = BackColor; }
                BackColor = value ? m_SelectedBackground : m_UnselectedBackground;
                m_Selected = value;
            }
        }

        public void SetLayout(Image ButtonImage, string ButtonText)
        {
            // Only the first call records, so later SetLayout calls never overwrite the values
            // RestoreLayout returns to.
            if (!m_bInitialValuesStored)
            {
                m_bInitialValuesStored = true;
                m_InitialImage = this.Image;
                m_InitialText = this.Text;
            }
            this.Image = ButtonImage;
            this.Text = ButtonText;
        }

        public void RestoreLayout()
        {
            if (m_bInitialValuesStored)
            {
                this.Image = m_InitialImage;
                this.Text = m_InitialText;
            }
        }
    }
}
