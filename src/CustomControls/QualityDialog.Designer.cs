namespace CustomControls
{
    partial class QualityDialog
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label LabelGridDescriptionLeftRtp;
        private System.Windows.Forms.Label LabelGridDescriptionLeftT38;
        private System.Windows.Forms.Label LabelGridDescriptionRight;
        private GridControl GridControlQuality;
        private System.Windows.Forms.Label LabelGridTimeMax;
        private System.Windows.Forms.Label LabelGridTimeMin;
        private System.Windows.Forms.GroupBox GroupBoxSeparator;
        private System.Windows.Forms.Label LabelAverageJitterDescription;
        private System.Windows.Forms.Label LabelT38LostDescription;
        private System.Windows.Forms.Label LabelValueOne;
        private System.Windows.Forms.Label LabelMaximumJitterDescription;
        private System.Windows.Forms.Label LabelT38MalformedDescription;
        private System.Windows.Forms.Label LabelValueTwo;
        private System.Windows.Forms.Label LabelDiscardedDescription;
        private System.Windows.Forms.Label LabelT38RecoveredDescription;
        private System.Windows.Forms.Label LabelValueThree;
        private System.Windows.Forms.Label LabelPacketLossDescription;
        private System.Windows.Forms.Label LabelT38ReceivedDescription;
        private System.Windows.Forms.Label LabelValueFour;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelGridDescriptionLeftRtp = new System.Windows.Forms.Label();
            this.LabelGridDescriptionLeftT38 = new System.Windows.Forms.Label();
            this.LabelGridDescriptionRight = new System.Windows.Forms.Label();
            this.GridControlQuality = new CustomControls.GridControl();
            this.LabelGridTimeMax = new System.Windows.Forms.Label();
            this.LabelGridTimeMin = new System.Windows.Forms.Label();
            this.GroupBoxSeparator = new System.Windows.Forms.GroupBox();
            this.LabelAverageJitterDescription = new System.Windows.Forms.Label();
            this.LabelT38LostDescription = new System.Windows.Forms.Label();
            this.LabelValueOne = new System.Windows.Forms.Label();
            this.LabelMaximumJitterDescription = new System.Windows.Forms.Label();
            this.LabelT38MalformedDescription = new System.Windows.Forms.Label();
            this.LabelValueTwo = new System.Windows.Forms.Label();
            this.LabelDiscardedDescription = new System.Windows.Forms.Label();
            this.LabelT38RecoveredDescription = new System.Windows.Forms.Label();
            this.LabelValueThree = new System.Windows.Forms.Label();
            this.LabelPacketLossDescription = new System.Windows.Forms.Label();
            this.LabelT38ReceivedDescription = new System.Windows.Forms.Label();
            this.LabelValueFour = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LabelGridDescriptionLeftRtp
            // 
            this.LabelGridDescriptionLeftRtp.AutoSize = true;
            this.LabelGridDescriptionLeftRtp.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.LabelGridDescriptionLeftRtp.Location = new System.Drawing.Point(7, 2);
            this.LabelGridDescriptionLeftRtp.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.LabelGridDescriptionLeftRtp.Name = "LabelGridDescriptionLeft";
            this.LabelGridDescriptionLeftRtp.Size = new System.Drawing.Size(96, 13);
            this.LabelGridDescriptionLeftRtp.TabIndex = 0;
            this.LabelGridDescriptionLeftRtp.Text = "Average Jitter";
            // 
            // LabelGridDescriptionLeftT38
            // 
            this.LabelGridDescriptionLeftT38.AutoSize = true;
            this.LabelGridDescriptionLeftT38.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.LabelGridDescriptionLeftT38.Location = new System.Drawing.Point(7, 2);
            this.LabelGridDescriptionLeftT38.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.LabelGridDescriptionLeftT38.Name = "LabelGridDescriptionLeft";
            this.LabelGridDescriptionLeftT38.Size = new System.Drawing.Size(96, 13);
            this.LabelGridDescriptionLeftT38.TabIndex = 0;
            this.LabelGridDescriptionLeftT38.Text = "Lost and malformed packets";
            // 
            // LabelGridTimeMax
            // 
            this.LabelGridTimeMax.AutoSize = true;
            this.LabelGridTimeMax.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelGridTimeMax.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.LabelGridTimeMax.Location = new System.Drawing.Point(3, 190);
            this.LabelGridTimeMax.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.LabelGridTimeMax.Name = "LabelGridTimeMax";
            this.LabelGridTimeMax.Size = new System.Drawing.Size(89, 13);
            this.LabelGridTimeMax.TabIndex = 2;
            this.LabelGridTimeMax.Text = "60 Sekunden";
            // 
            // LabelGridTimeMin
            // 
            this.LabelGridTimeMin.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.LabelGridTimeMin.Location = new System.Drawing.Point(400, 190);
            this.LabelGridTimeMin.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.LabelGridTimeMin.Name = "LabelGridTimeMin";
            this.LabelGridTimeMin.Size = new System.Drawing.Size(100, 13);
            this.LabelGridTimeMin.TabIndex = 3;
            this.LabelGridTimeMin.Text = "0";
            this.LabelGridTimeMin.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LabelGridDescriptionRight
            // 
            this.LabelGridDescriptionRight.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.LabelGridDescriptionRight.Location = new System.Drawing.Point(400, 2);
            this.LabelGridDescriptionRight.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.LabelGridDescriptionRight.Name = "LabelGridDescriptionRight";
            this.LabelGridDescriptionRight.Size = new System.Drawing.Size(100, 13);
            this.LabelGridDescriptionRight.TabIndex = 4;
            this.LabelGridDescriptionRight.Text = "10";
            this.LabelGridDescriptionRight.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // GroupBoxSeparator
            // 
            this.GroupBoxSeparator.Location = new System.Drawing.Point(510, 2);
            this.GroupBoxSeparator.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.GroupBoxSeparator.Name = "GroupBoxSeparator";
            this.GroupBoxSeparator.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.GroupBoxSeparator.Size = new System.Drawing.Size(2, 204);
            this.GroupBoxSeparator.TabIndex = 6;
            this.GroupBoxSeparator.TabStop = false;
            // 
            // LabelAverageJitterDescription
            // 
            this.LabelAverageJitterDescription.AutoSize = true;
            this.LabelAverageJitterDescription.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.LabelAverageJitterDescription.Location = new System.Drawing.Point(520, 2);
            this.LabelAverageJitterDescription.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.LabelAverageJitterDescription.Name = "LabelAverageJitterDescription";
            this.LabelAverageJitterDescription.Size = new System.Drawing.Size(246, 13);
            this.LabelAverageJitterDescription.TabIndex = 5;
            this.LabelAverageJitterDescription.Text = "Average Jitter (Interval/Cumulated)";
            // 
            // LabelT38LostDescription
            // 
            this.LabelT38LostDescription.AutoSize = true;
            this.LabelT38LostDescription.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.LabelT38LostDescription.Location = new System.Drawing.Point(520, 2);
            this.LabelT38LostDescription.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.LabelT38LostDescription.Name = "LabelT38PacketsLost";
            this.LabelT38LostDescription.Size = new System.Drawing.Size(246, 13);
            this.LabelT38LostDescription.TabIndex = 5;
            this.LabelT38LostDescription.Text = "Lost Packets (Interval/Total)";
            // 
            // LabelValueOne
            // 
            this.LabelValueOne.AutoSize = true;
            this.LabelValueOne.Font = new System.Drawing.Font("Segoe UI", 12.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelValueOne.Location = new System.Drawing.Point(520, 17);
            this.LabelValueOne.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.LabelValueOne.Name = "LabelValueOne";
            this.LabelValueOne.Size = new System.Drawing.Size(62, 19);
            this.LabelValueOne.TabIndex = 7;
            this.LabelValueOne.Text = "10 / 200";
            // 
            // LabelMaximumJitterDescription
            // 
            this.LabelMaximumJitterDescription.AutoSize = true;
            this.LabelMaximumJitterDescription.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.LabelMaximumJitterDescription.Location = new System.Drawing.Point(520, 53);
            this.LabelMaximumJitterDescription.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.LabelMaximumJitterDescription.Name = "LabelMaximumJitterDescription";
            this.LabelMaximumJitterDescription.Size = new System.Drawing.Size(251, 13);
            this.LabelMaximumJitterDescription.TabIndex = 8;
            this.LabelMaximumJitterDescription.Text = "Maximum Jitter (Interval/Total)";
            // 
            // LabelT38MalformedDescription
            // 
            this.LabelT38MalformedDescription.AutoSize = true;
            this.LabelT38MalformedDescription.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.LabelT38MalformedDescription.Location = new System.Drawing.Point(520, 53);
            this.LabelT38MalformedDescription.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.LabelT38MalformedDescription.Name = "LabelT38MalformedDescription";
            this.LabelT38MalformedDescription.Size = new System.Drawing.Size(251, 13);
            this.LabelT38MalformedDescription.TabIndex = 8;
            this.LabelT38MalformedDescription.Text = "Malformed Packets (Interval/Total)";
            // 
            // LabelValueTwo
            // 
            this.LabelValueTwo.AutoSize = true;
            this.LabelValueTwo.Font = new System.Drawing.Font("Segoe UI", 12.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelValueTwo.Location = new System.Drawing.Point(520, 68);
            this.LabelValueTwo.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.LabelValueTwo.Name = "LabelValueTwo";
            this.LabelValueTwo.Size = new System.Drawing.Size(62, 19);
            this.LabelValueTwo.TabIndex = 9;
            this.LabelValueTwo.Text = "80 / 800";
            // 
            // LabelDiscardedDescription
            // 
            this.LabelDiscardedDescription.AutoSize = true;
            this.LabelDiscardedDescription.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelDiscardedDescription.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.LabelDiscardedDescription.Location = new System.Drawing.Point(520, 106);
            this.LabelDiscardedDescription.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.LabelDiscardedDescription.Name = "LabelDiscardedDescription";
            this.LabelDiscardedDescription.Size = new System.Drawing.Size(62, 13);
            this.LabelDiscardedDescription.TabIndex = 11;
            this.LabelDiscardedDescription.Text = "Packets discarded (Interval/Cumulated)";
            // 
            // LabelT38RecoveredDescription
            // 
            this.LabelT38RecoveredDescription.AutoSize = true;
            this.LabelT38RecoveredDescription.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelT38RecoveredDescription.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.LabelT38RecoveredDescription.Location = new System.Drawing.Point(520, 106);
            this.LabelT38RecoveredDescription.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.LabelT38RecoveredDescription.Name = "LabelT38RecoveredDescription";
            this.LabelT38RecoveredDescription.Size = new System.Drawing.Size(62, 13);
            this.LabelT38RecoveredDescription.TabIndex = 11;
            this.LabelT38RecoveredDescription.Text = "Packets recovered (Interval/Total)";
            // 
            // LabelValueThree
            // 
            this.LabelValueThree.AutoSize = true;
            this.LabelValueThree.Font = new System.Drawing.Font("Segoe UI", 12.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelValueThree.Location = new System.Drawing.Point(520, 119);
            this.LabelValueThree.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.LabelValueThree.Name = "LabelValueThree";
            this.LabelValueThree.Size = new System.Drawing.Size(251, 17);
            this.LabelValueThree.TabIndex = 10;
            this.LabelValueThree.Text = "0 / 10";
            // 
            // LabelPacketLossDescription
            // 
            this.LabelPacketLossDescription.AutoSize = true;
            this.LabelPacketLossDescription.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelPacketLossDescription.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.LabelPacketLossDescription.Location = new System.Drawing.Point(520, 155);
            this.LabelPacketLossDescription.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.LabelPacketLossDescription.Name = "LabelPacketLossDescription";
            this.LabelPacketLossDescription.Size = new System.Drawing.Size(62, 13);
            this.LabelPacketLossDescription.TabIndex = 11;
            this.LabelPacketLossDescription.Text = "Packet Loss (Interval/Cumulated)";
            // 
            // LabelT38ReceivedDescription
            // 
            this.LabelT38ReceivedDescription.AutoSize = true;
            this.LabelT38ReceivedDescription.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelT38ReceivedDescription.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.LabelT38ReceivedDescription.Location = new System.Drawing.Point(520, 155);
            this.LabelT38ReceivedDescription.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.LabelT38ReceivedDescription.Name = "LabelT38ReceivedDescription";
            this.LabelT38ReceivedDescription.Size = new System.Drawing.Size(62, 13);
            this.LabelT38ReceivedDescription.TabIndex = 11;
            this.LabelT38ReceivedDescription.Text = "Packets Received (Interval/Total)";
            // 
            // LabelValueFour
            // 
            this.LabelValueFour.AutoSize = true;
            this.LabelValueFour.Font = new System.Drawing.Font("Segoe UI", 12.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelValueFour.Location = new System.Drawing.Point(520, 170);
            this.LabelValueFour.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.LabelValueFour.Name = "LabelValueFour";
            this.LabelValueFour.Size = new System.Drawing.Size(251, 17);
            this.LabelValueFour.TabIndex = 10;
            this.LabelValueFour.Text = "0 / 10";
            // 
            // GridControlQuality
            // 
            this.GridControlQuality.BackgroundColor1 = System.Drawing.Color.White;
            this.GridControlQuality.BackgroundColor2 = System.Drawing.Color.White;
            this.GridControlQuality.CriticalLineAt = 0;
            this.GridControlQuality.EnableHorizontalGridLines = true;
            this.GridControlQuality.EnableVerticalGridLines = true;
            this.GridControlQuality.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GridControlQuality.ForeColorBorder = System.Drawing.Color.CornflowerBlue;
            this.GridControlQuality.ForeColorCritical = System.Drawing.Color.Red;
            this.GridControlQuality.ForeColorGrid = System.Drawing.Color.LightGray;
            this.GridControlQuality.ForeColorValueOne = System.Drawing.Color.LightBlue;
            this.GridControlQuality.ForeColorValueTwo = System.Drawing.Color.Blue;
            this.GridControlQuality.GridLineSpacingHorizontal = 42;
            this.GridControlQuality.GridLineSpacingVertical = 100;
            this.GridControlQuality.Location = new System.Drawing.Point(7, 20);
            this.GridControlQuality.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.GridControlQuality.MaximumValue = 10;
            this.GridControlQuality.Name = "GridControlQuality";
            this.GridControlQuality.Size = new System.Drawing.Size(490, 168);
            this.GridControlQuality.StepLineSpacing = 8;
            this.GridControlQuality.TabIndex = 1;
            this.GridControlQuality.TimerInterval = 0;
            // 
            // QualityDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.LabelPacketLossDescription);
            this.Controls.Add(this.LabelValueFour);
            this.Controls.Add(this.LabelDiscardedDescription);
            this.Controls.Add(this.LabelValueThree);
            this.Controls.Add(this.LabelValueTwo);
            this.Controls.Add(this.LabelMaximumJitterDescription);
            this.Controls.Add(this.LabelValueOne);
            this.Controls.Add(this.GroupBoxSeparator);
            this.Controls.Add(this.LabelAverageJitterDescription);
            this.Controls.Add(this.LabelT38LostDescription);
            this.Controls.Add(this.LabelT38MalformedDescription);
            this.Controls.Add(this.LabelT38RecoveredDescription);
            this.Controls.Add(this.LabelT38ReceivedDescription);
            this.Controls.Add(this.LabelGridDescriptionRight);
            this.Controls.Add(this.LabelGridTimeMin);
            this.Controls.Add(this.LabelGridTimeMax);
            this.Controls.Add(this.GridControlQuality);
            this.Controls.Add(this.LabelGridDescriptionLeftT38);
            this.Controls.Add(this.LabelGridDescriptionLeftRtp);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.Name = "QualityDialog";
            this.Size = new System.Drawing.Size(770, 208);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
