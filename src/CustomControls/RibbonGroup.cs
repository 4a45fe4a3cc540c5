using System.ComponentModel;
using System.Windows.Forms;

namespace CustomControls
{
	/// <summary>
	/// This class stands for single group for ribbon items. The group aggregates items
	/// and every aggregated item will be desplayed on the parent ribbon control.
	/// </summary>
	public class RibbonGroup
	{
		/// <summary>
		/// Chooses which side of the ribbon the group's items are laid against.
		/// </summary>
		public enum AlignmentType
		{
			Left,
			Right,
        }
        #region Public members
        #region Properties
        /// <summary>
        /// Text displayed at the bottom of the group.
        /// </summary>
        [Category("Appearance")]
        public string Text
        {
            get { return m_BottomText; }
            set { m_BottomText = value; }
        }
        /// <summary>
        /// Group items will be arranged into columns with given width. Or atleast
        /// it should be.
        /// </summary>
        [Category("Appearance")]
        public int Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        /// <summary>
        /// All items, which shoul be displayed when this group is selected.
        /// </summary>
		[Category( "Appearance" )]
		public RibbonItem[] Items
		{
			// Defaults to an empty array; the order of the array is the order items appear in the
			// group.
			get { return m_Items; }
			set { m_Items = value; }
        }
        /// <summary>
        /// Aligns all items in this group to left of right side.
        /// </summary>
		[Category( "Appearance" )]
		public AlignmentType Alignment
		{
			get { return m_Alignment; }
			set { m_Alignment = value; }
        }

        [Category("Design")]
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Not serialized; holds the runtime label that shows Text at the bottom of the group.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Label LabelControl
        {
            get { return m_LabelControl; }
            set { m_LabelControl = value; }
        }
        #endregion
        #endregion
        #region Private members
        #region Properties
        private string m_BottomText = "";
        /// <summary>
        /// Zero by default; the stated column width is not enforced by this class.
        /// </summary>
        private int m_Width = 0;
        private AlignmentType m_Alignment;
        private RibbonItem[] m_Items = new RibbonItem[0];
        private string m_Name = "";
        private Label m_LabelControl;
        #endregion
        #endregion
    }
}
