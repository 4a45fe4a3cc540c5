/*
 * Checks that digits clicked on a BlindTransferToolStripControl, hosted in a ToolStrip on a shown
 * form, reach its TransferButtonClicked handler joined in click order.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace XTest.Tests
{
    public class BlindTransferToolStripControlTests
    {
        [Fact]
        public void TypedNumberReachesTheHandler()
        {
            string number = null;
            BlindTransferToolStripControl transfer = new BlindTransferToolStripControl();
            transfer.RecentNumbers = new List<string>();
            transfer.TransferButtonClicked += delegate(object sender, NumberEventArgs e) { number = e.Number; };
            using (Form host = new Form())
            {
                ToolStrip strip = new ToolStrip();
                strip.Items.Add(transfer);
                host.Controls.Add(strip);
                // The form is shown and pending messages are processed before any click, so the
                // hosted control is on screen when the clicks reach it.
                host.Show();
                Application.DoEvents();

                IncomingCallDialogTests.Click(transfer.Control, "ButtonDigit7");
                IncomingCallDialogTests.Click(transfer.Control, "ButtonDigit1");
                IncomingCallDialogTests.Click(transfer.Control, "ButtonTransfer");
            }
            Assert.Equal("71", number);
        }
    }
}
