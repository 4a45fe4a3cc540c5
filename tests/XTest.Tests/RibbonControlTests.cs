/*
 * Builds a ribbon group with a button, a drop-down button carrying one Edit menu item, a form
 * holding a text box, and an image. It hosts the group in a shown form, then drives the generated
 * controls and records which handlers fire and in what order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CustomControls;
using Xunit;

namespace XTest.Tests
{
    public class RibbonControlTests
    {
        [Fact]
        public void ItemsRaiseClickMenuAndTextChanged()
        {
            List<string> raised = new List<string>();
            RibbonItem button = new RibbonItem { Type = RibbonItem.ControlType.Button };
            button.ButtonClick = delegate { raised.Add("click"); };
            RibbonItem dropDown = new RibbonItem { Type = RibbonItem.ControlType.ButtonDropDownList };
            dropDown.MenuItems.Add(new RibbonSubMenuItem("Edit", null, MenuAction.Edit));
            dropDown.ButtonMenuEvent = delegate(object s, RibbonControlButtonMenuEventArgs e) { raised.Add("menu " + e.Edit); };
            RibbonFormItem textBox = new RibbonFormItem { Type = RibbonFormItem.FormControlType.TextBox, Text = "1" };
            textBox.TextBoxChangedEvent = delegate(object s, RibbonControlTextBoxEventArgs e) { raised.Add("text " + e.Text); };
            RibbonItem form = new RibbonItem { Type = RibbonItem.ControlType.Form, FormItems = new[] { textBox } };
            RibbonItem image = new RibbonItem { Type = RibbonItem.ControlType.Image };

            using (Form host = new Form())
            {
                RibbonControl ribbon = new RibbonControl { Dock = DockStyle.Fill };
                host.Controls.Add(ribbon);
                ribbon.Groups = new[] { new RibbonGroup { Text = "Call", Items = new[] { button, dropDown, form, image } } };
                host.Show();
                // DoEvents lets the form finish showing before the test clicks any controls.
                Application.DoEvents();

                ((Button)button.Control).PerformClick();
                ((Button)dropDown.Control).PerformClick();
                Application.DoEvents();
                // The drop-down's click is expected to attach a context menu whose first entry is
                // Edit, which raises ButtonMenuEvent with Edit set to true.
                dropDown.Control.ContextMenuStrip.Items[0].PerformClick();
                // The text goes from "1" to "12", so the change event should report the new text.
                textBox.Control.Text = "12";
                Application.DoEvents();
            }
            // Comparing the whole list also checks that each handler fired once, in order, and
            // that the image added nothing.
            Assert.Equal(new[] { "click", "menu True", "text 12" }, raised);
        }
    }
}
