/*
 * Checks that the incoming-call panel raises answer, decline and redirect in button order. It also
 * checks that the redirect event carries the number typed on the panel's digit keys.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace XTest.Tests
{
    public class IncomingCallDialogTests
    {
        [Fact]
        public void RaisesAnswerDeclineAndRedirectWithTheNumber()
        {
            List<string> raised = new List<string>();
            using (Form host = new Form())
            {
                IncomingCallDialog panel = new IncomingCallDialog();
                panel.AnswerButtonClicked += delegate { raised.Add("answer"); };
                panel.DeclineButtonClicked += delegate { raised.Add("decline"); };
                // RedirectNumber is read from the sender when the event fires, so the recorded
                // text holds the digits entered before that click.
                panel.RedirectButtonClicked += delegate(object sender, System.EventArgs e) { raised.Add("redirect " + ((IncomingCallDialog)sender).RedirectNumber); };
                host.Controls.Add(panel);
                panel.ExpandRedirect = false;
                host.Show();
                Application.DoEvents();

                Click(panel, "ButtonAnswer");
                Click(panel, "ButtonDecline");
                Click(panel, "ButtonRedirect");
                Application.DoEvents();
                Click(panel, "ButtonDigit4");
                Click(panel, "ButtonDigit2");
                Click(panel, "ButtonRedirect", 1);
            }
            Assert.Equal(new[] { "answer", "decline", "redirect 42" }, raised);
        }

        /// <summary>
        /// Searches the whole control tree below parent for the name and takes the match at index
        /// when several controls share it. A missing match throws IndexOutOfRangeException.
        /// </summary>
        internal static void Click(Control parent, string name, int index = 0)
        {
            ((Button)parent.Controls.Find(name, true)[index]).PerformClick();
        }
    }
}
