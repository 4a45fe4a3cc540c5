using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// This class (stands for Ribbon form item) is used to store form items for ribbon item in design-time. It
    /// contents all possible properties which could need for all possible form item types
    /// (e.g. label, texbox etc.). This class is for designer/serializing use only and isn't
    /// directly placed on ribbon control.
    /// </summary>
    public class RibbonFormItem
    {
        #region Enums
        /// <summary>
        /// Values are stored by ordinal in designer-generated code, so new members must be appended
        /// at the end; reordering would change what existing serialized forms load as.
        /// </summary>
        public enum FormControlType
        { 
            Label,  // !!! Do not change order! Serialization compatibilty problem
            TextBox,// !!! Do not change order! Serialization compatibilty problem
        }
        #endregion

        #region Public members
        #region Properties

        /// <summary>
        /// Shown in the property grid and written into designer code, like the other visible
        /// properties below.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Design")]
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance")]
        public string Text
        {
            get { return m_Text; }
            set 
            { 
                // Setting the text also resets the last notified value, so a later TextBoxChanged
                // carrying this same text is treated as a repeat and not forwarded.
                m_Text = value;
                m_LastNotifyText = value;
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance")]
        public string TextBoxEmptyText
        {
            get { return m_TextBoxEmptyText; }
            set { m_TextBoxEmptyText = value; }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance")]
        public FormControlType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance")]
        public Font Font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance")]
        public HorizontalAlignment TextAlign
        {
            get { return m_TextAlign; }
            set { m_TextAlign = value; }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Layout")]
        public Point Location
        {
            get { return m_Location; }
            set { m_Location = value; }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Layout")]
        public Size Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }



        /// <summary>
        /// Reference to creted corressponding control based on this item. 
        /// Wqhy is it here? Because it is neccessary to know to which control
        /// is corressponding this item when item is selected and this object
        /// won't be selectable at all.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control Control { get { return m_Control; } set { m_Control = value; } }

        /// <summary>
        /// This property is designated for mouse over purposes only so it has no effect on
        /// designer. (i.e. it's not serialized)
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Focus { get { return m_Focus; } set { m_Focus = value; } }

        /// <summary>
        /// Wanna know, what is happening with text in the textbox control? Yes you really wanna
        /// but you are not allowed to do this. Why? Because event are not serialized with designer code.
        /// Okay, okay... You promise not to call this event? Well, okay then.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RibbonControl.RibbonTextBoxChangedEvent TextBoxChangedEvent
        {
            // Write-only: the designer hands over one delegate, and assignment replaces any
            // earlier handler rather than adding to it.
            set { m_TextBoxChanged = value; }
        }

        /// <summary>
        /// This property does directly effect the corresponding control's ForeColor propertyt. Those
        /// change will be also notified to the designer and writen back to the source code.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color ForegroundColor {
            get { return m_ForegroundColor; }
            set { m_ForegroundColor = value; }
        }

        /// <summary>
        /// This property does directly effect the corresponding item's Enabled propertyt. Those
        /// change will be also notified to the designer and writen back to the source code.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Enabled {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Highlight
        {
            // Highlighting tints the bound control light blue and restores its saved back color
            // when cleared.
            get { return m_Highlight; }
            set 
            {
                // With no control bound only the flag is stored; nothing is saved or recolored.
                if (m_Control != null)
                {
                    // Save original backgroud color
                    if (!m_Highlight)
                        m_SavedBackgroundColor = this.Control.BackColor;

                    // The color is saved only on a false-to-true change, so setting true twice
                    // keeps the original color instead of saving the light blue.
                    this.Control.BackColor = value ? Color.LightBlue : m_SavedBackgroundColor;
                }
                m_Highlight = value; 
            }
        }
        #endregion
        #region Constructor
        public RibbonFormItem()
        {
        }
        #endregion
        #region Events
        /// <summary>
        /// This event is called when some control has sent change event. When called, it forwardes the call
        /// to the registered event handler(via RibbonControl instance on the designer) and after that it 
        /// tries to notify the designer about the property changed. This way the innitial source code for 
        /// ribbon control will be actualized and those changed text of the item will be serialized to the 
        /// ribbon itself.
        /// </summary>
        public void OnTextBoxChanged(object sender, RibbonControlTextBoxEventArgs e)
        {
            // m_LastNotifyText starts as an empty string and is never set to null by this class,
            // but Text accepts null, and Equals would then throw; e.Text may be null, which
            // compares as not equal.
            if(!m_LastNotifyText.Equals(e.Text)) // Filter repeating notifications with same value
                if(m_TextBoxChanged != null)
                    m_TextBoxChanged(sender, e);

            // Updated even when no handler is registered, so the repeat filter tracks what the
            // textbox last reported.
            m_LastNotifyText = e.Text;
        }

        #endregion
        #endregion
        #region Private members
        #region Properties
        RibbonFormItem.FormControlType m_Type;
        private string m_Name = "";
        private string m_Text = "";
        private string m_TextBoxEmptyText = "";
        private string m_LastNotifyText = "";
        private Point m_Location = new Point(0, 0);
        /// <summary>
        /// Default size of one text line at the default 9 pt font.
        /// </summary>
        private Size m_Size = new Size(100, 13);
        private Control m_Control;
        private HorizontalAlignment m_TextAlign;
        private bool m_Focus;
        private Color m_ForegroundColor;
        /// <summary>
        /// Each instance creates its own Font object.
        /// </summary>
        private Font m_Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        private bool m_Enabled = true;
        private bool m_Highlight = false;
        private System.Drawing.Color m_SavedBackgroundColor;
        #endregion
        #region Events
        /// <summary>
        /// Event which is called when user typed something in the textbox control. It's here 
        /// because it is necessary to give the delegate to the designer for serialization of
        /// change event's source code.
        /// </summary>
        private event RibbonControl.RibbonTextBoxChangedEvent m_TextBoxChanged;
        #endregion
        #endregion
    }
}
