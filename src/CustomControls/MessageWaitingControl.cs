/*
 * Collects a destination number, a message server number, a provided number and a message count,
 * and offers activate and deactivate buttons that raise the matching public events. Clicking a
 * button that has a subscriber marks it Selected and disables the other; that lock lasts until the
 * owner sets OperationFinished to true or assigns Supported. The destination text box gates both
 * buttons through OnDestinationNumberTextChanged, which runs on load, on every edit and when
 * Supported is turned on. Entering any input or button clears the result image and text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using XTest.Properties;

namespace CustomControls
{
    public class MessageWaitingControl : UserControl
    {
        public MessageWaitingControl()
        {
            InitializeComponent();
        }

        public string DestinationNumber
        {
            get { return TextBoxDestinationNumber.Text; }
        }
        public string MessageServerNumber
        {
            get { return TextBoxMessageServerNumber.Text; }
        }
        public string ProvidedNumber
        {
            get { return TextBoxProvidedNumber.Text; }
        }
        public uint MessageCount
        {
            // The designer sets Minimum and Value to 1, so the cast to uint receives a positive
            // value.
            get { return (uint)NumericUpDownMessageCount.Value; }
        }

        /// <summary>
        /// Forwards subscriptions to the private m_ActivateHandler, which OnButtonActivate raises.
        /// </summary>
        public event EventHandler ActivateHandler
        {
            add { m_ActivateHandler += value; }
            remove { m_ActivateHandler -= value; }
        }
        private event EventHandler m_ActivateHandler;
        private void OnButtonActivate(object sender, EventArgs e)
        {
            // Without a subscriber the click changes nothing. With one, the activate button is
            // marked pending and deactivate is disabled before the handlers run, so a handler
            // reading ActivatePending sees true.
            if (m_ActivateHandler != null)
            {
                ButtonActivate.Selected = true;
                ButtonDeactivate.Enabled = false;
                m_ActivateHandler.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler DeactivateHandler
        {
            add { m_DeactivateHandler += value; }
            remove { m_DeactivateHandler -= value; }
        }
        private event EventHandler m_DeactivateHandler;
        private void OnButtonDeactivate(object sender, EventArgs e)
        {
            if (m_DeactivateHandler != null)
            {
                // Mirror of OnButtonActivate: marks deactivate as pending and disables activate
                // before raising the event.
                ButtonDeactivate.Selected = true;
                ButtonActivate.Enabled = false;
                m_DeactivateHandler.Invoke(this, EventArgs.Empty);
            }
        }

        public Image ResultImage
        {
            get { return ImageResult.Image; }
            set { ImageResult.Image = value; }
        }
        public string ResultText
        {
            get { return LabelResult.Text; }
            set { LabelResult.Text = value; }
        }

        public bool OperationFinished
        {
            // The getter always returns false; only assigning true has an effect, clearing both
            // Selected flags and re-enabling both buttons regardless of the destination text.
            get { return false; }
            set 
            {
                if(value)
                {
                    ButtonActivate.Selected = false;
                    ButtonActivate.Enabled = true;

                    ButtonDeactivate.Selected = false;
                    ButtonDeactivate.Enabled = true;
                }
            }
        }

        public bool ActivatePending
        {
            // True from an activate click until OperationFinished or Supported clears the flag.
            get { return ButtonActivate.Selected; }
        }

        /// <summary>
        /// Both buttons are enabled only while the destination number is non-empty, and the one
        /// locked by a pending operation stays disabled.
        /// </summary>
        private void OnDestinationNumberTextChanged(object sender, EventArgs e)
        {
            ButtonActivate.Enabled = !TextBoxDestinationNumber.Text.Equals("") && !ButtonDeactivate.Selected;
            ButtonDeactivate.Enabled = !TextBoxDestinationNumber.Text.Equals("") && !ButtonActivate.Selected;
        }

        public bool Supported
        {
            get { return TextBoxDestinationNumber.Enabled; }
            set 
            {
                TextBoxDestinationNumber.Enabled = value;
                TextBoxMessageServerNumber.Enabled = value;
                TextBoxProvidedNumber.Enabled = value;
                NumericUpDownMessageCount.Enabled = value;

                // Clearing both Selected flags first lets the text-changed check enable the
                // buttons purely from the destination text; when turned off, all inputs and both
                // buttons are disabled.
                ButtonActivate.Selected = false;
                ButtonDeactivate.Selected = false;

                if (value)
                {
                    OnDestinationNumberTextChanged(TextBoxDestinationNumber, EventArgs.Empty);
                }
                else
                {
                    ButtonActivate.Enabled = value;
                    ButtonDeactivate.Enabled = value;
                }
            }
        }

        private void OnLoad(object sender, EventArgs e)
        {
            // Applies the initial button state, which disables both buttons while the destination
            // box is empty.
            OnDestinationNumberTextChanged(TextBoxDestinationNumber, EventArgs.Empty);
        }

        private void OnClearResult(object sender, EventArgs e)
        {
            // Wired to the Enter event of every input and both buttons, so the previous outcome
            // disappears as soon as the user moves to another field or action.
            ResultText = "";
            ResultImage = null;
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelDestinationNumber = new System.Windows.Forms.Label();
            this.TextBoxDestinationNumber = new System.Windows.Forms.TextBox();
            this.LabelAmountOfMessages = new System.Windows.Forms.Label();
            this.NumericUpDownMessageCount = new System.Windows.Forms.NumericUpDown();
            this.TextBoxMessageServerNumber = new System.Windows.Forms.TextBox();
            this.LabelMessageServerNumber = new System.Windows.Forms.Label();
            this.TextBoxProvidedNumber = new System.Windows.Forms.TextBox();
            this.LabelProvidedNumber = new System.Windows.Forms.Label();
            this.ImageResult = new System.Windows.Forms.PictureBox();
            this.LabelResult = new System.Windows.Forms.Label();
            this.ButtonActivate = new DialPadButton();
            this.ButtonDeactivate = new DialPadButton();
            ((System.ComponentModel.ISupportInitialize)this.NumericUpDownMessageCount).BeginInit();
            this.SuspendLayout();
            // 
            // LabelDestinationNumber
            // 
            this.LabelDestinationNumber.AutoSize = true;
            this.LabelDestinationNumber.ForeColor = System.Drawing.Color.Gray;
            this.LabelDestinationNumber.Location = new System.Drawing.Point(0, 16);
            this.LabelDestinationNumber.Name = "LabelDestinationNumber";
            this.LabelDestinationNumber.Size = new System.Drawing.Size(133, 13);
            this.LabelDestinationNumber.TabIndex = 0;
            this.LabelDestinationNumber.Text = "Destination Number";
            // 
            // TextBoxDestinationNumber
            // 
            this.TextBoxDestinationNumber.Location = new System.Drawing.Point(2, 36);
            this.TextBoxDestinationNumber.Name = "TextBoxDestinationNumber";
            this.TextBoxDestinationNumber.Size = new System.Drawing.Size(190, 21);
            this.TextBoxDestinationNumber.TabIndex = 1;
            this.TextBoxDestinationNumber.TextChanged += new System.EventHandler(this.OnDestinationNumberTextChanged);
            this.TextBoxDestinationNumber.Enter += new System.EventHandler(this.OnClearResult);
            // 
            // LabelAmountOfMessages
            // 
            this.LabelAmountOfMessages.AutoSize = true;
            this.LabelAmountOfMessages.ForeColor = System.Drawing.Color.Gray;
            this.LabelAmountOfMessages.Location = new System.Drawing.Point(0, 78);
            this.LabelAmountOfMessages.Name = "LabelAmountOfMessages";
            this.LabelAmountOfMessages.Size = new System.Drawing.Size(100, 13);
            this.LabelAmountOfMessages.TabIndex = 2;
            this.LabelAmountOfMessages.Text = "Amount of Messages";
            // 
            // NumericUpDownMessageCount
            // 
            this.NumericUpDownMessageCount.Enter += new System.EventHandler(this.OnClearResult);
            this.NumericUpDownMessageCount.Location = new System.Drawing.Point(2, 98);
            this.NumericUpDownMessageCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NumericUpDownMessageCount.Name = "NumericUpDownMessageCount";
            this.NumericUpDownMessageCount.Size = new System.Drawing.Size(120, 21);
            this.NumericUpDownMessageCount.TabIndex = 3;
            this.NumericUpDownMessageCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // LabelMessageServerNumber
            // 
            this.LabelMessageServerNumber.AutoSize = true;
            this.LabelMessageServerNumber.ForeColor = System.Drawing.Color.Gray;
            this.LabelMessageServerNumber.Location = new System.Drawing.Point(280, 16);
            this.LabelMessageServerNumber.Name = "LabelMessageServerNumber";
            this.LabelMessageServerNumber.Size = new System.Drawing.Size(160, 13);
            this.LabelMessageServerNumber.TabIndex = 4;
            this.LabelMessageServerNumber.Text = "Message Server Number";
            // 
            // TextBoxMessageServerNumber
            // 
            this.TextBoxMessageServerNumber.Location = new System.Drawing.Point(282, 36);
            this.TextBoxMessageServerNumber.Name = "TextBoxMessageServerNumber";
            this.TextBoxMessageServerNumber.Size = new System.Drawing.Size(190, 21);
            this.TextBoxMessageServerNumber.TabIndex = 5;
            this.TextBoxMessageServerNumber.Enter += new System.EventHandler(this.OnClearResult);
            // 
            // LabelProvidedNumber
            // 
            this.LabelProvidedNumber.AutoSize = true;
            this.LabelProvidedNumber.ForeColor = System.Drawing.Color.Gray;
            this.LabelProvidedNumber.Location = new System.Drawing.Point(280, 78);
            this.LabelProvidedNumber.Name = "LabelProvidedNumber";
            this.LabelProvidedNumber.Size = new System.Drawing.Size(117, 13);
            this.LabelProvidedNumber.TabIndex = 6;
            this.LabelProvidedNumber.Text = "Provided Number";
            // 
            // TextBoxProvidedNumber
            // 
            this.TextBoxProvidedNumber.Location = new System.Drawing.Point(282, 98);
            this.TextBoxProvidedNumber.Name = "TextBoxProvidedNumber";
            this.TextBoxProvidedNumber.Size = new System.Drawing.Size(190, 21);
            this.TextBoxProvidedNumber.TabIndex = 7;
            this.TextBoxProvidedNumber.Enter += new System.EventHandler(this.OnClearResult);
            // 
            // ImageResult
            // 
            this.ImageResult.Location = new System.Drawing.Point(2, 133);
            this.ImageResult.Name = "ImageResult";
            this.ImageResult.Size = new System.Drawing.Size(16, 16);
            this.ImageResult.TabIndex = 0;
            this.ImageResult.TabStop = false;
            // 
            // LabelResult
            // 
            this.LabelResult.AutoSize = true;
            this.LabelResult.ForeColor = System.Drawing.Color.Black;
            this.LabelResult.Location = new System.Drawing.Point(22, 135);
            this.LabelResult.Name = "LabelResult";
            this.LabelResult.Size = new System.Drawing.Size(117, 13);
            this.LabelResult.TabIndex = 6;
            this.LabelResult.Text = "";
            // 
            // ButtonActivate
            // 
            this.ButtonActivate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ButtonActivate.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ButtonActivate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonActivate.Image = global::XTest.Properties.Resources.MwiActivate;
            this.ButtonActivate.Location = new System.Drawing.Point(0, 167);
            this.ButtonActivate.Name = "ButtonActivate";
            this.ButtonActivate.Size = new System.Drawing.Size(180, 30);
            this.ButtonActivate.TabIndex = 8;
            this.ButtonActivate.UseVisualStyleBackColor = true;
            this.ButtonActivate.Click += new System.EventHandler(this.OnButtonActivate);
            this.ButtonActivate.Enter += new System.EventHandler(this.OnClearResult);
            // 
            // ButtonDeactivate
            // 
            this.ButtonDeactivate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ButtonDeactivate.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ButtonDeactivate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonDeactivate.Image = global::XTest.Properties.Resources.MwiDeactivate;
            this.ButtonDeactivate.Location = new System.Drawing.Point(180, 167);
            this.ButtonDeactivate.Name = "ButtonDeactivate";
            this.ButtonDeactivate.Size = new System.Drawing.Size(180, 30);
            this.ButtonDeactivate.TabIndex = 9;
            this.ButtonDeactivate.UseVisualStyleBackColor = true;
            this.ButtonDeactivate.Click += new System.EventHandler(this.OnButtonDeactivate);
            this.ButtonDeactivate.Enter += new System.EventHandler(this.OnClearResult);
            // 
            // MessageWaitingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.ButtonDeactivate);
            this.Controls.Add(this.ButtonActivate);
            this.Controls.Add(this.ImageResult);
            this.Controls.Add(this.LabelResult);
            this.Controls.Add(this.TextBoxProvidedNumber);
            this.Controls.Add(this.LabelProvidedNumber);
            this.Controls.Add(this.TextBoxMessageServerNumber);
            this.Controls.Add(this.LabelMessageServerNumber);
            this.Controls.Add(this.NumericUpDownMessageCount);
            this.Controls.Add(this.LabelAmountOfMessages);
            this.Controls.Add(this.TextBoxDestinationNumber);
            this.Controls.Add(this.LabelDestinationNumber);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "MessageWaitingControl";
            this.Size = new System.Drawing.Size(655, 247);
            this.Load += new System.EventHandler(this.OnLoad);
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownMessageCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label LabelDestinationNumber;
        private System.Windows.Forms.TextBox TextBoxDestinationNumber;
        private System.Windows.Forms.Label LabelAmountOfMessages;
        private System.Windows.Forms.NumericUpDown NumericUpDownMessageCount;
        private System.Windows.Forms.TextBox TextBoxMessageServerNumber;
        private System.Windows.Forms.Label LabelMessageServerNumber;
        private System.Windows.Forms.TextBox TextBoxProvidedNumber;
        private System.Windows.Forms.Label LabelProvidedNumber;
        private System.Windows.Forms.PictureBox ImageResult;
        private System.Windows.Forms.Label LabelResult;
        private DialPadButton ButtonActivate;
        private DialPadButton ButtonDeactivate;

        #endregion
    }
}
