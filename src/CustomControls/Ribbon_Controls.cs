/*
 * Holds the data that ribbon controls pass around: event arguments for a menu choice on a button,
 * event arguments for text in a text box, and a description of a submenu entry. Each type takes
 * its values in the constructor and exposes them only through read-only properties.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    public class RibbonControlButtonMenuEventArgs : EventArgs
    {
        private MenuAction m_Action;
        private object m_Tag;

        //-------------------------------------------------------------------------
        public RibbonControlButtonMenuEventArgs(object Tag, MenuAction Action)
        {
            m_Tag = Tag;
            m_Action = Action;
        }

        //-------------------------------------------------------------------------
        public object Tag { get { return m_Tag; } }
        /// <summary>
        /// Selected, Delete and Edit each compare the stored action against one value, so at most
        /// one of them is true; any other action leaves all three false.
        /// </summary>
        public bool Selected { get { return m_Action == MenuAction.Select; } }
        public bool Delete { get { return m_Action == MenuAction.Delete; } }
        public bool Edit { get { return m_Action == MenuAction.Edit; } }
    }

    public class RibbonControlTextBoxEventArgs : EventArgs
    {
        private string m_Text;

        //-------------------------------------------------------------------------
        public RibbonControlTextBoxEventArgs(string Text)
        {
            m_Text = Text;
        }

        public string Text { get { return m_Text; } }
    }

    /// <summary>
    /// Pairs a display text and an icon with the MenuAction the entry triggers; the constructor
    /// stores all three as given, without checks.
    /// </summary>
    public class RibbonSubMenuItem
    {
        private string m_Text;
        private Image m_Icon;
        private MenuAction m_Action;

        //-------------------------------------------------------------------------
        public RibbonSubMenuItem(string Text, Image Icon, MenuAction Action)
        {
            m_Text = Text;
            m_Icon = Icon;
            m_Action = Action;
        }

        //-------------------------------------------------------------------------
        public string Text { get { return m_Text; } }
        public Image Icon { get { return m_Icon; } }
        public MenuAction Action { get { return m_Action; } }
    }
}
