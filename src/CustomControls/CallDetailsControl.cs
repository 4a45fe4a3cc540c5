/*
 * A Windows Forms user control that shows the details of one call in three group boxes: SIP header
 * values on the left, and transmit and receive media stacked on the right. Callers set string
 * properties. Four of them go through FormatLabelText, which cuts over-long text to the label
 * width with an ellipsis and puts the full text in a tooltip; the codec and endpoint properties
 * assign their text directly. The two reason captions start hidden, appear once a reason is set,
 * and are hidden again by Clear. OnResize runs on Load and on every Resize, and splits the width
 * between the left box and the right column while keeping the designer's gap between them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    public class CallDetailsControl : UserControl
    {
        private readonly ToolTip m_ToolTip = new ToolTip();
        /// <summary>
        /// Horizontal gap between the left box and the right column, measured once from the
        /// designer layout: 383 - (4 + 371) = 8.
        /// </summary>
        private readonly int m_XSpaceGroupBoxGroupBox;
        private IContainer components = null;
        private GroupBox GroupBoxSipInformation;
        private GroupBox GroupBoxTransmitMedia;
        private Label LabelRemoteContactValue;
        private Label LabelRemoteContactText;
        private Label LabelRemoteUAValue;
        private Label LabelRemoteUAText;
        private Label LabelFromValue;
        private Label LabelFromText;
        private Label LabelToValue;
        private Label LabelToText;
        private Label LabelReasonSipText;
        private Label LabelReasonSipValue;
        private Label LabelReasonQ850Text;
        private Label LabelReasonQ850Value;
        private Label LabelTxEndpointValue;
        private Label LabelTxEndpointText;
        private Label LabelTxCodecValue;
        private Label LabelTxCodecText;
        private GroupBox GroupBoxReceiveMedia;
        private Label LabelRxEndpointValue;
        private Label LabelRxEndpointText;
        private Label LabelRxCodecValue;
        private Label LabelRxCodecText;

        public CallDetailsControl()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because it reads the positions the designer code
            // sets.
            m_XSpaceGroupBoxGroupBox = GroupBoxTransmitMedia.Location.X -
                                       (GroupBoxSipInformation.Location.X + GroupBoxSipInformation.Width);

            // Only the captions are hidden; the value labels stay visible but show nothing until a
            // reason is set.
            LabelReasonSipText.Visible = false;
            LabelReasonQ850Text.Visible = false;
        }

        #region Getter/setters for the display labels

        public string RemoteUserAgent
        {
            get { return LabelRemoteUAValue.Text; }
            // Goes through FormatLabelText, so a value wider than the label is shortened and its
            // full text moves to the tooltip.
            set { FormatLabelText(value, LabelRemoteUAValue); }
        }

        public string RemoteContact
        {
            get { return LabelRemoteContactValue.Text; }
            set { FormatLabelText(value, LabelRemoteContactValue); }
        }

        public string FromHeader
        {
            get { return LabelFromValue.Text; }
            set { FormatLabelText(value, LabelFromValue); }
        }

        public string ToHeader
        {
            get { return LabelToValue.Text; }
            set { FormatLabelText(value, LabelToValue); }
        }

        public string ReasonSip
        {
            get { return LabelReasonSipValue.Text; }
            set
            {
                LabelReasonSipValue.Text = value;
                // Any assignment shows the caption, even an empty one, so Clear has to hide it
                // again afterwards.
                LabelReasonSipText.Visible = true;
            }
        }

        public string ReasonQ850
        {
            get { return LabelReasonQ850Value.Text; }
            set
            {
                LabelReasonQ850Value.Text = value;
                LabelReasonQ850Text.Visible = true;
            }
        }

        public string TxCodec
        {
            get { return LabelTxCodecValue.Text; }
            // Assigned directly, with no truncation or tooltip, unlike the SIP header properties.
            set { LabelTxCodecValue.Text = value; }
        }

        public string TxMediaEndpoint
        {
            get { return LabelTxEndpointValue.Text; }
            set { LabelTxEndpointValue.Text = value; }
        }

        public string RxCodec
        {
            get { return LabelRxCodecValue.Text; }
            set { LabelRxCodecValue.Text = value; }
        }

        public string RxMediaEndpoint
        {
            get { return LabelRxEndpointValue.Text; }
            set { LabelRxEndpointValue.Text = value; }
        }

        /// <summary>
        /// Clears all the display labels
        /// </summary>
        public void Clear()
        {
            RemoteUserAgent = "";
            RemoteContact = "";
            FromHeader = "";
            ToHeader = "";
            ReasonSip = "";
            // Must come after the ReasonSip assignment, because that setter has just made the
            // caption visible.
            LabelReasonSipText.Visible = false;
            ReasonQ850 = "";
            LabelReasonQ850Text.Visible = false;
            TxCodec = "";
            TxMediaEndpoint = "";
            RxCodec = "";
            RxMediaEndpoint = "";
        }

        #endregion

        #region Window event handlers

        private void OnLoad(object sender, EventArgs e)
        {
            // Applies the layout once at load, so the first display uses the real width and not
            // the designer width.
            OnResize(sender, e);
        }

        private void OnResize(object sender, EventArgs e)
        {
            var width = Width;

            var groupPosition = GroupBoxSipInformation.Location;
            // Location.Y (4) serves as the outer margin on both sides, matching the designer X of
            // 4. At width 758: (758 - 8 - 8) / 2 = 371, the designer size. Integer division drops
            // an odd pixel.
            var groupWidth = (width - groupPosition.Y*2 - m_XSpaceGroupBoxGroupBox)/2;

            GroupBoxSipInformation.Size = new Size(groupWidth, GroupBoxSipInformation.Height);
            GroupBoxTransmitMedia.Size = new Size(groupWidth, GroupBoxTransmitMedia.Height);
            GroupBoxReceiveMedia.Size = new Size(groupWidth, GroupBoxReceiveMedia.Height);

            // The right column starts at margin + box width + gap: 4 + 371 + 8 = 383. Heights and
            // Y positions are left as they are.
            GroupBoxTransmitMedia.Location = new Point(GroupBoxSipInformation.Location.Y + groupWidth +
                                                       m_XSpaceGroupBoxGroupBox,
                                                       GroupBoxTransmitMedia.Location.Y);
            GroupBoxReceiveMedia.Location = new Point(GroupBoxSipInformation.Location.Y + groupWidth +
                                                      m_XSpaceGroupBoxGroupBox,
                                                      GroupBoxReceiveMedia.Location.Y);
        }

        #endregion

        #region Necessary helper methods

        /// <summary>
        /// Measures the text with the label's font. If it fits, the text is shown as is. Otherwise
        /// characters are dropped from the end until the rest fits beside "...", and the full text
        /// goes into the tooltip. Empty text measures zero wide, so it takes the fitting branch.
        /// </summary>
        private void FormatLabelText(string Text, Label TextField)
        {
            if (TextRenderer.MeasureText(Text, TextField.Font).Width > TextField.Width)
            {
                //	Determine ellipses width.
                var ellipsisSize = TextRenderer.MeasureText("...", TextField.Font);

                //	Start off with all but the last character. We'll take it off one at a time.
                var newText = Text.Substring(0, Text.Length - 1);


                // If the label is narrower than the ellipsis itself, only "..." is shown.
                if (TextField.Width > ellipsisSize.Width)
                {
                    //	The first while condition is how we detect when to stop.
                    while (TextRenderer.MeasureText(newText, TextField.Font).Width > TextField.Width - ellipsisSize.Width &&
                           newText.Length > 0)
                    {
                        newText = newText.Substring(0, newText.Length - 1);
                    }
                    TextField.Text = newText + "...";
                }
                else
                    TextField.Text = "...";

                // The tooltip keeps the untruncated value so the user can still read it.
                m_ToolTip.SetToolTip(TextField, Text);
            }
            else
            {
                TextField.Text = Text;
                // Removes a tooltip left over from an earlier, longer value.
                m_ToolTip.SetToolTip(TextField, null);
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // The tooltip is created in a field initializer rather than through components, so
                // it is disposed here separately.
                m_ToolTip.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            GroupBoxSipInformation = new GroupBox();
            GroupBoxTransmitMedia = new GroupBox();
            GroupBoxReceiveMedia = new GroupBox();
            LabelToText = new Label();
            LabelToValue = new Label();
            LabelFromText = new Label();
            LabelFromValue = new Label();
            LabelRemoteUAText = new Label();
            LabelRemoteUAValue = new Label();
            LabelReasonSipText = new Label();
            LabelReasonSipValue = new Label();
            LabelReasonQ850Text = new Label();
            LabelReasonQ850Value = new Label();
            LabelRemoteContactValue = new Label();
            LabelRemoteContactText = new Label();
            LabelTxCodecValue = new Label();
            LabelTxCodecText = new Label();
            LabelTxEndpointValue = new Label();
            LabelTxEndpointText = new Label();
            LabelRxEndpointValue = new Label();
            LabelRxEndpointText = new Label();
            LabelRxCodecValue = new Label();
            LabelRxCodecText = new Label();
            GroupBoxSipInformation.SuspendLayout();
            GroupBoxTransmitMedia.SuspendLayout();
            GroupBoxReceiveMedia.SuspendLayout();
            SuspendLayout();
            // 
            // GroupBoxSipInformation
            // 
            GroupBoxSipInformation.Controls.Add(LabelRemoteContactValue);
            GroupBoxSipInformation.Controls.Add(LabelRemoteContactText);
            GroupBoxSipInformation.Controls.Add(LabelRemoteUAValue);
            GroupBoxSipInformation.Controls.Add(LabelRemoteUAText);
            GroupBoxSipInformation.Controls.Add(LabelFromValue);
            GroupBoxSipInformation.Controls.Add(LabelFromText);
            GroupBoxSipInformation.Controls.Add(LabelToValue);
            GroupBoxSipInformation.Controls.Add(LabelToText);
            GroupBoxSipInformation.Controls.Add(LabelReasonSipText);
            GroupBoxSipInformation.Controls.Add(LabelReasonSipValue);
            GroupBoxSipInformation.Controls.Add(LabelReasonQ850Text);
            GroupBoxSipInformation.Controls.Add(LabelReasonQ850Value);
            GroupBoxSipInformation.Location = new Point(4, 4);
            GroupBoxSipInformation.Name = "GroupBoxSipInformation";
            GroupBoxSipInformation.Size = new Size(371, 200);
            GroupBoxSipInformation.TabIndex = 0;
            GroupBoxSipInformation.TabStop = false;
            GroupBoxSipInformation.Text = "SIP Information";
            // 
            // GroupBoxTransmitMedia
            // 
            GroupBoxTransmitMedia.Controls.Add(LabelTxEndpointValue);
            GroupBoxTransmitMedia.Controls.Add(LabelTxEndpointText);
            GroupBoxTransmitMedia.Controls.Add(LabelTxCodecValue);
            GroupBoxTransmitMedia.Controls.Add(LabelTxCodecText);
            GroupBoxTransmitMedia.Location = new Point(383, 4);
            GroupBoxTransmitMedia.Name = "GroupBoxTransmitMedia";
            GroupBoxTransmitMedia.Size = new Size(371, 98);
            GroupBoxTransmitMedia.TabIndex = 1;
            GroupBoxTransmitMedia.TabStop = false;
            GroupBoxTransmitMedia.Text = "Transmit Media";
            // 
            // GroupBoxReceiveMedia
            // 
            GroupBoxReceiveMedia.Controls.Add(LabelRxEndpointValue);
            GroupBoxReceiveMedia.Controls.Add(LabelRxEndpointText);
            GroupBoxReceiveMedia.Controls.Add(LabelRxCodecValue);
            GroupBoxReceiveMedia.Controls.Add(LabelRxCodecText);
            GroupBoxReceiveMedia.Location = new Point(383, 106);
            GroupBoxReceiveMedia.Name = "GroupBoxReceiveMedia";
            GroupBoxReceiveMedia.Size = new Size(371, 98);
            GroupBoxReceiveMedia.TabIndex = 2;
            GroupBoxReceiveMedia.TabStop = false;
            GroupBoxReceiveMedia.Text = "Receive Media";
            // 
            // LabelRemoteUAText
            // 
            LabelRemoteUAText.AutoSize = true;
            LabelRemoteUAText.Location = new Point(6, 30);
            LabelRemoteUAText.Name = "LabelRemoteUAText";
            LabelRemoteUAText.Size = new Size(132, 17);
            LabelRemoteUAText.TabIndex = 0;
            LabelRemoteUAText.Text = "Remote User Agent:";
            // 
            // LabelRemoteUAValue
            // 
            LabelRemoteUAValue.Location = new Point(122, 30);
            LabelRemoteUAValue.Name = "LabelRemoteUAValue";
            LabelRemoteUAValue.Size = new Size(248, 17);
            LabelRemoteUAValue.TabIndex = 1;
            // 
            // LabelRemoteContactText
            // 
            LabelRemoteContactText.AutoSize = true;
            LabelRemoteContactText.Location = new Point(6, 58);
            LabelRemoteContactText.Name = "LabelRemoteContactText";
            LabelRemoteContactText.Size = new Size(111, 17);
            LabelRemoteContactText.TabIndex = 2;
            LabelRemoteContactText.Text = "Remote Contact:";
            // 
            // LabelRemoteContactValue
            // 
            LabelRemoteContactValue.Location = new Point(122, 58);
            LabelRemoteContactValue.Name = "LabelRemoteContactValue";
            LabelRemoteContactValue.Size = new Size(248, 17);
            LabelRemoteContactValue.TabIndex = 3;
            // 
            // LabelFromText
            // 
            LabelFromText.AutoSize = true;
            LabelFromText.Location = new Point(6, 86);
            LabelFromText.Name = "LabelFromText";
            LabelFromText.Size = new Size(111, 17);
            LabelFromText.TabIndex = 4;
            LabelFromText.Text = "From:";
            // 
            // LabelFromValue
            // 
            LabelFromValue.Location = new Point(122, 86);
            LabelFromValue.Name = "LabelFromValue";
            LabelFromValue.Size = new Size(248, 17);
            LabelFromValue.TabIndex = 5;
            // 
            // LabelToText
            // 
            LabelToText.AutoSize = true;
            LabelToText.Location = new Point(6, 114);
            LabelToText.Name = "LabelToText";
            LabelToText.Size = new Size(111, 17);
            LabelToText.TabIndex = 4;
            LabelToText.Text = "To:";
            // 
            // LabelToValue
            // 
            LabelToValue.Location = new Point(122, 114);
            LabelToValue.Name = "LabelToValue";
            LabelToValue.Size = new Size(248, 17);
            LabelToValue.TabIndex = 5;
            // 
            // LabelReasonSipText
            // 
            LabelReasonSipText.AutoSize = true;
            LabelReasonSipText.Location = new Point(6, 142);
            LabelReasonSipText.Name = "LabelReasonSipText";
            LabelReasonSipText.Size = new Size(111, 17);
            LabelReasonSipText.TabIndex = 4;
            LabelReasonSipText.Text = "Reason (SIP):";
            // 
            // LabelReasonSipValue
            // 
            LabelReasonSipValue.Location = new Point(122, 142);
            LabelReasonSipValue.Name = "LabelReasonSipValue";
            LabelReasonSipValue.Size = new Size(248, 17);
            LabelReasonSipValue.TabIndex = 5;
            // 
            // LabelReasonQ850Text
            // 
            LabelReasonQ850Text.AutoSize = true;
            LabelReasonQ850Text.Location = new Point(6, 170);
            LabelReasonQ850Text.Name = "LabelReasonQ850Text";
            LabelReasonQ850Text.Size = new Size(111, 17);
            LabelReasonQ850Text.TabIndex = 4;
            LabelReasonQ850Text.Text = "Reason (Q.850):";
            // 
            // LabelReasonQ850Value
            // 
            LabelReasonQ850Value.Location = new Point(122, 170);
            LabelReasonQ850Value.Name = "LabelReasonQ850Value";
            LabelReasonQ850Value.Size = new Size(248, 17);
            LabelReasonQ850Value.TabIndex = 5;
            // 
            // LabelTxCodecValue
            // 
            LabelTxCodecValue.Location = new Point(158, 30);
            LabelTxCodecValue.Name = "LabelTxCodecValue";
            LabelTxCodecValue.Size = new Size(200, 17);
            LabelTxCodecValue.TabIndex = 5;
            // 
            // LabelTxCodecText
            // 
            LabelTxCodecText.AutoSize = true;
            LabelTxCodecText.Location = new Point(6, 30);
            LabelTxCodecText.Name = "LabelTxCodecText";
            LabelTxCodecText.Size = new Size(50, 17);
            LabelTxCodecText.TabIndex = 4;
            LabelTxCodecText.Text = "Codec:";
            // 
            // LabelTxEndpointValue
            // 
            LabelTxEndpointValue.Location = new Point(158, 58);
            LabelTxEndpointValue.Name = "LabelTxEndpointValue";
            LabelTxEndpointValue.Size = new Size(200, 17);
            LabelTxEndpointValue.TabIndex = 7;
            // 
            // LabelTxEndpointText
            // 
            LabelTxEndpointText.AutoSize = true;
            LabelTxEndpointText.Location = new Point(6, 58);
            LabelTxEndpointText.Name = "LabelTxEndpointText";
            LabelTxEndpointText.Size = new Size(117, 17);
            LabelTxEndpointText.TabIndex = 6;
            LabelTxEndpointText.Text = "IP-Address / Port:";
            // 
            // LabelRxEndpointValue
            // 
            LabelRxEndpointValue.Location = new Point(158, 58);
            LabelRxEndpointValue.Name = "LabelRxEndpointValue";
            LabelRxEndpointValue.Size = new Size(200, 17);
            LabelRxEndpointValue.TabIndex = 11;
            // 
            // LabelRxEndpointText
            // 
            LabelRxEndpointText.AutoSize = true;
            LabelRxEndpointText.Location = new Point(6, 58);
            LabelRxEndpointText.Name = "LabelRxEndpointText";
            LabelRxEndpointText.Size = new Size(117, 17);
            LabelRxEndpointText.TabIndex = 10;
            LabelRxEndpointText.Text = "IP-Address / Port:";
            // 
            // LabelRxCodecValue
            // 
            LabelRxCodecValue.Location = new Point(158, 30);
            LabelRxCodecValue.Name = "LabelRxCodecValue";
            LabelRxCodecValue.Size = new Size(200, 17);
            LabelRxCodecValue.TabIndex = 9;
            // 
            // LabelRxCodecText
            // 
            LabelRxCodecText.AutoSize = true;
            LabelRxCodecText.Location = new Point(6, 30);
            LabelRxCodecText.Name = "LabelRxCodecText";
            LabelRxCodecText.Size = new Size(50, 17);
            LabelRxCodecText.TabIndex = 8;
            LabelRxCodecText.Text = "Codec:";
            // 
            // CallDetailsControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            Controls.Add(GroupBoxReceiveMedia);
            Controls.Add(GroupBoxTransmitMedia);
            Controls.Add(GroupBoxSipInformation);
            Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            Name = "CallDetailsControl";
            Size = new Size(758, 208);
            Resize += OnResize;
            Load += OnLoad;
            GroupBoxSipInformation.ResumeLayout(false);
            GroupBoxSipInformation.PerformLayout();
            GroupBoxTransmitMedia.ResumeLayout(false);
            GroupBoxTransmitMedia.PerformLayout();
            GroupBoxReceiveMedia.ResumeLayout(false);
            GroupBoxReceiveMedia.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
