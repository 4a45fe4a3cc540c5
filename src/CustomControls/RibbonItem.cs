using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;

namespace CustomControls
{
	/// <summary>
	/// Ribbon item stands for a little picture element on the ribbon. For example
	/// red triangle used for turnig on/off the recording. This item contents 
	/// shortcut if the item is clicked and also can contents menu items which
	/// will be displayed on the especialy placed ribbon button wit identical
	/// picture. Please note, for ribbon bar there should be the same instance
	/// of this object, thus just this instance can contain the linked menu
	/// items.
	/// </summary>
	public class RibbonItem
	{
		/// <summary>
		/// Stored by ordinal in designer code; append new members only, never reorder or insert.
		/// </summary>
		public enum ControlType
		{
			Button, // !!! Do not change order! Serialization compatibilty problem
			ButtonDropDownList, // !!! Do not change order! Serialization compatibilty problem
			Image, // !!! Do not change order! Serialization compatibilty problem
			Form, // !!! Do not change order! Serialization compatibilty problem
		}

		private ControlType m_Type;
		private string m_Text = "";
		private string m_ToolTipText = "";
		private System.Drawing.Image m_Image = null;
		private int m_Width = 50;
		private int m_Height = 50;
		private string m_Name = "";
		private bool m_Enabled = true;
		private Font m_Font = new Font( "Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );

        /// <summary>
        /// Holds the linked menu items; the list is created once and exposed read-only, so callers
        /// change its contents, not the reference.
        /// </summary>
        private System.Collections.ArrayList m_MenuItems = new System.Collections.ArrayList();
		/// <summary>
		/// Starts as an empty array rather than null, so code can iterate without a null check; the
		/// setter can still store null.
		/// </summary>
		private RibbonFormItem[] m_FormItems = new RibbonFormItem[0];

        #region Public members
		#region Properties
        /// <summary>
        /// Text, which is displayed in the corresponding button control on the ribbon bar.
        /// </summary>
		[Category( "Appearance" )]
		public String ButtonText
		{
			get { return m_Text; }
			set { m_Text = value; }
        }

        /// <summary>
        /// Tool tip text of the corresponding button control on the ribbon bar.
        /// </summary>
        [Category("Appearance")]
        public String ToolTipText
        {
            get { return m_ToolTipText; }
            set { m_ToolTipText = value; }
        }

        /// <summary>
        /// What type of control should be placed on the ribbon.
        /// </summary>
        [Category("Appearance")]
        public ControlType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        /// <summary>
        /// Image, which is displayed in the corresponding button control on the ribbon bar.
        /// </summary>
		[Category( "Appearance" )]
		public Image Image
		{
			get { return m_Image; }
			set { m_Image = value; }
        }

        /// <summary>
        /// With of the control on the ribbon bar.
        /// </summary>
		[Category( "Appearance" )]
		public Int32 Width
		{
			get { return m_Width; }
			set { m_Width = value; }
        }
        /// <summary>
        /// Height of the control on the ribbon bar.
        /// </summary>
		[Category( "Appearance" )]
		public Int32 Height
		{
			get { return m_Height; }
			set { m_Height = value; }
        }

        /// <summary>
        /// Font of the item.
        /// </summary>
        [Category("Appearance")]
        public Font Font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        /// <summary>
        /// Form items are used when Type is Form; for other types the array is expected to stay
        /// empty.
        /// </summary>
        [Category("Data")]
        public RibbonFormItem[] FormItems
        {
            get { return m_FormItems; }
            set { m_FormItems = value; }
        }

        [Category("Design")]
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control Control
        {
            get { return m_Control; }
            // If the item was highlighted before a control was bound, the new control takes the
            // saved-color-and-tint step immediately, so highlight state survives re-creating the
            // control.
            set
            {
                m_Control = value;
                if (m_Highlight)
                {
                    // This overwrites any saved color from a previous control, so the restore on
                    // unhighlight uses the new control's own color.
                    m_SavedBackgroundColor = this.Control.BackColor;
                    this.Control.BackColor = Color.LightBlue;
                }
            }
        }

        /// <summary>
        /// To be notified when the button is clicked, handle this event.
        /// </summary>
		[EditorBrowsable( EditorBrowsableState.Never ), Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public RibbonControl.RibbonButtonClickEvent ButtonClick
		{
			// Write-only and replaces the previous handler; ButtonMenuEvent below follows the same
			// rule.
			set { m_ButtonClicked = value; }
		}

        /// <summary>
        /// To be notified when menu item is clicked, handle this event.
        /// </summary>
		[EditorBrowsable( EditorBrowsableState.Never ), Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public RibbonControl.RibbonButtonMenuEvent ButtonMenuEvent
		{
			set { m_ButtonMenuEvent = value; }
        }

        /// <summary>
        /// Is button enabled or disabled.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>
        /// Design time highlight.
        /// </summary>
		[Browsable( false )]
		[System.ComponentModel.DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool Highlight
		{
			get { return m_Highlight; }
			set 
            {
                // Same save-once rule as RibbonFormItem.Highlight: the original color is captured
                // only on the false-to-true change.
                if(m_Control != null)
                {
                    // Save original color
                    if (!m_Highlight)
                        m_SavedBackgroundColor = this.Control.BackColor;

                    this.Control.BackColor = value ? Color.LightBlue : m_SavedBackgroundColor;
                }
                m_Highlight = value; 
            }
        }

        /// <summary>
        /// Returns the list of assigned menu items for the button item.
        /// </summary>
		[Browsable( false )]
		[System.ComponentModel.DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ArrayList MenuItems
		{
			get { return m_MenuItems; }
		}
		#endregion
		#region Events
        /// <summary>
        /// Call this function, when the button was clicked on the parent control, it will
        /// than handle the event and notify all registered subscribers.
        /// </summary>
		public void OnButtonClick( object sender, EventArgs e )
		{
			// Both raisers do nothing when no handler is assigned.
			if ( m_ButtonClicked != null )
				m_ButtonClicked( sender, e );
        }

        /// <summary>
        /// Call this function, when the menu-item was clicked on the parent control, it will
        /// than handle the event and notify all registered subscribers.
        /// </summary>
		public void OnButtonMenuItem( object sender, RibbonControlButtonMenuEventArgs e )
		{
			if ( m_ButtonMenuEvent != null )
				m_ButtonMenuEvent( sender, e );
		}
		#endregion
        #endregion
        #region Private members
        #region Properties
        private event RibbonControl.RibbonButtonClickEvent m_ButtonClicked;
		private event RibbonControl.RibbonButtonMenuEvent m_ButtonMenuEvent;
		private Control m_Control = null;
		private bool m_Highlight = false;
		private Color m_SavedBackgroundColor;
        #endregion
        #region Construcor
        public RibbonItem()
        {
        }
        #endregion
        #endregion
    }
}
