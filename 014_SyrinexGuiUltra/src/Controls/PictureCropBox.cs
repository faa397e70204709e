/*
 * Lets the user crop an image with the mouse. Setting Image stretches it to fill the left picture
 * box. A left-button drag there draws a dashed rectangle from the press point, and releasing
 * copies that region into the right box, stretched again. The crop fields carry the drag's origin
 * and size across the three mouse handlers, so a press must come before the moves and release that
 * use them.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D ;

namespace Syrinex.Gui.Ultra.Controls
{
	public class PictureCropBox : System.Windows.Forms.UserControl
	{
		#region 필드 선언
		private System.Drawing.Image	_image ;
		/// <summary>
		/// Crop origin and size are in pixels of the stretched left image, which has the box's
		/// size, so mouse coordinates index it directly.
		/// </summary>
		private int						_cropX ;
		private int						_cropY ;
		private int						_cropWidth ;
		private int						_cropHeight ;
		private System.Drawing.Pen		_cropPen ;
		private System.Drawing.Drawing2D.DashStyle	_cropDashStyle ;
		private System.Drawing.Color	_cropPenColor ;
		#endregion

		#region 컴포넌트 디자이너로 정의된 코드
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PictureBox origPicitureBox;
		private System.Windows.Forms.PictureBox cropPictureBox;
		#endregion

		#region 생성자
		public PictureCropBox()
		{		
			// 이 호출은 컴포넌트 디자이너에 필요합니다.
			InitializeComponent();
		}
		#endregion

		#region 소멸자
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.origPicitureBox = new System.Windows.Forms.PictureBox();
			this.cropPictureBox = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// origPicitureBox
			// 
			this.origPicitureBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.origPicitureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.origPicitureBox.Location = new System.Drawing.Point(16, 24);
			this.origPicitureBox.Name = "origPicitureBox";
			this.origPicitureBox.Size = new System.Drawing.Size(280, 248);
			this.origPicitureBox.TabIndex = 0;
			this.origPicitureBox.TabStop = false;
			this.origPicitureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.origPicitureBox_MouseUp);
			this.origPicitureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.origPicitureBox_MouseMove);
			this.origPicitureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.origPicitureBox_MouseDown);
			// 
			// cropPictureBox
			// 
			this.cropPictureBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.cropPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cropPictureBox.Location = new System.Drawing.Point(336, 24);
			this.cropPictureBox.Name = "cropPictureBox";
			this.cropPictureBox.Size = new System.Drawing.Size(280, 248);
			this.cropPictureBox.TabIndex = 1;
			this.cropPictureBox.TabStop = false;
			// 
			// PictureCropBox
			// 
			this.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.Controls.Add(this.cropPictureBox);
			this.Controls.Add(this.origPicitureBox);
			this.Name = "PictureCropBox";
			this.Size = new System.Drawing.Size(640, 304);
			this.ResumeLayout(false);

		}
		#endregion

		#region Public Properties
		int	CropX
		{
			get { return _cropX ;	}
			set	{ _cropX = value;	}
		}
		int	CropY
		{
			get { return _cropY ;	}
			set	{ _cropY = value;	}
		}	
		int	CropWidth
		{
			get { return _cropWidth ;	}
			set	{ _cropWidth = value;	}
		}	
		int	CropHeight
		{
			get { return _cropHeight ;	}
			set	{ _cropHeight = value;	}
		}
		System.Drawing.Pen	CropPen
		{
			get { return _cropPen ;	}
			set	{ _cropPen = value;	}
		}
		System.Drawing.Drawing2D.DashStyle	CropDashStyle
		{
			get { return _cropDashStyle ;	}
			set	{ _cropDashStyle = value;	}
		}
		System.Drawing.Color	PenColor
		{
			get { return _cropPenColor ;	}
			set	{ _cropPenColor = value ; }
		}
		public System.Drawing.Image Image
		{
			get { return _image ;}
			set {	
					_image = value ; 
					ResetView();
				}					
		}
		public void ReplaceOrigImage()
		{
			// Only the field changes; the left box keeps its picture until Image is next assigned.
			_image = cropPictureBox.Image ;
		}

		#endregion

		#region 사용자정의 함수 정의
		private void ResetView()
		{
			// Runs on every Image assignment, so any pen colour or dash style set earlier is
			// replaced by red dashes.
			PenColor	=	Color.Red ;
			CropDashStyle = DashStyle.Dash;		
			origPicitureBox.Image	= ResizeImage(Image) ;

			origPicitureBox.Refresh();	
		}


		private Image ResizeImage(Image image)
		{
			if(image == null) return null ;

			// Stretches to the box size without keeping the aspect ratio; a null image yields
			// null, which clears the box.
			Size	newSize		= new Size(origPicitureBox.Width, origPicitureBox.Height) ;
			Bitmap	newBitmap	= new Bitmap(newSize.Width, newSize.Height) ;


			using(Graphics newGraphics	= Graphics.FromImage(newBitmap))
				newGraphics.DrawImage(image, 0, 0, newSize.Width, newSize.Height) ;


			return newBitmap ;
		}

		#endregion

		#region PictureBoxEvent 
		private void origPicitureBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{	
			if (e.Button == MouseButtons.Left)
			{
				CropPen				= new Pen(PenColor);
				CropPen.DashStyle	= CropDashStyle;
				CropX				= e.X;
				CropY				= e.Y;
				CropWidth			= 0;
				CropHeight			= 0;
			}
			origPicitureBox.Refresh();
		}

		private void origPicitureBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{		
				// Repainting first erases the rectangle drawn on the previous move, because
				// drawing through CreateGraphics is not kept by the control.
				origPicitureBox.Refresh();
				// Dragging up or left gives a negative width or height, which the release handler
				// then ignores.
				CropWidth = e.X - CropX;
				CropHeight = e.Y - CropY;			
				using(Graphics g = origPicitureBox.CreateGraphics())
					g.DrawRectangle(CropPen, CropX, CropY, CropWidth, CropHeight);
			}
		}

		private void origPicitureBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{	
			// Any button release lands here. For example, a drag from (40,30) to (140,90) gives a
			// 100 by 60 crop, which is then stretched to 280 by 248.
			if (CropWidth > 0 && CropHeight > 0 && origPicitureBox.Image != null)
			{
				Rectangle rect			= new Rectangle(CropX, CropY, CropWidth, CropHeight);
				Bitmap bmap				= new Bitmap(origPicitureBox.Image,origPicitureBox.Image.Width,origPicitureBox.Image.Height );
				Bitmap img				= new Bitmap(CropWidth, CropHeight);
				Graphics g				= Graphics.FromImage(img);
			
				// Copies the source rectangle of the displayed image to the top-left of the new
				// bitmap, at its pixel size.
				g.DrawImage(bmap, 0, 0, rect, GraphicsUnit.Pixel);
				
				cropPictureBox.Image	= ResizeImage(img);
			}

			origPicitureBox.Refresh();	
		}
		#endregion


	}
}
