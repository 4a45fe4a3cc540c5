using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
	/// <summary>
	/// The ribbon bar. It shows its groups side by side, Left aligned groups from the left edge and
	/// Right aligned groups from the right edge, each with its text at the bottom, and creates one
	/// control for each ribbon item. The handlers are not set here: the owner hands them to the
	/// items (ButtonClick, ButtonMenuEvent, TextBoxChangedEvent), and the created controls call the
	/// items' raisers.
	/// </summary>
	public class RibbonControl : UserControl
	{
		public delegate void RibbonButtonClickEvent( object sender, EventArgs e );
		public delegate void RibbonButtonMenuEvent( object sender, RibbonControlButtonMenuEventArgs e );
		public delegate void RibbonTextBoxChangedEvent( object sender, RibbonControlTextBoxEventArgs e );

		private const int ItemSpacing = 3;
		private RibbonGroup[] m_Groups = new RibbonGroup[0];
		private readonly ToolTip m_ToolTip = new ToolTip();

		#region Public members
		#region Properties
		/// <summary>
		/// The groups shown on the ribbon, in display order. Setting them rebuilds all controls, so
		/// item settings made afterwards show only through item.Control.
		/// </summary>
		[Category( "Appearance" )]
		public RibbonGroup[] Groups
		{
			get { return m_Groups; }
			set
			{
				m_Groups = (value != null) ? value : new RibbonGroup[0];
				BuildGroups();
			}
		}
		#endregion
		#endregion

		#region Private members
		#region Layout
		private void BuildGroups()
		{
			this.SuspendLayout();
			this.Controls.Clear();
			int Left = 0;
			int Right = this.ClientSize.Width;
			foreach ( RibbonGroup Group in m_Groups )
			{
				Panel GroupPanel = new Panel();
				GroupPanel.Name = Group.Name;
				GroupPanel.Height = this.ClientSize.Height;
				int X = ItemSpacing;
				foreach ( RibbonItem Item in Group.Items )
				{
					Control ItemControl = CreateItemControl( Item );
					ItemControl.Location = new Point( X, ItemSpacing );
					GroupPanel.Controls.Add( ItemControl );
					X += ItemControl.Width + ItemSpacing;
				}
				GroupPanel.Width = Math.Max( Group.Width, X );

				Label GroupLabel = new Label();
				GroupLabel.Text = Group.Text;
				GroupLabel.TextAlign = ContentAlignment.MiddleCenter;
				GroupLabel.Dock = DockStyle.Bottom;
				GroupPanel.Controls.Add( GroupLabel );
				Group.LabelControl = GroupLabel;

				if ( Group.Alignment == RibbonGroup.AlignmentType.Right )
				{
					Right -= GroupPanel.Width;
					GroupPanel.Location = new Point( Right, 0 );
					GroupPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
				}
				else
				{
					GroupPanel.Location = new Point( Left, 0 );
					GroupPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
					Left += GroupPanel.Width;
				}
				this.Controls.Add( GroupPanel );
			}
			this.ResumeLayout( true );
		}

		/// <summary>
		/// Creates the control of one item and binds it to the item. Enabled is applied here, as the
		/// item itself only stores it.
		/// </summary>
		private Control CreateItemControl( RibbonItem Item )
		{
			Control ItemControl;
			switch ( Item.Type )
			{
				case RibbonItem.ControlType.Image:
					PictureBox Picture = new PictureBox();
					Picture.Image = Item.Image;
					Picture.SizeMode = PictureBoxSizeMode.CenterImage;
					Picture.Click += new EventHandler( Item.OnButtonClick );
					ItemControl = Picture;
					break;
				case RibbonItem.ControlType.Form:
					Panel FormPanel = new Panel();
					foreach ( RibbonFormItem FormItem in Item.FormItems )
						FormPanel.Controls.Add( CreateFormItemControl( FormItem ) );
					ItemControl = FormPanel;
					break;
				default:
					Button ItemButton = new Button();
					ItemButton.Text = Item.ButtonText;
					ItemButton.Image = Item.Image;
					ItemButton.TextImageRelation = TextImageRelation.ImageAboveText;
					ItemButton.FlatStyle = FlatStyle.Flat;
					ItemButton.FlatAppearance.BorderSize = 0;
					if ( Item.Type == RibbonItem.ControlType.ButtonDropDownList )
					{
						// The entries are read when the menu opens, since the owner fills
						// MenuItems at run time.
						ItemButton.ContextMenuStrip = new ContextMenuStrip();
						ItemButton.ContextMenuStrip.Opening += delegate( object sender, CancelEventArgs e ) { FillMenu( Item, ItemButton ); };
						ItemButton.Click += delegate( object sender, EventArgs e ) { ItemButton.ContextMenuStrip.Show( ItemButton, new Point( 0, ItemButton.Height ) ); };
					}
					else
						ItemButton.Click += new EventHandler( Item.OnButtonClick );
					ItemControl = ItemButton;
					break;
			}
			ItemControl.Name = Item.Name;
			ItemControl.Font = Item.Font;
			ItemControl.Size = new Size( Item.Width, Item.Height );
			ItemControl.Enabled = Item.Enabled;
			m_ToolTip.SetToolTip( ItemControl, Item.ToolTipText );
			Item.Control = ItemControl;
			return ItemControl;
		}

		/// <summary>
		/// One entry per element of MenuItems. A RibbonSubMenuItem gives its text, icon and action;
		/// any other element is shown by its text and reported as Select. The element is the tag.
		/// </summary>
		private void FillMenu( RibbonItem Item, Button ItemButton )
		{
			ContextMenuStrip Menu = ItemButton.ContextMenuStrip;
			Menu.Items.Clear();
			foreach ( object Entry in Item.MenuItems )
			{
				RibbonSubMenuItem SubMenuItem = Entry as RibbonSubMenuItem;
				MenuAction Action = ( SubMenuItem != null ) ? SubMenuItem.Action : MenuAction.Select;
				ToolStripMenuItem MenuEntry = new ToolStripMenuItem( ( SubMenuItem != null ) ? SubMenuItem.Text : Entry.ToString() );
				MenuEntry.Image = ( SubMenuItem != null ) ? SubMenuItem.Icon : null;
				MenuEntry.Click += delegate( object sender, EventArgs e ) { Item.OnButtonMenuItem( ItemButton, new RibbonControlButtonMenuEventArgs( Entry, Action ) ); };
				Menu.Items.Add( MenuEntry );
			}
		}

		private Control CreateFormItemControl( RibbonFormItem FormItem )
		{
			Control FormControl;
			if ( FormItem.Type == RibbonFormItem.FormControlType.TextBox )
			{
				TextBox FormTextBox = new TextBox();
				FormTextBox.TextAlign = FormItem.TextAlign;
				FormTextBox.Text = FormItem.Text;
				FormTextBox.TextChanged += delegate( object sender, EventArgs e ) { FormItem.OnTextBoxChanged( sender, new RibbonControlTextBoxEventArgs( FormTextBox.Text ) ); };
				FormControl = FormTextBox;
			}
			else
			{
				Label FormLabel = new Label();
				FormLabel.TextAlign = ( FormItem.TextAlign == HorizontalAlignment.Center ) ? ContentAlignment.MiddleCenter :
					( FormItem.TextAlign == HorizontalAlignment.Right ) ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
				FormLabel.Text = FormItem.Text;
				FormControl = FormLabel;
			}
			FormControl.Name = FormItem.Name;
			FormControl.Font = FormItem.Font;
			FormControl.Location = FormItem.Location;
			FormControl.Size = FormItem.Size;
			FormControl.ForeColor = FormItem.ForegroundColor;
			FormControl.Enabled = FormItem.Enabled;
			FormItem.Control = FormControl;
			return FormControl;
		}
		#endregion
		#endregion
	}
}
