/*
 * Shows an offered call and turns button clicks into events for its owner. The owner writes the
 * numbers and names into the labels and the recent numbers into the dial pad, then subscribes to
 * the three action events. Answer and Decline are passed on straight away. Redirect takes two
 * steps: the Redirect button first expands the pad through ExpandRedirect, and then only the pad's
 * own redirect button raises RedirectButtonClicked. The owner then reads RedirectNumber from the
 * pad.
 */
namespace XTest
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using CustomControls;

    /// <summary>
    /// Answer panel laid over the call dialog's communication page while a call is offered. It
    /// shows the calling and called number and name, and offers Answer, Decline and an expandable
    /// Redirect input: a dial pad in redirect mode with the recent numbers.
    /// </summary>
    internal class IncomingCallDialog : UserControl
    {
        private Label LabelCallingCaption;
        private Label LabelCallingNumber;
        private Label LabelCallingName;
        private Label LabelCalledCaption;
        private Label LabelCalledNumber;
        private Label LabelCalledName;
        private FlatButton ButtonAnswer;
        private FlatButton ButtonDecline;
        private FlatButton ButtonRedirect;
        /// <summary>
        /// Starts hidden. ExpandRedirect keeps its visibility equal to ButtonRedirect.Selected,
        /// which the toggle handler reads as the current state.
        /// </summary>
        private DialPad RedirectPad;

        public IncomingCallDialog()
        {
            this.InitializeComponent();
        }

        #region Component layout
        /// <summary>
        /// Must run before any property setter, because the setters write straight into these
        /// labels and this pad. The number and name labels get no text here, so they stay empty
        /// until the owner sets them.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelCallingCaption = new Label();
            this.LabelCallingNumber = new Label();
            this.LabelCallingName = new Label();
            this.LabelCalledCaption = new Label();
            this.LabelCalledNumber = new Label();
            this.LabelCalledName = new Label();
            this.ButtonAnswer = new FlatButton();
            this.ButtonDecline = new FlatButton();
            this.ButtonRedirect = new FlatButton();
            this.RedirectPad = new DialPad();
            this.SuspendLayout();
            // 
            // LabelCallingCaption
            // 
            this.LabelCallingCaption.AutoSize = true;
            this.LabelCallingCaption.Location = new Point(20, 16);
            this.LabelCallingCaption.Name = "LabelCallingCaption";
            this.LabelCallingCaption.Text = "Incoming call from";
            // 
            // LabelCallingNumber
            // 
            this.LabelCallingNumber.AutoSize = true;
            this.LabelCallingNumber.Font = new Font("Segoe UI", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.LabelCallingNumber.Location = new Point(20, 34);
            this.LabelCallingNumber.Name = "LabelCallingNumber";
            // 
            // LabelCallingName
            // 
            this.LabelCallingName.AutoSize = true;
            this.LabelCallingName.Location = new Point(20, 64);
            this.LabelCallingName.Name = "LabelCallingName";
            // 
            // LabelCalledCaption
            // 
            this.LabelCalledCaption.AutoSize = true;
            this.LabelCalledCaption.Location = new Point(20, 100);
            this.LabelCalledCaption.Name = "LabelCalledCaption";
            this.LabelCalledCaption.Text = "to";
            // 
            // LabelCalledNumber
            // 
            this.LabelCalledNumber.AutoSize = true;
            this.LabelCalledNumber.Font = new Font("Segoe UI", 11F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.LabelCalledNumber.Location = new Point(20, 118);
            this.LabelCalledNumber.Name = "LabelCalledNumber";
            // 
            // LabelCalledName
            // 
            this.LabelCalledName.AutoSize = true;
            this.LabelCalledName.Location = new Point(20, 142);
            this.LabelCalledName.Name = "LabelCalledName";
            // 
            // ButtonAnswer
            // 
            this.ButtonAnswer.Location = new Point(300, 16);
            this.ButtonAnswer.Name = "ButtonAnswer";
            this.ButtonAnswer.Size = new Size(80, 55);
            this.ButtonAnswer.TabIndex = 0;
            this.ButtonAnswer.Text = "Answer";
            this.ButtonAnswer.Click += new EventHandler(this.OnButtonAnswer);
            // 
            // ButtonDecline
            // 
            this.ButtonDecline.Location = new Point(385, 16);
            this.ButtonDecline.Name = "ButtonDecline";
            this.ButtonDecline.Size = new Size(80, 55);
            this.ButtonDecline.TabIndex = 1;
            this.ButtonDecline.Text = "Decline";
            this.ButtonDecline.Click += new EventHandler(this.OnButtonDecline);
            // 
            // ButtonRedirect
            // 
            this.ButtonRedirect.Location = new Point(470, 16);
            this.ButtonRedirect.Name = "ButtonRedirect";
            this.ButtonRedirect.Size = new Size(80, 55);
            this.ButtonRedirect.TabIndex = 2;
            this.ButtonRedirect.Text = "Redirect";
            this.ButtonRedirect.Click += new EventHandler(this.OnButtonRedirect);
            // 
            // RedirectPad
            // 
            this.RedirectPad.ActionType = DialPad.ActionMode.Redirect;
            this.RedirectPad.BackColor = SystemColors.Window;
            this.RedirectPad.Location = new Point(560, 16);
            this.RedirectPad.Name = "RedirectPad";
            this.RedirectPad.Size = new Size(182, 182);
            this.RedirectPad.TabIndex = 3;
            this.RedirectPad.Visible = false;
            this.RedirectPad.RedirectButtonClicked += new EventHandler(this.OnRedirectPadRedirect);
            // 
            // IncomingCallDialog
            // 
            this.BackColor = SystemColors.Window;
            this.Dock = DockStyle.Fill;
            this.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Controls.Add(this.LabelCallingCaption);
            this.Controls.Add(this.LabelCallingNumber);
            this.Controls.Add(this.LabelCallingName);
            this.Controls.Add(this.LabelCalledCaption);
            this.Controls.Add(this.LabelCalledNumber);
            this.Controls.Add(this.LabelCalledName);
            this.Controls.Add(this.ButtonAnswer);
            this.Controls.Add(this.ButtonDecline);
            this.Controls.Add(this.ButtonRedirect);
            this.Controls.Add(this.RedirectPad);
            this.Name = "IncomingCallDialog";
            this.Size = new Size(758, 208);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Write-only: the number is stored only in the label's Text.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CallingNumber
        {
            set { LabelCallingNumber.Text = value; }
        }

        /// <summary>
        /// Read back as it was set, so the owner can tell whether a name is still missing.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CallingName
        {
            get { return LabelCallingName.Text; }
            set { LabelCallingName.Text = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CalledNumber
        {
            set { LabelCalledNumber.Text = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CalledName
        {
            get { return LabelCalledName.Text; }
            set { LabelCalledName.Text = value; }
        }

        /// <summary>
        /// Numbers offered by the redirect input.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> RecentNumbers
        {
            // Passed straight to the pad; this panel keeps no list of its own.
            set { RedirectPad.RecentNumbers = value; }
        }

        /// <summary>
        /// Shows or hides the redirect input.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ExpandRedirect
        {
            // Changes two controls together, so the pad and the button's selected look cannot
            // drift apart.
            set
            {
                RedirectPad.Visible = value;
                ButtonRedirect.Selected = value;
            }
        }

        /// <summary>
        /// The number entered in the redirect input.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string RedirectNumber
        {
            // Read from the pad on each call, so a RedirectButtonClicked handler sees the number
            // as it is at that moment.
            get { return RedirectPad.Number; }
        }

        [Category("Action"), Description("Called when the offered call should be answered")]
        public event EventHandler AnswerButtonClicked;

        [Category("Action"), Description("Called when the offered call should be declined")]
        public event EventHandler DeclineButtonClicked;

        /// <summary>
        /// Raised with this panel as sender; RedirectNumber holds the destination.
        /// </summary>
        [Category("Action"), Description("Called when the offered call should be redirected")]
        public event EventHandler RedirectButtonClicked;
        #endregion

        #region Private utility methods
        /// <summary>
        /// Placed on top of the page it is added to, so the page's controls that stay shown (the
        /// message waiting view) don't cover it.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            this.BringToFront();
        }

        private void OnButtonAnswer(object sender, EventArgs e)
        {
            // With no subscriber the click does nothing. The sender becomes this panel instead of
            // the button.
            if (AnswerButtonClicked != null)
                AnswerButtonClicked(this, EventArgs.Empty);
        }

        private void OnButtonDecline(object sender, EventArgs e)
        {
            if (DeclineButtonClicked != null)
                DeclineButtonClicked(this, EventArgs.Empty);
        }

        /// <summary>
        /// The Redirect button only opens or closes the redirect input; the pad's own redirect
        /// button raises RedirectButtonClicked.
        /// </summary>
        private void OnButtonRedirect(object sender, EventArgs e)
        {
            // The current Selected value decides the new state. For example, Selected false sets
            // ExpandRedirect to true, which shows the pad and selects the button; the next click
            // hides the pad again.
            ExpandRedirect = !ButtonRedirect.Selected;
        }

        private void OnRedirectPadRedirect(object sender, EventArgs e)
        {
            // Forwards the pad's event with this panel as sender, so the owner can read
            // RedirectNumber from it.
            if (RedirectButtonClicked != null)
                RedirectButtonClicked(this, EventArgs.Empty);
        }
        #endregion
    }
}
