using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace GalveZa.Application.Gui
{
	/// <summary>
	/// A PictureBox that shows NormalImage, OverImage or HitImage depending on the mouse state.
	/// </summary>
	public class PictureBoxButton : System.Windows.Forms.PictureBox
	{
		#region Variable

		//
		// Кеш для всех изображений
		//
		private Image _normalImage = null;
		private Image _overImage = null;
		private Image _hitImage = null;

		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructors

		/// <summary>
		/// Конструктор для класса PictureBoxButton
		/// </summary>
		public PictureBoxButton()
		{
			InitializeComponent();
			// NormalImage is still null here, so nothing shows until Image is assigned separately.
			this.Image = this.NormalImage;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Свойство управляет изображением, которое будет отображаться
		/// когда указатель находится не над кнопкой
		/// </summary>
		public Image NormalImage
		{
			get
			{
				return _normalImage;
			}
			set
			{
				// Does not change the displayed Image. The new image appears on the next
				// MouseLeave or MouseUp.
				_normalImage = value;
			}
		}

		/// <summary>
		/// Свойство управляет изображением, которое будет отображаться
		/// когда указатель находится над кнопкой
		/// </summary>
		public Image OverImage
		{
			get
			{
				return _overImage;
			}
			set
			{
				_overImage = value;
			}
		}

		/// <summary>
		/// Свойство управляет изображением, которое будет отображаться
		/// во время нажатия на кнопку
		/// </summary>
		public Image HitImage
		{
			get
			{
				return _hitImage;
			}
			set
			{
				_hitImage = value;
			}
		}

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.BackColor = System.Drawing.Color.Transparent;
			this.Cursor = System.Windows.Forms.Cursors.Hand;
			this.Size = new System.Drawing.Size(32, 32);
			this.MouseEnter += new System.EventHandler(this.PictureBoxButton_MouseEnter);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBoxButton_MouseUp);
			this.MouseLeave += new System.EventHandler(this.PictureBoxButton_MouseLeave);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBoxButton_MouseDown);

		}
		#endregion

		#region PictureButton Event Handler

		//
		// Вызывается когда указатель мыши заходит на элемент управления
		//
		private void PictureBoxButton_MouseEnter(object sender, System.EventArgs e)
		{
			// A null OverImage leaves the control blank while the pointer is over it.
			this.Image = this.OverImage;
		}

		//
		// Вызывается когда указатель мыши покидает элемент управления
		//
		private void PictureBoxButton_MouseLeave(object sender, System.EventArgs e)
		{
			this.Image = this.NormalImage;
		}

		private void PictureBoxButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{			
			this.Image = this.HitImage;
		}

		private void PictureBoxButton_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{		
			// Shows NormalImage even if the pointer is still over the control.
			this.Image = this.NormalImage;
		}

		#endregion PictureButton Event Handler
	}
}
