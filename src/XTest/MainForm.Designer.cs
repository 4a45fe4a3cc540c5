using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace XTest
{
    internal partial class MainForm
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Ribbon = new CustomControls.RibbonControl();
            GroupCalls = new CustomControls.RibbonGroup();
            ItemNewCall = new CustomControls.RibbonItem();
            ItemFaxDocuments = new CustomControls.RibbonItem();
            GroupSettings = new CustomControls.RibbonGroup();
            ItemOptions = new CustomControls.RibbonItem();
            ItemReport = new CustomControls.RibbonItem();
            CallDialogPanel = new FlowLayoutPanel();
            SuspendLayout();
            // 
            // ItemNewCall
            // 
            ItemNewCall.ButtonText = "New call";
            ItemNewCall.Name = "ItemNewCall";
            ItemNewCall.Width = 80;
            ItemNewCall.ButtonClick = OnRibbonNewCall;
            // 
            // ItemFaxDocuments
            // 
            ItemFaxDocuments.ButtonText = "Fax documents";
            ItemFaxDocuments.Name = "ItemFaxDocuments";
            ItemFaxDocuments.Width = 100;
            ItemFaxDocuments.ButtonClick = OnRibbonFaxDocuments;
            // 
            // GroupCalls
            // 
            GroupCalls.Items = new CustomControls.RibbonItem[] { ItemNewCall, ItemFaxDocuments };
            GroupCalls.Name = "GroupCalls";
            GroupCalls.Text = "Calls";
            // 
            // ItemOptions
            // 
            ItemOptions.ButtonText = "Options";
            ItemOptions.Name = "ItemOptions";
            ItemOptions.Width = 80;
            ItemOptions.ButtonClick = OnRibbonOptions;
            // 
            // ItemReport
            // 
            ItemReport.ButtonText = "Report";
            ItemReport.Name = "ItemReport";
            ItemReport.Width = 80;
            ItemReport.ButtonClick = OnRibbonReport;
            // 
            // GroupSettings
            // 
            GroupSettings.Alignment = CustomControls.RibbonGroup.AlignmentType.Right;
            GroupSettings.Items = new CustomControls.RibbonItem[] { ItemOptions, ItemReport };
            GroupSettings.Name = "GroupSettings";
            GroupSettings.Text = "Settings";
            // 
            // Ribbon
            // 
            Ribbon.Dock = DockStyle.Top;
            Ribbon.Location = new Point(0, 0);
            Ribbon.Name = "Ribbon";
            Ribbon.Size = new Size(794, 76);
            Ribbon.Groups = new CustomControls.RibbonGroup[] { GroupCalls, GroupSettings };
            // 
            // CallDialogPanel
            // 
            CallDialogPanel.AutoScroll = true;
            CallDialogPanel.Dock = DockStyle.Fill;
            CallDialogPanel.FlowDirection = FlowDirection.TopDown;
            CallDialogPanel.Location = new Point(0, 76);
            CallDialogPanel.Name = "CallDialogPanel";
            CallDialogPanel.Size = new Size(794, 496);
            CallDialogPanel.WrapContents = false;
            // 
            // MainForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(794, 572);
            Controls.Add(CallDialogPanel);
            Controls.Add(Ribbon);
            Name = "MainForm";
            Text = "XTest";
            Load += OnLoad;
            FormClosing += OnFormClosing;
            ResumeLayout(false);
        }

        #endregion

        private CustomControls.RibbonControl Ribbon;
        private CustomControls.RibbonGroup GroupCalls;
        private CustomControls.RibbonItem ItemNewCall;
        private CustomControls.RibbonItem ItemFaxDocuments;
        private CustomControls.RibbonGroup GroupSettings;
        private CustomControls.RibbonItem ItemOptions;
        private CustomControls.RibbonItem ItemReport;
        private FlowLayoutPanel CallDialogPanel;
    }
}
