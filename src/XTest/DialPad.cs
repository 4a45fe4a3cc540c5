/*
 * A Windows Forms control that pairs a number combo box with a twelve-key pad, a backspace button
 * and one action button chosen by mode. Pad clicks go through ProcessDigit, which either edits the
 * combo text at a remembered caret and selection or, in digit mode, only raises
 * DigitButtonClicked. The two remembered selection fields are shared state: key-up and mouse-up
 * copy them from the combo box, and the pad, backspace and Number setter update them and write
 * them back, so pad edits land where the user last left the caret. Text edits in every path
 * recompute whether the action button is enabled. Both typing and pad input complete the text from
 * the first list item it prefixes.
 */
namespace XTest
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Security.Cryptography;
    using System.Windows.Forms;

    using CustomControls;
    using XTest.Properties;

    public class DialPad : UserControl
    {
        /// <summary>
        /// Signature of DigitButtonClicked; the event args carry the pressed character.
        /// </summary>
        public delegate void DialPadDigitEventHandler(Object sender, DialPadDigitEventArgs e);

        /// <summary>
        /// Picks which of the five action buttons is visible; all five sit at the same spot, so
        /// only one can be seen at a time.
        /// </summary>
        public enum ActionMode { Dial = 0, SendFax = 1, Redirect = 2, Transfer = 3, Disconnect = 4 };
        /// <summary>
        /// Holds the default Dial until ActionType is set, because Dial is the enum's zero value.
        /// </summary>
        private ActionMode m_Mode;
        /// <summary>
        /// Backing delegates for the public events; they are invoked only by the OnButton handlers
        /// below, each of which checks for null first.
        /// </summary>
        private event EventHandler m_DialHandler;
        private event EventHandler m_RedirectHandler;
        private event EventHandler m_TransferHandler;
        private event EventHandler m_DisconnectHandler;
        private event DialPadDigitEventHandler m_DigitHandler;

        /// <summary>
        /// When true, pad keys raise DigitButtonClicked and leave the combo text unchanged.
        /// </summary>
        private bool m_DigitMode;

        /// <summary>
        /// Set on a Backspace key-down so the next TextUpdate skips completion once; otherwise the
        /// completion just removed would be filled back in straight away.
        /// </summary>
        private bool m_bBackSpaceActive = false;

        /// <summary>
        /// Caret start used by pad digits and backspace; the characters from start to start +
        /// length count as the selection to replace or delete.
        /// </summary>
        private int m_ComboBoxDialNumberSelectionStart = 0;
        private int m_ComboboxDialNumberSelectionLength = 0;

        private IContainer components = null;
        private ComboBox ComboBoxDialNumber;
        private DialPadButton ButtonRedirect;
        private FlatButton ButtonBackspace;
        private DialPadButton ButtonDigit8;
        private DialPadButton ButtonDigit9;
        private DialPadButton ButtonDigit1;
        private DialPadButton ButtonDigitHash;
        private DialPadButton ButtonDigit4;
        private DialPadButton ButtonDigit7;
        private DialPadButton ButtonDigit0;
        private DialPadButton ButtonDigit2;
        private DialPadButton ButtonDigit5;
        private DialPadButton ButtonDigit6;
        private DialPadButton ButtonDigit3;
        private DialPadButton ButtonDigitStar;
        private DialPadButton ButtonCall;
        private DialPadButton ButtonDisconnect;
        private DialPadButton ButtonSendFax;
        private DialPadButton ButtonTransfer;

        public DialPad()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Maps to the action button of the current mode. Disconnect matches no case, so the getter
        /// returns false and the setter leaves that button as it is. Only Dial and SendFax also set
        /// Selected.
        /// </summary>
        private bool ActionButtonEnabled
        {
            get
            {
                switch (m_Mode)
                {
                    case ActionMode.Dial: return ButtonCall.Enabled;
                    case ActionMode.SendFax: return ButtonSendFax.Enabled;
                    case ActionMode.Redirect: return ButtonRedirect.Enabled;
                    case ActionMode.Transfer: return ButtonTransfer.Enabled;
                }
                return false;
            }
            set
            {
                switch (m_Mode)
                {
                    case ActionMode.Dial:
                        ButtonCall.Enabled = value;
                        ButtonCall.Selected = value;
                        break;
                    case ActionMode.SendFax:
                        ButtonSendFax.Enabled = value;
                        ButtonSendFax.Selected = value;
                        break;
                    case ActionMode.Redirect:
                        ButtonRedirect.Enabled = value;
                        break;
                    case ActionMode.Transfer:
                        ButtonTransfer.Enabled = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Disposes the designer container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }

        #region Component layout
        /// <summary>
        /// The Call, SendFax, Disconnect, Redirect and Transfer buttons share location, size and
        /// tab index; ActionType alone decides which one shows. SendFax's Click is wired to
        /// OnButtonDial, so sending a fax also raises DialButtonClicked.
        /// </summary>
        private void InitializeComponent()
        {
            this.ComboBoxDialNumber = new ComboBox();
            this.ButtonRedirect = new DialPadButton();
            this.ButtonBackspace = new FlatButton();
            this.ButtonDigit8 = new DialPadButton();
            this.ButtonDigit9 = new DialPadButton();
            this.ButtonDigit1 = new DialPadButton();
            this.ButtonDigitHash = new DialPadButton();
            this.ButtonDigit4 = new DialPadButton();
            this.ButtonDigit7 = new DialPadButton();
            this.ButtonDigit0 = new DialPadButton();
            this.ButtonDigit2 = new DialPadButton();
            this.ButtonDigit5 = new DialPadButton();
            this.ButtonDigit6 = new DialPadButton();
            this.ButtonDigit3 = new DialPadButton();
            this.ButtonDigitStar = new DialPadButton();
            this.ButtonCall = new DialPadButton();
            this.ButtonDisconnect = new DialPadButton();
            this.ButtonSendFax = new DialPadButton();
            this.ButtonTransfer = new DialPadButton();
            this.SuspendLayout();
            // 
            // ComboBoxDialNumber
            // 
            this.ComboBoxDialNumber.FormattingEnabled = true;
            this.ComboBoxDialNumber.Location = new Point(0, 1);
            this.ComboBoxDialNumber.Name = "ComboBoxDialNumber";
            this.ComboBoxDialNumber.Size = new Size(150, 21);
            this.ComboBoxDialNumber.TabIndex = 0;
            this.ComboBoxDialNumber.TextUpdate += new EventHandler(this.OnComboBoxDialNumberTextUpdate);
            this.ComboBoxDialNumber.KeyDown += new KeyEventHandler(this.OnComboBoxDialNumberKeyDown);
            this.ComboBoxDialNumber.KeyUp += new KeyEventHandler(this.OnComboBoxDialNumberKeyUp);
            this.ComboBoxDialNumber.MouseUp += new MouseEventHandler(this.OnComboBoxDialNumberMouseUp);
            this.ComboBoxDialNumber.SelectedValueChanged += new EventHandler(this.OnComboBoxDialNumberSelectedValueChanged);
            // 
            // ButtonRedirect
            // 
            this.ButtonRedirect.BackgroundImageLayout = ImageLayout.None;
            this.ButtonRedirect.FlatAppearance.BorderColor = SystemColors.Control;
            this.ButtonRedirect.FlatStyle = FlatStyle.Flat;
            this.ButtonRedirect.Image = Resources.RedirectExecute;
            this.ButtonRedirect.Location = new Point(1, 150);
            this.ButtonRedirect.Margin = new Padding(0);
            this.ButtonRedirect.Name = "ButtonRedirect";
            this.ButtonRedirect.Size = new Size(180, 30);
            this.ButtonRedirect.TabIndex = 13;
            this.ButtonRedirect.Text = "  ";
            this.ButtonRedirect.UseVisualStyleBackColor = true;
            this.ButtonRedirect.Click += new EventHandler(this.OnButtonRedirect);
            // 
            // ButtonBackspace
            // 
            this.ButtonBackspace.BackgroundImageLayout = ImageLayout.None;
            this.ButtonBackspace.FlatAppearance.BorderColor = SystemColors.Control;
            this.ButtonBackspace.FlatAppearance.BorderSize = 0;
            this.ButtonBackspace.FlatStyle = FlatStyle.Flat;
            this.ButtonBackspace.Image = Resources.Backspace;
            this.ButtonBackspace.Location = new Point(153, 1);
            this.ButtonBackspace.Name = "ButtonBackspace";
            this.ButtonBackspace.Size = new Size(27, 20);
            this.ButtonBackspace.TabIndex = 83;
            this.ButtonBackspace.UseVisualStyleBackColor = true;
            this.ButtonBackspace.Click += new EventHandler(this.OnButtonBackSpace);
            // 
            // ButtonDigit8
            // 
            this.ButtonDigit8.BackgroundImageLayout = ImageLayout.None;
            this.ButtonDigit8.FlatAppearance.BorderColor = SystemColors.Control;
            this.ButtonDigit8.FlatStyle = FlatStyle.Flat;
            this.ButtonDigit8.Image = Resources.Digit8;
            this.ButtonDigit8.Location = new Point(60, 91);
            this.ButtonDigit8.Margin = new Padding(0);
            this.ButtonDigit8.Name = "ButtonDigit8";
            this.ButtonDigit8.Size = new Size(60, 30);
            this.ButtonDigit8.TabIndex = 8;
            this.ButtonDigit8.Text = "  ";
            this.ButtonDigit8.UseVisualStyleBackColor = true;
            this.ButtonDigit8.Click += new EventHandler(this.OnButtonDigit8);
            // 
            // ButtonDigit9
            // 
            this.ButtonDigit9.BackgroundImageLayout = ImageLayout.None;
            this.ButtonDigit9.FlatAppearance.BorderColor = SystemColors.Control;
            this.ButtonDigit9.FlatStyle = FlatStyle.Flat;
            this.ButtonDigit9.Image = Resources.Digit9;
            this.ButtonDigit9.Location = new Point(120, 91);
            this.ButtonDigit9.Margin = new Padding(0);
            this.ButtonDigit9.Name = "ButtonDigit9";
            this.ButtonDigit9.Size = new Size(60, 30);
            this.ButtonDigit9.TabIndex = 9;
            this.ButtonDigit9.Text = "  ";
            this.ButtonDigit9.UseVisualStyleBackColor = true;
            this.ButtonDigit9.Click += new EventHandler(this.OnButtonDigit9);
            // 
            // ButtonDigit1
            // 
            this.ButtonDigit1.BackgroundImageLayout = ImageLayout.None;
            this.ButtonDigit1.FlatAppearance.BorderColor = SystemColors.Control;
            this.ButtonDigit1.FlatStyle = FlatStyle.Flat;
            this.ButtonDigit1.Image = Resources.Digit1;
            this.ButtonDigit1.Location = new Point(0, 31);
            this.ButtonDigit1.Margin = new Padding(0);
            this.ButtonDigit1.Name = "ButtonDigit1";
            this.ButtonDigit1.Size = new Size(60, 30);
            this.ButtonDigit1.TabIndex = 1;
            this.ButtonDigit1.Text = "  ";
            this.ButtonDigit1.UseVisualStyleBackColor = true;
            this.ButtonDigit1.Click += new EventHandler(this.OnButtonDigit1);
            // 
            // ButtonDigitHash
            // 
            this.ButtonDigitHash.BackgroundImageLayout = ImageLayout.None;
            this.ButtonDigitHash.FlatAppearance.BorderColor = SystemColors.Control;
            this.ButtonDigitHash.FlatStyle = FlatStyle.Flat;
            this.ButtonDigitHash.Image = Resources.DigitHash;
            this.ButtonDigitHash.Location = new Point(120, 121);
            this.ButtonDigitHash.Margin = new Padding(0);
            this.ButtonDigitHash.Name = "ButtonDigitHash";
            this.ButtonDigitHash.Size = new Size(60, 30);
            this.ButtonDigitHash.TabIndex = 12;
            this.ButtonDigitHash.Text = "  ";
            this.ButtonDigitHash.UseVisualStyleBackColor = true;
            this.ButtonDigitHash.Click += new EventHandler(this.OnButtonDigitHash);
            // 
            // ButtonDigit4
            // 
            this.ButtonDigit4.BackgroundImageLayout = ImageLayout.None;
            this.ButtonDigit4.FlatAppearance.BorderColor = SystemColors.Control;
            this.ButtonDigit4.FlatStyle = FlatStyle.Flat;
            this.ButtonDigit4.Image = Resources.Digit4;
            this.ButtonDigit4.Location = new Point(0, 61);
            this.ButtonDigit4.Name = "ButtonDigit4";
            this.ButtonDigit4.Size = new Size(60, 30);
            this.ButtonDigit4.TabIndex = 4;
            this.ButtonDigit4.Text = "  ";
            this.ButtonDigit4.UseVisualStyleBackColor = true;
            this.ButtonDigit4.Click += new EventHandler(this.OnButtonDigit4);
            // 
            // ButtonDigit7
            // 
            this.ButtonDigit7.BackgroundImageLayout = ImageLayout.None;
            this.ButtonDigit7.FlatAppearance.BorderColor = SystemColors.Control;
            this.ButtonDigit7.FlatStyle = FlatStyle.Flat;
            this.ButtonDigit7.Image = Resources.Digit7;
            this.ButtonDigit7.Location = new Point(0, 91);
            this.ButtonDigit7.Margin = new Padding(0);
            this.ButtonDigit7.Name = "ButtonDigit7";
            this.ButtonDigit7.Size = new Size(60, 30);
            this.ButtonDigit7.TabIndex = 7;
            this.ButtonDigit7.Text = "  ";
            this.ButtonDigit7.UseVisualStyleBackColor = true;
            this.ButtonDigit7.Click += new EventHandler(this.OnButtonDigit7);
            // 
            // ButtonDigit0
            // 
            this.ButtonDigit0.BackgroundImageLayout = ImageLayout.None;
            this.ButtonDigit0.FlatAppearance.BorderColor = SystemColors.Control;
            this.ButtonDigit0.FlatStyle = FlatStyle.Flat;
            this.ButtonDigit0.Image = Resources.Digit0;
            this.ButtonDigit0.Location = new Point(60, 121);
            this.ButtonDigit0.Margin = new Padding(0);
            this.ButtonDigit0.Name = "ButtonDigit0";
            this.ButtonDigit0.Size = new Size(60, 30);
            this.ButtonDigit0.TabIndex = 11;
            this.ButtonDigit0.Text = "  ";
            this.ButtonDigit0.UseVisualStyleBackColor = true;
            this.ButtonDigit0.Click += new EventHandler(this.OnButtonDigit0);
            // 
            // ButtonDigit2
            // 
            this.ButtonDigit2.BackgroundImageLayout = ImageLayout.None;
            this.ButtonDigit2.FlatAppearance.BorderColor = SystemColors.Control;
            this.ButtonDigit2.FlatStyle = FlatStyle.Flat;
            this.ButtonDigit2.Image = Resources.Digit2;
            this.ButtonDigit2.Location = new Point(60, 31);
            this.ButtonDigit2.Name = "ButtonDigit2";
            this.ButtonDigit2.Size = new Size(60, 30);
            this.ButtonDigit2.TabIndex = 2;
            this.ButtonDigit2.Text = "  ";
            this.ButtonDigit2.UseVisualStyleBackColor = true;
            this.ButtonDigit2.Click += new EventHandler(this.OnButtonDigit2);
            // 
            // ButtonDigit5
            // 
            this.ButtonDigit5.BackgroundImageLayout = ImageLayout.None;
            this.ButtonDigit5.FlatAppearance.BorderColor = SystemColors.Control;
            this.ButtonDigit5.FlatStyle = FlatStyle.Flat;
            this.ButtonDigit5.Image = Resources.Digit5;
            this.ButtonDigit5.Location = new Point(60, 61);
            this.ButtonDigit5.Name = "ButtonDigit5";
            this.ButtonDigit5.Size = new Size(60, 30);
            this.ButtonDigit5.TabIndex = 5;
            this.ButtonDigit5.Text = "  ";
            this.ButtonDigit5.UseVisualStyleBackColor = true;
            this.ButtonDigit5.Click += new EventHandler(this.OnButtonDigit5);
            // 
            // ButtonDigit6
            // 
            this.ButtonDigit6.BackgroundImageLayout = ImageLayout.None;
            this.ButtonDigit6.FlatAppearance.BorderColor = SystemColors.Control;
            this.ButtonDigit6.FlatStyle = FlatStyle.Flat;
            this.ButtonDigit6.Image = Resources.Digit6;
            this.ButtonDigit6.Location = new Point(120, 61);
            this.ButtonDigit6.Name = "ButtonDigit6";
            this.ButtonDigit6.Size = new Size(60, 30);
            this.ButtonDigit6.TabIndex = 6;
            this.ButtonDigit6.Text = "  ";
            this.ButtonDigit6.UseVisualStyleBackColor = true;
            this.ButtonDigit6.Click += new EventHandler(this.OnButtonDigit6);
            // 
            // ButtonDigit3
            // 
            this.ButtonDigit3.BackgroundImageLayout = ImageLayout.None;
            this.ButtonDigit3.FlatAppearance.BorderColor = SystemColors.Control;
            this.ButtonDigit3.FlatStyle = FlatStyle.Flat;
            this.ButtonDigit3.Image = Resources.Digit3;
            this.ButtonDigit3.Location = new Point(120, 31);
            this.ButtonDigit3.Name = "ButtonDigit3";
            this.ButtonDigit3.Size = new Size(60, 30);
            this.ButtonDigit3.TabIndex = 3;
            this.ButtonDigit3.Text = "  ";
            this.ButtonDigit3.UseVisualStyleBackColor = true;
            this.ButtonDigit3.Click += new EventHandler(this.OnButtonDigit3);
            // 
            // ButtonDigitStar
            // 
            this.ButtonDigitStar.BackgroundImageLayout = ImageLayout.None;
            this.ButtonDigitStar.FlatAppearance.BorderColor = SystemColors.Control;
            this.ButtonDigitStar.FlatStyle = FlatStyle.Flat;
            this.ButtonDigitStar.Image = Resources.DigitStar;
            this.ButtonDigitStar.Location = new Point(0, 121);
            this.ButtonDigitStar.Margin = new Padding(0);
            this.ButtonDigitStar.Name = "ButtonDigitStar";
            this.ButtonDigitStar.Size = new Size(60, 30);
            this.ButtonDigitStar.TabIndex = 10;
            this.ButtonDigitStar.Text = "  ";
            this.ButtonDigitStar.UseVisualStyleBackColor = true;
            this.ButtonDigitStar.Click += new EventHandler(this.OnButtonDigitStar);
            // 
            // ButtonCall
            // 
            this.ButtonCall.BackgroundImageLayout = ImageLayout.None;
            this.ButtonCall.FlatAppearance.BorderColor = SystemColors.Control;
            this.ButtonCall.FlatStyle = FlatStyle.Flat;
            this.ButtonCall.Image = Resources.Dial;
            this.ButtonCall.Location = new Point(1, 150);
            this.ButtonCall.Margin = new Padding(0);
            this.ButtonCall.Name = "ButtonCall";
            this.ButtonCall.Size = new Size(180, 30);
            this.ButtonCall.TabIndex = 13;
            this.ButtonCall.Text = "  ";
            this.ButtonCall.UseVisualStyleBackColor = true;
            this.ButtonCall.Click += new EventHandler(this.OnButtonDial);
            // 
            // ButtonDisconnect
            // 
            this.ButtonDisconnect.BackgroundImageLayout = ImageLayout.None;
            this.ButtonDisconnect.FlatAppearance.BorderColor = SystemColors.Control;
            this.ButtonDisconnect.FlatStyle = FlatStyle.Flat;
            this.ButtonDisconnect.Image = Resources.Disconnect;
            this.ButtonDisconnect.Location = new Point(1, 150);
            this.ButtonDisconnect.Margin = new Padding(0);
            this.ButtonDisconnect.Name = "ButtonDisconnect";
            this.ButtonDisconnect.Size = new Size(180, 30);
            this.ButtonDisconnect.TabIndex = 13;
            this.ButtonDisconnect.Text = "  ";
            this.ButtonDisconnect.UseVisualStyleBackColor = true;
            this.ButtonDisconnect.Click += new EventHandler(this.OnButtonDisconnect);
            // 
            // ButtonSendFax
            // 
            this.ButtonSendFax.BackgroundImageLayout = ImageLayout.None;
            this.ButtonSendFax.FlatAppearance.BorderColor = SystemColors.Control;
            this.ButtonSendFax.FlatStyle = FlatStyle.Flat;
            this.ButtonSendFax.Image = Resources.SendFax;
            this.ButtonSendFax.Location = new Point(1, 150);
            this.ButtonSendFax.Margin = new Padding(0);
            this.ButtonSendFax.Name = "ButtonSendFax";
            this.ButtonSendFax.Size = new Size(180, 30);
            this.ButtonSendFax.TabIndex = 13;
            this.ButtonSendFax.Text = "  ";
            this.ButtonSendFax.UseVisualStyleBackColor = true;
            this.ButtonSendFax.Click += new EventHandler(this.OnButtonDial);
            // 
            // ButtonTransfer
            // 
            this.ButtonTransfer.BackgroundImageLayout = ImageLayout.None;
            this.ButtonTransfer.FlatAppearance.BorderColor = SystemColors.Control;
            this.ButtonTransfer.FlatStyle = FlatStyle.Flat;
            this.ButtonTransfer.Image = Resources.Transfer;
            this.ButtonTransfer.Location = new Point(1, 150);
            this.ButtonTransfer.Margin = new Padding(0);
            this.ButtonTransfer.Name = "ButtonTransfer";
            this.ButtonTransfer.Size = new Size(180, 30);
            this.ButtonTransfer.TabIndex = 13;
            this.ButtonTransfer.Text = "  ";
            this.ButtonTransfer.UseVisualStyleBackColor = true;
            this.ButtonTransfer.Click += new EventHandler(this.OnButtonTransfer);
            // 
            // DialPad
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Controls.Add(this.ButtonTransfer);
            this.Controls.Add(this.ButtonSendFax);
            this.Controls.Add(this.ButtonDisconnect);
            this.Controls.Add(this.ButtonCall);
            this.Controls.Add(this.ComboBoxDialNumber);
            this.Controls.Add(this.ButtonRedirect);
            this.Controls.Add(this.ButtonBackspace);
            this.Controls.Add(this.ButtonDigit8);
            this.Controls.Add(this.ButtonDigit9);
            this.Controls.Add(this.ButtonDigit1);
            this.Controls.Add(this.ButtonDigitHash);
            this.Controls.Add(this.ButtonDigit4);
            this.Controls.Add(this.ButtonDigit7);
            this.Controls.Add(this.ButtonDigit0);
            this.Controls.Add(this.ButtonDigit2);
            this.Controls.Add(this.ButtonDigit5);
            this.Controls.Add(this.ButtonDigit6);
            this.Controls.Add(this.ButtonDigit3);
            this.Controls.Add(this.ButtonDigitStar);
            this.Name = "DialPad";
            this.Size = new Size(182, 182);
            this.Enter += new EventHandler(this.OnFocusEnter);
            this.Load += new EventHandler(this.OnLoad);
            this.ResumeLayout(false);
        }
        #endregion

        #region Public properties
        [Category("Behavior"), Description("Sets the type of action the control will initiate"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ActionMode ActionType
        {
            get
            {
                return m_Mode;
            }
            set
            {
                // m_Mode must be stored first because ActionButtonEnabled, called below, switches
                // on it.
                m_Mode = value;

                ButtonCall.Visible = false;
                ButtonSendFax.Visible = false;
                ButtonDisconnect.Visible = false;
                ButtonRedirect.Visible = false;
                ButtonTransfer.Visible = false;

                switch (m_Mode)
                {
                    case ActionMode.Dial:       ButtonCall.Visible = true;
                        break;
                    case ActionMode.SendFax:    ButtonSendFax.Visible = true;
                        break;
                    case ActionMode.Disconnect: ButtonDisconnect.Visible = true;
                        break;
                    case ActionMode.Redirect:   ButtonRedirect.Visible = true;
                        break;
                    case ActionMode.Transfer:   ButtonTransfer.Visible = true;
                        break;
                }

                // Brings the newly shown button's enabled state in line with the current text; a
                // mode switch with an empty number leaves it disabled.
                ActionButtonEnabled = (ComboBoxDialNumber.Text.Length != 0);
            }
        }

        /// <summary>
        /// Hiding the combo box and backspace here matches ProcessDigit, which in digit mode
        /// forwards keys and edits nothing.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DigitMode
        {
            get { return m_DigitMode; }
            set 
            { 
                m_DigitMode = value;
                ComboBoxDialNumber.Visible = !value;
                ButtonBackspace.Visible = !value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HideDialPad
        {
            // Reads only the 0 key as the state of all twelve pad keys, which the setter always
            // changes together.
            get { return !ButtonDigit0.Visible; }
            set
            {
                ButtonDigit1.Visible = !value;
                ButtonDigit2.Visible = !value;
                ButtonDigit3.Visible = !value;
                ButtonDigit4.Visible = !value;
                ButtonDigit5.Visible = !value;
                ButtonDigit6.Visible = !value;
                ButtonDigit7.Visible = !value;
                ButtonDigit8.Visible = !value;
                ButtonDigit9.Visible = !value;
                ButtonDigit0.Visible = !value;
                ButtonDigitStar.Visible = !value;
                ButtonDigitHash.Visible = !value;
            }
        }

        /// <summary>
        /// Each event stores handlers in its private field; they are raised with this control as
        /// sender and EventArgs.Empty.
        /// </summary>
        [Category("Action"), Description("Called when a call should be initiated"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler DialButtonClicked
        {
            add { m_DialHandler += value; }
            remove { m_DialHandler -= value; }
        }

        [Category("Action"), Description("Called when a call should be terminated"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler DisconnectButtonClicked
        {
            add { m_DisconnectHandler += value; }
            remove { m_DisconnectHandler -= value; }
        }

        [Category("Action"), Description("Called when a call should be redirected"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler RedirectButtonClicked
        {
            add { m_RedirectHandler += value; }
            remove { m_RedirectHandler -= value; }
        }

        [Category("Action"), Description("Called when a call should be transferred"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler TransferButtonClicked
        {
            add { m_TransferHandler += value; }
            remove { m_TransferHandler -= value; }
        }

        [Category("Action"), Description("Called when a digit 0 - 9, * # is entered"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event DialPadDigitEventHandler DigitButtonClicked
        {
            add { m_DigitHandler += value; }
            remove { m_DigitHandler -= value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Number
        {
            get
            {
                // Returns the combo text, including any auto-completed tail that is still
                // selected.
                return ComboBoxDialNumber.Text;
            }

            set
            {
                ComboBoxDialNumber.Text = value;
                // The pad's digits and backspace go on at the end of the new text.
                m_ComboBoxDialNumberSelectionStart = ComboBoxDialNumber.Text.Length;
                m_ComboboxDialNumberSelectionLength = 0;
            }
        }
        
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> RecentNumbers
        {
            get
            {
                return new List<string>();
            }

            // Reloads the drop-down list while keeping the number the user already has in the box.
            set
            {
                string CurrentNumber = ComboBoxDialNumber.Text;

                ComboBoxDialNumber.Items.Clear();
                foreach (string Number in value)
                {
                    ComboBoxDialNumber.Items.Add(Number);
                }
                // Contains uses the same string equality as the loop below, so if this passes the
                // loop finds an index to select.
                if (value.Contains(CurrentNumber))
                {
                    int Index = 0;
                    // The first equal item wins when the list has duplicates.
                    foreach (string item in ComboBoxDialNumber.Items)
                    {
                        if (item.Equals(CurrentNumber))
                        {
                            ComboBoxDialNumber.SelectedIndex = Index;
                            break;
                        }
                        Index++;
                    }
                }
                else
                {
                    // Writes the saved text back so the typed number survives the item reload.
                    ComboBoxDialNumber.Text = CurrentNumber;
                }
            }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Calls Animate on the pad key that matches the character; any other character does
        /// nothing. The text and events are left alone.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public void AnimateDialButton(char Digit, int Interval)
        {
            switch (Digit)
            {
                case '0':    ButtonDigit0.Animate(Interval);
                    break;
                case '1':    ButtonDigit1.Animate(Interval);
                    break;
                case '2':    ButtonDigit2.Animate(Interval);
                    break;
                case '3':    ButtonDigit3.Animate(Interval);
                    break;
                case '4':    ButtonDigit4.Animate(Interval);
                    break;
                case '5':    ButtonDigit5.Animate(Interval);
                    break;
                case '6':    ButtonDigit6.Animate(Interval);
                    break;
                case '7':    ButtonDigit7.Animate(Interval);
                    break;
                case '8':    ButtonDigit8.Animate(Interval);
                    break;
                case '9':    ButtonDigit9.Animate(Interval);
                    break;
                case '*':    ButtonDigitStar.Animate(Interval);
                    break;
                case '#':    ButtonDigitHash.Animate(Interval);
                    break;
            }
        }
        #endregion

        #region Private utility methods
        /// <summary>
        /// All four enable-tracked action buttons start disabled; the first text change re-enables
        /// the one for the current mode.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            ComboBoxDialNumber.Focus();
            ButtonCall.Enabled = false;
            ButtonRedirect.Enabled = false;
            ButtonSendFax.Enabled = false;
            ButtonTransfer.Enabled = false;
        }

        /// <summary>
        /// Restores the remembered caret and selection whenever the control gains focus, but only
        /// if the combo box accepted focus.
        /// </summary>
        private void OnFocusEnter(object sender, EventArgs e)
        {
            if (ComboBoxDialNumber.Focus())
            {
                ComboBoxDialNumber.SelectionStart = m_ComboBoxDialNumberSelectionStart;
                ComboBoxDialNumber.SelectionLength = m_ComboboxDialNumberSelectionLength;
            }
        }

        /// <summary>
        /// Shared by the Call and SendFax buttons and by the Enter key in Dial and SendFax modes.
        /// </summary>
        private void OnButtonDial(Object sender, EventArgs e)
        {
            if (m_DialHandler != null)
            {
                m_DialHandler(this, EventArgs.Empty);
            }
        }

        private void OnButtonDisconnect(Object sender, EventArgs e)
        {
            if (m_DisconnectHandler != null)
            {
                m_DisconnectHandler(this, EventArgs.Empty);
            }
        }

        private void OnButtonRedirect(Object sender, EventArgs e)
        {
            if (m_RedirectHandler != null)
            {
                m_RedirectHandler(this, EventArgs.Empty);
            }
        }

        private void OnButtonTransfer(Object sender, EventArgs e)
        {
            if (m_TransferHandler != null)
            {
                m_TransferHandler(this, EventArgs.Empty);
            }
        }



        /// <summary>
        /// Each pad key passes its character to ProcessDigit.
        /// </summary>
        private void OnButtonDigit1(Object sender, EventArgs e) { ProcessDigit('1'); }
        private void OnButtonDigit2(Object sender, EventArgs e) { ProcessDigit('2'); }
        private void OnButtonDigit3(Object sender, EventArgs e) { ProcessDigit('3'); }
        private void OnButtonDigit4(Object sender, EventArgs e) { ProcessDigit('4'); }
        private void OnButtonDigit5(Object sender, EventArgs e) { ProcessDigit('5'); }
        private void OnButtonDigit6(Object sender, EventArgs e) { ProcessDigit('6'); }
        private void OnButtonDigit7(Object sender, EventArgs e) { ProcessDigit('7'); }
        private void OnButtonDigit8(Object sender, EventArgs e) { ProcessDigit('8'); }
        private void OnButtonDigit9(Object sender, EventArgs e) { ProcessDigit('9'); }
        private void OnButtonDigit0(Object sender, EventArgs e) { ProcessDigit('0'); }
        private void OnButtonDigitStar(Object sender, EventArgs e) { ProcessDigit('*'); }
        private void OnButtonDigitHash(Object sender, EventArgs e) { ProcessDigit('#'); }





        /// <summary>
        /// With a selection, the digit replaces it: text "12345", start 1, length 2 gives "1" + "7"
        /// + "45" = "17450", start 2, length 0. With none, it is inserted at start: "123", start 3
        /// gives "1237", start 4.
        /// </summary>
        private void ProcessDigit(char Digit)
        {
            if (!m_DigitMode)
            {
                string Number = "";
                if (m_ComboboxDialNumberSelectionLength != 0)
                {
                    if (m_ComboBoxDialNumberSelectionStart != 0)
                    {
                        // Skipping Substring when start is 0 keeps the prefix empty for a digit
                        // placed at the front.
                        Number += ComboBoxDialNumber.Text.Substring(0, m_ComboBoxDialNumberSelectionStart);
                    }

                    Number += Digit.ToString();
 
                    // Adds the tail only when characters remain after the selection, so a
                    // selection running to the end adds nothing.
                    if ((m_ComboBoxDialNumberSelectionStart + m_ComboboxDialNumberSelectionLength) < ComboBoxDialNumber.Text.Length)
                    {
                        Number += ComboBoxDialNumber.Text.Substring((m_ComboBoxDialNumberSelectionStart + m_ComboboxDialNumberSelectionLength), (ComboBoxDialNumber.Text.Length - (m_ComboBoxDialNumberSelectionStart + m_ComboboxDialNumberSelectionLength)));
                    }

                    ComboBoxDialNumber.Text = Number;

                    m_ComboBoxDialNumberSelectionStart++;
                    m_ComboboxDialNumberSelectionLength = 0;
                }
                else
                {
                    if (m_ComboBoxDialNumberSelectionStart != 0)
                    {
                        Number += ComboBoxDialNumber.Text.Substring(0, m_ComboBoxDialNumberSelectionStart);
                    }

                    Number += Digit.ToString();

                    // Inserting in the middle keeps everything from start on; at the end there is
                    // no tail to add.
                    if (m_ComboBoxDialNumberSelectionStart < ComboBoxDialNumber.Text.Length)
                    {
                        Number += ComboBoxDialNumber.Text.Substring(m_ComboBoxDialNumberSelectionStart);
                    }

                    m_ComboBoxDialNumberSelectionStart++;
                }

                ComboBoxDialNumber.Text = Number;

                // Completes only when the caret is at the end. Items "5551234", text "555", start
                // 3: text becomes "5551234", start 3, length 4, so the added tail is selected and
                // the next digit replaces it.
                string NumberSearch = ComboBoxDialNumber.Text;
                if (!NumberSearch.Equals("") && m_ComboBoxDialNumberSelectionStart >= NumberSearch.Length)
                {
                    foreach (string item in ComboBoxDialNumber.Items)
                    {
                        if (item.StartsWith(NumberSearch))
                        {
                            ComboBoxDialNumber.Text = item;
                            m_ComboBoxDialNumberSelectionStart = NumberSearch.Length;
                            m_ComboboxDialNumberSelectionLength = item.Length - NumberSearch.Length;
                            break;
                        }
                    }
                }

                // An empty result, which cannot happen on this path, would disable the action
                // button; the same rule runs after every edit.
                ActionButtonEnabled = (ComboBoxDialNumber.Text.Length != 0);
                
                // Focus comes first so the selection written next shows in the box and the caret
                // stays where the pad left it.
                ComboBoxDialNumber.Focus();
                ComboBoxDialNumber.SelectionStart = m_ComboBoxDialNumberSelectionStart;
                ComboBoxDialNumber.SelectionLength = m_ComboboxDialNumberSelectionLength;
            }
            else
            {
                // In digit mode the text and remembered selection stay untouched; only subscribers
                // see the key.
                if (m_DigitHandler != null)
                {
                    m_DigitHandler(this, new DialPadDigitEventArgs(Digit));
                }
            }
        }

        /// <summary>
        /// With a selection, deletes it and keeps start: "17450", start 1, length 2 gives "1" +
        /// "50" = "150". Without one, deletes the character before start: "1234", start 2 gives "1"
        /// + "34" = "134", start 1. At start 0 nothing changes.
        /// </summary>
        private void OnButtonBackSpace(Object sender, EventArgs e)
        {
            if (m_ComboboxDialNumberSelectionLength != 0)
            {
                string Number = "";
                if (m_ComboBoxDialNumberSelectionStart != 0)
                {
                    Number += ComboBoxDialNumber.Text.Substring(0, m_ComboBoxDialNumberSelectionStart);
                }
                if ((m_ComboBoxDialNumberSelectionStart + m_ComboboxDialNumberSelectionLength) < ComboBoxDialNumber.Text.Length)
                {
                    Number += ComboBoxDialNumber.Text.Substring((m_ComboBoxDialNumberSelectionStart + m_ComboboxDialNumberSelectionLength), (ComboBoxDialNumber.Text.Length - (m_ComboBoxDialNumberSelectionStart + m_ComboboxDialNumberSelectionLength)));
                }

                ComboBoxDialNumber.Text = Number;
                m_ComboboxDialNumberSelectionLength = 0;
            }
            else
            {
                if (m_ComboBoxDialNumberSelectionStart > 0)
                {
                    string Number = "";
                    // When start is 1 the prefix stays empty, because the one character before the
                    // caret is the one being removed.
                    if (m_ComboBoxDialNumberSelectionStart > 1)
                    {
                        Number += ComboBoxDialNumber.Text.Substring(0, m_ComboBoxDialNumberSelectionStart - 1);
                    }

                    if (m_ComboBoxDialNumberSelectionStart < ComboBoxDialNumber.Text.Length)
                    {
                        Number += ComboBoxDialNumber.Text.Substring(m_ComboBoxDialNumberSelectionStart, (ComboBoxDialNumber.Text.Length - m_ComboBoxDialNumberSelectionStart));
                    }

                    ComboBoxDialNumber.Text = Number;
                    m_ComboBoxDialNumberSelectionStart--;
                }
            }

            // Deleting the last character disables the current mode's action button.
            ActionButtonEnabled = (ComboBoxDialNumber.Text.Length != 0);

            ComboBoxDialNumber.Focus();
            ComboBoxDialNumber.SelectionStart = m_ComboBoxDialNumberSelectionStart;
            ComboBoxDialNumber.SelectionLength = m_ComboboxDialNumberSelectionLength;
        }

        #endregion

        #region ComboBoxDialNumber events

        /// <summary>
        /// Runs on the user's typing in the box. Unlike the pad path it reads the live
        /// SelectionStart, and it does not update the remembered fields; the following KeyUp does
        /// that.
        /// </summary>
        private void OnComboBoxDialNumberTextUpdate(object sender, EventArgs e)
        {
            // The enabled state is checked before completion; a completion only adds characters,
            // so the result cannot change.
            ActionButtonEnabled = (ComboBoxDialNumber.Text.Length != 0);

            if (m_bBackSpaceActive)
            {
                m_bBackSpaceActive = false;
            }
            else
            {
                string NumberSearch = ComboBoxDialNumber.Text;
                // Completion needs the caret at the end, so edits in the middle of the number are
                // left as typed.
                if (!NumberSearch.Equals("") && ComboBoxDialNumber.SelectionStart >= NumberSearch.Length)
                {
                    foreach (string item in ComboBoxDialNumber.Items)
                    {
                        if (item.StartsWith(NumberSearch))
                        {
                            ComboBoxDialNumber.Text = item;
                            ComboBoxDialNumber.SelectionStart = NumberSearch.Length;
                            ComboBoxDialNumber.SelectionLength = item.Length - NumberSearch.Length;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picking an item from the drop-down changes the text without TextUpdate, so enablement is
        /// checked here as well.
        /// </summary>
        private void OnComboBoxDialNumberSelectedValueChanged(object sender, EventArgs e)
        {
            ActionButtonEnabled = (ComboBoxDialNumber.Text.Length != 0);
        }

        /// <summary>
        /// Enter triggers the current mode's action as though its button were clicked; Disconnect
        /// mode has no case, so Enter does nothing there. SuppressKeyPress keeps the combo box from
        /// handling the key itself.
        /// </summary>
        private void OnComboBoxDialNumberKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Back)
            {
                m_bBackSpaceActive = true;
            }
            if (e.KeyCode == Keys.Return)
            {
                switch (m_Mode)
                {
                    case ActionMode.Dial        : OnButtonDial(ButtonCall, EventArgs.Empty);
                        break;
                    case ActionMode.Redirect    : OnButtonRedirect(ButtonRedirect, EventArgs.Empty);
                        break;
                    case ActionMode.SendFax     : OnButtonDial(ButtonSendFax, EventArgs.Empty);
                         break;
                    case ActionMode.Transfer    : OnButtonTransfer(ButtonTransfer, EventArgs.Empty);
                        break;
                }
                
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Key-up and mouse-up are the only places where caret moves and selections made by the
        /// user reach the fields that the pad and backspace read.
        /// </summary>
        private void OnComboBoxDialNumberKeyUp(object sender, KeyEventArgs e)
        {
            m_ComboBoxDialNumberSelectionStart = ComboBoxDialNumber.SelectionStart;
            m_ComboboxDialNumberSelectionLength = ComboBoxDialNumber.SelectionLength;
        }

        private void OnComboBoxDialNumberMouseUp(object sender, MouseEventArgs e)
        {
            m_ComboBoxDialNumberSelectionStart = ComboBoxDialNumber.SelectionStart;
            m_ComboboxDialNumberSelectionLength = ComboBoxDialNumber.SelectionLength;
        }

        #endregion
    }
}
