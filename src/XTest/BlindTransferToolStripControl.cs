using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace XTest
{
    /// <summary>
    /// This toolstrip control is used to provide dialpad-like interface for blind 
    /// transfer functionality. On the top of this dialpad there is the textbox
    /// which illustrates the entered phone number. The backspace button serves to 
    /// delete the digits from the right side and the button 'Blind transfer' will
    /// initiate the call.
    /// </summary>
    class BlindTransferToolStripControl : ToolStripControlHost
    {
        #region Public members
        #region Properties
        /// <summary>
        /// Write-only in effect: values are passed on to the dial pad, and the getter always
        /// returns a new empty list, not the stored numbers.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> RecentNumbers
        {
            get 
            {
                return new List<string>(); // Clean list hardcoded. Obviously doesn't contents any items.
            }
            set 
            {
                m_TransferDestination.RecentNumbers = value;
            }
        }
        #endregion
        #region Constructor
        public BlindTransferToolStripControl()
            : base(new Panel())
        {
            // The hosted control is the Panel passed to the base constructor, so the cast always
            // succeeds here.
            m_ControlPanel = Control as Panel;

            m_TransferDestination = new DialPad();
            m_TransferDestination.ActionType = DialPad.ActionMode.Transfer;
            m_TransferDestination.BackColor = System.Drawing.SystemColors.Window;
            // A 1 px offset inside the panel leaves a border; the panel is sized to the pad plus 2
            // px on each axis to match.
            m_TransferDestination.Location = new System.Drawing.Point(1, 1);
            m_TransferDestination.TransferButtonClicked += new EventHandler( OnButtonTransferClicked );

            m_ControlPanel.Size = new System.Drawing.Size(m_TransferDestination.Width + 2, m_TransferDestination.Height + 2);
            // The minimum size stops the host from shrinking the panel and clipping the dial pad.
            m_ControlPanel.MinimumSize = m_ControlPanel.Size;
            m_ControlPanel.Controls.Add(m_TransferDestination);
        }
        #endregion
        #region Events
        /// <summary>
        /// Will be called after 'blind transfer' button has been pressed.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public event NumberEventHandler TransferButtonClicked
        {
            // A custom event wrapper that forwards subscriptions to the private
            // m_TransferClickedHandler.
            add { m_TransferClickedHandler += value; }
            remove { m_TransferClickedHandler -= value; }
        }
        private void OnButtonTransferClicked(object sender, EventArgs e)
        {
            // The dial pad's number is read at click time, and the event is raised with this
            // control as sender rather than the dial pad.
            if (m_TransferClickedHandler != null)
                m_TransferClickedHandler(this, new NumberEventArgs(m_TransferDestination.Number));
        }
        #endregion
        #endregion
        #region Private members
        #region Properties
        private Panel m_ControlPanel = null;
        private DialPad m_TransferDestination = null;
        #endregion
        #region Events
        private event NumberEventHandler m_TransferClickedHandler;
        #endregion
        #endregion
    }
}
