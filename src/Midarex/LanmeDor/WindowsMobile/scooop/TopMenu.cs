/*
 * Main form of the app. It draws a scaled top menu with two tap targets, camera capture and
 * picture selection, runs the chosen capture or picker, and uploads the result through PostFile on
 * a worker thread while showing a preview and a progress bar. Static fields such as state,
 * displayMode, signal_abort, signal_error, lastError, progress_now and progress_max are shared
 * with PostFile and read by OnPaint. A 100 ms timer repaints, reloads the images after a resize,
 * and on its first tick runs the boot job. prepareImage must run before any painting or
 * hit-testing, because it fills GR, the scaled bitmaps, the offsets and the zoom rate.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.WindowsMobile.Forms;
using Microsoft.WindowsMobile.Status; 

namespace Midarex.LanmeDor.WindowsMobile.scooop
{
	public class TopMenu : System.Windows.Forms.Form
	{
		//----------------------------------------------
		//PocketPC Shared Area
		
		private static readonly int DISPLAY_TOPMENU=0;
		/// <summary>
		/// displayMode chooses which of the three screens OnPaint draws: menu, sending progress, or
		/// busy text.
		/// </summary>
		private static readonly int DISPLAY_PROGRESS=1;
		private static readonly int DISPLAY_BUSY=2;
		public static   int displayMode=DISPLAY_TOPMENU;
		
		/// <summary>
		/// tickCount counts paints, and OnPaint uses its 4 bit to blink the sending text.
		/// </summary>
		static int tickCount=0;
		/// <summary>
		/// signal_abort is set by the Cancel button and read by PostFile's copy loop. signal_error
		/// is set by PostFile on any failure. lastError holds the HTTP status, or 0 when none was
		/// received.
		/// </summary>
		public static   bool signal_abort=false;
		public static   bool signal_error=false;
		public static HttpStatusCode lastError=0;
		
		/// <summary>
		/// Raw bitmaps loaded from disk and their copies scaled to the client area; previewImage is
		/// the scaled picture being sent, or null.
		/// </summary>
		private Bitmap backImageRaw;
		private Bitmap cursorImageRaw;
		private Bitmap backImage;
		private Bitmap cursorImage;
		private Bitmap previewImage;
		
		/// <summary>
		/// Filled from ResizeImage by prepareImage; zrx and zry use them to map GR's design
		/// coordinates to screen pixels.
		/// </summary>
		private int offsetx;
		private int offsety;
		private double zoomRate;
		
		
		
		
		private static MisaNex.SettingData setting=null;
		
		
		/// <summary>
		/// selected is 0 for none, 1 for camera and 2 for picture selection; select_animecnt drives
		/// the cursor blink.
		/// </summary>
		public static int selected=0;
		public static int select_animecnt=0;
		
		/// <summary>
		/// Menu items and taps are ignored unless state is STATE_TOPMENU, which stops a second
		/// capture or upload from starting mid-flow.
		/// </summary>
		public static readonly int STATE_TOPMENU=0;
		public static readonly int STATE_INTOCAPTURE=1;
		public static readonly int STATE_FILEPOST=2;
		public static readonly int STATE_FILEPOSTDONE=3;
		public static int state=STATE_TOPMENU;
		
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private Button buttonCancel;
		private MenuItem menuItem3;
		
		
		/// <summary>
		/// Bytes sent so far and the file size in bytes; the bar is drawn only when both are
		/// non-zero.
		/// </summary>
		public static int progress_now=0;
		public static int progress_max=0;
		
		
		private MenuItem menuItem4;
		
		
		/// <summary>
		/// GR is indexed by CAMERA, SELPIC, CAMERA_TEXT and SELPIC_TEXT. The first two are tap
		/// targets the size of the raw cursor image, and the text rectangles start just below them
		/// with zero height.
		/// </summary>
		private Rectangle[] GR;
		
		private static readonly int CAMERA=0;
		private static readonly int SELPIC=1;
		private static readonly int CAMERA_TEXT=2;
		private static readonly int SELPIC_TEXT=3;
		
		/// <summary>
		/// Set by Resize and consumed on the next timer tick, which reloads the images for the new
		/// size.
		/// </summary>
		private bool orientationChanged=false;
		
		
		/// <summary>
		/// Scales a design coordinate, then shifts it. For example, zoomRate 1.5, offsetx 10 and a
		/// = 107 give (int)160.5 + 10 = 170.
		/// </summary>
		private int zrx(double a){
			return (int)(a*zoomRate)+offsetx;
		}
		private int zry(double a){
			return (int)(a*zoomRate)+offsety;
		}
		
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			

			// Drawing into an off-screen bitmap and copying it once, together with the empty
			// OnPaintBackground, avoids flicker.
			using (Bitmap bufferbmp=new Bitmap(ClientSize.Width,ClientSize.Height))
			using(Graphics g=Graphics.FromImage(bufferbmp) ){
				tickCount++;
				if(displayMode==DISPLAY_TOPMENU){
					if(backImage!=null){
						g.DrawImage(backImage,0,0);
					}
					if(selected!=0){
						int x=0;
						int y=0;
						if(selected==1){
							x=zrx( GR[CAMERA].X);
							y=zry( GR[CAMERA].Y);
						}
						if(selected==2){
							x=zrx( GR[SELPIC].X);
							y=zry( GR[SELPIC].Y);
						}
						Rectangle destRect=new Rectangle(x, y, cursorImage.Width, cursorImage.Height);
						ImageAttributes imageAttribute = new ImageAttributes();
					        // The cursor's top-left pixel colour is used as the transparency key.
					        Color transparentColor = this.GetTransparentColor(cursorImage);
					        imageAttribute.SetColorKey(transparentColor, transparentColor);
					        // The cursor is drawn only for even select_animecnt, so the 0 to 4
					        // loop in TopMenu_MouseDown shows it on steps 0, 2 and 4.
					        if( (select_animecnt&1)==0 ){
					        	g.DrawImage(cursorImage, destRect, 0, 0, destRect.Width, destRect.Height, GraphicsUnit.Pixel, imageAttribute);
					        }
					}
					SolidBrush br=new SolidBrush(Color.White); 
					
					String s=MisaNex.Properties.Resources.Camera;
					br.Color=Color.FromArgb(255,255,255);
					RectangleF destRect2 = new RectangleF(zrx( GR[CAMERA_TEXT].X),zry( GR[CAMERA_TEXT].Y),
					                                      GR[CAMERA_TEXT].Width,40);
					
					Font ft=new Font("ＭＳ\u3000ゴシック",9,FontStyle.Bold);
					StringFormat sf=new StringFormat();
					sf.Alignment=StringAlignment.Center;
					
					
					g.DrawString(s, ft, br, destRect2, sf);
					
					s=MisaNex.Properties.Resources.SelectPhoto;
					destRect2 = new RectangleF(zrx( GR[SELPIC_TEXT].X),zry( GR[SELPIC_TEXT].Y),
					                                      GR[SELPIC_TEXT].Width,40);
					
					g.DrawString(s, ft, br, destRect2, sf);
				}else if(displayMode==DISPLAY_PROGRESS){
					
					SolidBrush br=new SolidBrush(Color.White);
					if(previewImage!=null){
						Rectangle destRect = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);
						ImageAttributes imageAttribute = new ImageAttributes();
						g.DrawImage(previewImage, destRect, 0, 0, previewImage.Width, previewImage.Height, GraphicsUnit.Pixel, imageAttribute);
					}else{
						br.Color=Color.FromArgb(255,255,255);
						RectangleF previewTextRect = new RectangleF(0,ClientSize.Height/2-ClientSize.Height/6,ClientSize.Width,40);
						Font previewFont=new Font("ＭＳ\u3000ゴシック",9,FontStyle.Bold);
						StringFormat previewFormat=new StringFormat();
						previewFormat.Alignment=StringAlignment.Center;
						String previewText=MisaNex.Properties.Resources.PreviewNotAvailable;
						
						g.DrawString(previewText, previewFont, br, previewTextRect, previewFormat);
					}

					// Bar width is the width times sent over total. For example, a 240-pixel width
					// with 5,000 of 20,000 bytes sent gives 60 pixels. The non-zero check avoids
					// dividing by zero.
					if( progress_max!=0 && progress_now!=0){
						br.Color=Color.FromArgb(255,100,0);
						Rectangle destRect = new Rectangle(0, ClientSize.Height/2,ClientSize.Width*progress_now/progress_max,40);
						g.FillRectangle(br, destRect);	
					}
					
					br.Color=Color.FromArgb(255,255,255);
					// The text is yellow for four paints out of every eight and white otherwise.
					if( (tickCount&4)==0 ){
						br.Color=Color.FromArgb(255,255,0);
					}
					RectangleF destRect2 = new RectangleF(0,ClientSize.Height/2+3,ClientSize.Width,40);
					Font ft=new Font("ＭＳ\u3000ゴシック",9,FontStyle.Bold);
					StringFormat sf=new StringFormat();
					sf.Alignment=StringAlignment.Center;
					
					String s=MisaNex.Properties.Resources.FileSending;
					
					g.DrawString(s, ft, br, destRect2, sf);
				}else if(displayMode==DISPLAY_BUSY){
					SolidBrush br=new SolidBrush(Color.White);
					
					br.Color=Color.FromArgb(255,255,255);
					
					RectangleF destRect2 = new RectangleF(0,ClientSize.Height/2+3,ClientSize.Width,40);
					Font ft=new Font("ＭＳ\u3000ゴシック",14,FontStyle.Bold);
					StringFormat sf=new StringFormat();
					sf.Alignment=StringAlignment.Center;
					String s=MisaNex.Properties.Resources.Processing;
					
					g.DrawString(s, ft, br, destRect2, sf);

				}
				e.Graphics.DrawImage(bufferbmp, 0, 0);
			}

			base.OnPaint(e);
		}
		
		/// <summary>
		/// Runs every 100 ms on the UI thread. The boot job runs only on the first tick. If the
		/// settings are incomplete it opens the account form; otherwise, when bootModeDirectCamera
		/// is non-zero, it goes straight to camera capture and upload.
		/// </summary>
		protected virtual void TimerOnTick(Object obj, EventArgs ea){
			if(orientationChanged){
				prepareImage();
			}
			if(bootTimeJob){
				bootTimeJob=false;
				
				if(setting.isNotDone()){
					AccountSettingForm f=new AccountSettingForm(setting);
					f.Owner=this;
					f.ShowDialog();
				}else if(setting.bootModeDirectCamera!=0){
					
					state=STATE_INTOCAPTURE;
					displayMode=DISPLAY_BUSY;
					Application.DoEvents();this.Refresh();
					
					String filename;
					MisaNex.MediaCaputure mc=new MisaNex.MediaCaputure();
					filename=mc.CaptureCamera(this, setting);
					
					Application.DoEvents();this.Refresh();
					postMediaFile(filename, true);
				}
			}
			this.Invalidate();
		}


		/// <summary>
		/// Left empty because OnPaint covers the whole client area with its buffer.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
	    {
	    }

		
		private Color GetTransparentColor(Bitmap image)
	    {
	        return image.GetPixel(0,0);
	    }
		

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Directory of the executing module, from which the layout images are loaded.
		/// </summary>
		private static string currentFolder(){
			return Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
		}
		
		
		#region Windows フォーム デザイナで生成されたコード
		
		private static bool bootTimeJob=true;
		
		static void Main()
		{
			// Settings are loaded before the form is built, because the constructor and timer read
			// them.
			setting=new MisaNex.SettingData();
			setting.load();
			Application.Run(new TopMenu(setting));
		}
		
		private Size toHalf(Size s){
			return new Size(s.Width/2,s.Height/2);
		}
		
		public TopMenu(MisaNex.SettingData _setting)
		{
			setting=_setting;

			InitializeComponent();
			prepareImage();
			
			// Modes 3 and 4 are the small layouts, so the Cancel button is halved there.
			int mode=getDisplayMode();
			if(mode==3||mode==4){
				buttonCancel.Size=toHalf(buttonCancel.Size);
			}
			
			System.Windows.Forms.Timer tm=new System.Windows.Forms.Timer();
			tm.Interval=100;
			tm.Tick +=new EventHandler(this.TimerOnTick);
			tm.Enabled=true;
		}
      
      /// <summary>
      /// The first match wins: 480x536 gives 1, 640x376 gives 2, 240x268 gives 3 and 320x188 gives
      /// 4, else 0. For example, 320x240 fails the portrait check on height and gives 4.
      /// </summary>
      private int getDisplayMode(){
      	int mode=0;
      	int videoWidth;
      	int videoHeight;
      	
           Size _dispSize=this.ClientSize;
           videoWidth=_dispSize.Width;
           videoHeight=_dispSize.Height;

            if(videoWidth>=480 && videoHeight>=536){
            	mode=1;
            }else if (videoWidth>=640 && videoHeight>=376){
            	mode=2;
            }else if (videoWidth>=240 && videoHeight>=268){
            	mode=3;
            }else if (videoWidth>=320 && videoHeight>=188){
            	mode=4;
            }
      	return mode;
      }
			

		
		
		/// <summary>
		/// Disposes the previous bitmaps, loads the background and cursor for the current mode
		/// (mode 0 uses the small portrait set), and sets GR in design pixels. The background is
		/// then fit to the client area, its offset and zoom are kept, and the cursor is scaled by
		/// the same zoom so it lines up with GR.
		/// </summary>
		private void prepareImage(){
			
			if(backImageRaw!=null){
				backImageRaw.Dispose();
			}
			if(backImage!=null){
				backImage.Dispose();
			}
			if(cursorImageRaw!=null){
				cursorImageRaw.Dispose();
			}
			if(cursorImage!=null){
				cursorImage.Dispose();
			}
			
			int mode=getDisplayMode();
			
			if(mode==1){
				backImageRaw = new Bitmap(Path.Combine(currentFolder(),"scoop_wm_l_v_base.png"));
				cursorImageRaw = new Bitmap(Path.Combine(currentFolder(),"scoop_wm_l_white.png"));
				this.GR=new Rectangle[]{
						new Rectangle(107,3,cursorImageRaw.Width, cursorImageRaw.Height),
						new Rectangle(107,270,cursorImageRaw.Width, cursorImageRaw.Height),
						new Rectangle(107,3+cursorImageRaw.Height,cursorImageRaw.Width, 0),
						new Rectangle(107,270+cursorImageRaw.Height,cursorImageRaw.Width,0)
				};
			}else if(mode==2){
				backImageRaw = new Bitmap(Path.Combine(currentFolder(),"scoop_wm_l_h_base.png"));
				cursorImageRaw = new Bitmap(Path.Combine(currentFolder(),"scoop_wm_l_white.png"));
				this.GR=new Rectangle[]{
						new Rectangle(43,64,cursorImageRaw.Width, cursorImageRaw.Height),
						new Rectangle(332,64,cursorImageRaw.Width, cursorImageRaw.Height),
						new Rectangle(43,64+cursorImageRaw.Height,cursorImageRaw.Width, 0),
						new Rectangle(332,64+cursorImageRaw.Height,cursorImageRaw.Width,0)
				};
			}else if(mode==3 || mode==0){
				backImageRaw = new Bitmap(Path.Combine(currentFolder(),"scoop_wm_s_v_base.png"));
				cursorImageRaw = new Bitmap(Path.Combine(currentFolder(),"scoop_wm_s_white.png"));
				this.GR=new Rectangle[]{
						new Rectangle(62,0,cursorImageRaw.Width, cursorImageRaw.Height),
						new Rectangle(62,135,cursorImageRaw.Width, cursorImageRaw.Height),
						new Rectangle(62,cursorImageRaw.Height,cursorImageRaw.Width, 0),
						new Rectangle(62,135+cursorImageRaw.Height,cursorImageRaw.Width,0)
						};
			}else if(mode==4){
				backImageRaw = new Bitmap(Path.Combine(currentFolder(),"scoop_wm_s_h_base.png"));
				cursorImageRaw = new Bitmap(Path.Combine(currentFolder(),"scoop_wm_s_white.png"));
				this.GR=new Rectangle[]{
						new Rectangle(32,10,cursorImageRaw.Width, cursorImageRaw.Height),
						new Rectangle(175,10,cursorImageRaw.Width, cursorImageRaw.Height),
						new Rectangle(32,10+cursorImageRaw.Height,cursorImageRaw.Width, 0),
						new Rectangle(175,10+cursorImageRaw.Height,cursorImageRaw.Width,0)
						};
			}
			
			
			MisaNex.ResizeImage ri;
			MisaNex.ResizeImage ri2;
			
			ri = new MisaNex.ResizeImage(backImageRaw,this.ClientSize.Width, this.ClientSize.Height);
			backImage=ri.ResizedBitmap;
			this.offsetx=ri.Offsetx;
			this.offsety=ri.Offsety;
			this.zoomRate=ri.ZoomRate;
			
			ri2= new MisaNex.ResizeImage(cursorImageRaw, zoomRate);
			cursorImage=ri2.ResizedBitmap;
			
			this.orientationChanged=false;
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
		if(state!=STATE_TOPMENU)
		{
				return;
		}
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			if(state!=STATE_TOPMENU)
			{
				return;
			}
			Application.Exit();
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			if(state!=STATE_TOPMENU)
			{
				return;
			}
			AccountSettingForm f=new AccountSettingForm(setting);
			f.Owner=this;
			f.ShowDialog();
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			if(state!=STATE_TOPMENU)
			{
				return;
			}
			CameraSettings f=new CameraSettings(setting);
			f.Owner=this;
			f.ShowDialog();
		}

		private void TopMenu_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(state!=STATE_TOPMENU)
			{
				return;
			}
			
			bool isMediaFromCamera=false;
			string filename=null;
			
			// Hit-testing is strictly inside the scaled rectangle, so taps on the edges are
			// ignored.
			if( e.X>zrx( GR[CAMERA].Left) && e.X<zrx( GR[CAMERA].Right)
			   && e.Y>zry( GR[CAMERA].Top) && e.Y<zry( GR[CAMERA].Bottom)){
				
			   	state=STATE_INTOCAPTURE;
			   	selected=1;
			   	// Five 100 ms steps blink the cursor; Sleep blocks the UI thread, so DoEvents and
			   	// Refresh are needed to show each step.
			   	for(int i=0;i<5;i++){
			   	select_animecnt=i;
			   	Thread.Sleep(100);
			   	Application.DoEvents();
			   	this.Refresh();
			   	}
			   	displayMode=DISPLAY_BUSY;
			   	
			   	MisaNex.MediaCaputure mc=new MisaNex.MediaCaputure();
			   	// Only a camera capture sets isMediaFromCamera, which later decides whether the
			   	// file may be deleted.
			   	filename=mc.CaptureCamera(this, setting);
			   isMediaFromCamera=true;
				Application.DoEvents();this.Refresh();
				
				
				
			}

			if( e.X>zrx( GR[SELPIC].Left) && e.X<zrx( GR[SELPIC].Right)
			   && e.Y>zry( GR[SELPIC].Top) && e.Y<zry( GR[SELPIC].Bottom)){
			   	
			   	state=STATE_INTOCAPTURE;
			   	selected=2;
			   	for(int i=0;i<5;i++){
			   	select_animecnt=i;
			   	Thread.Sleep(100);
				Application.DoEvents();
				this.Refresh();
			   	}
				displayMode=DISPLAY_BUSY;
				using(Microsoft.WindowsMobile.Forms.SelectPictureDialog fdlg = new Microsoft.WindowsMobile.Forms.SelectPictureDialog()){
		        fdlg.Owner = this;
		        fdlg.Filter = "Image Files(*.BMP;*.JPG;*.GIF;*.PNG;*.3GP;*.WMV;*.AVI)|*.BMP;*.JPG;*.GIF;*.PNG;*.3GP;*.WMV;*.AVI";
		        if (DialogResult.OK == fdlg.ShowDialog())
		        {
		            filename=fdlg.FileName;
		        }
				}
		        
		        Application.DoEvents();this.Refresh();
		    }
			
			// filename stays null if the tap missed both targets or the picker was cancelled, and
			// postMediaFile then just returns to the menu.
			postMediaFile(filename,isMediaFromCamera);
		}
		/// <summary>
		/// Retries until an upload succeeds or the user declines. Each attempt shows the progress
		/// screen, builds a preview (null if the file can't be loaded as a bitmap), and runs
		/// PostFile.outFile on a new thread. Meanwhile it polls Join every 100 ms and pumps
		/// messages, so painting and the Cancel button keep working.
		/// </summary>
		private void postMediaFile(string filename, bool isMediaFromCamera){

			if( filename!=null){
				while(true){
				displayMode=DISPLAY_PROGRESS;
				buttonCancel.Visible=true;
				this.buttonCancel.Location = new Point(ClientSize.Width/2-buttonCancel.Size.Width/2, 
				                                       ClientSize.Height/2+ClientSize.Height/6);
				try{
					if(previewImage!=null){
						previewImage.Dispose();
					}
					using(Image img=new Bitmap(filename)){
						MisaNex.ResizeImage ri = new MisaNex.ResizeImage(img, this.ClientSize.Width, this.ClientSize.Height);
						previewImage=ri.ResizedBitmap;
					}
				}catch(Exception){
					previewImage=null;
				}
				Application.DoEvents();
				
				MisaNex.Connection cc=new MisaNex.Connection();
				
				
				cc.DoTcpConnection();
				
				PostFile pf=new PostFile(filename, "http://"+setting.proxyaddr+":8080/"+setting.node+"/"+setting.getDirStringValue(setting.dir_select)+"/",
				                         setting.mailaddr,setting.password);
					
				Thread oThread = new Thread(new ThreadStart(pf.outFile));
				oThread.Start();
				while(!oThread.Join(100)){
					Application.DoEvents();
				}

				if( signal_error==false){
					break;
				}
					String s;
					// Known HTTP statuses get their own resource text, any other non-zero status
					// is shown by name, and 0 (no response) shows a blank.
					if(lastError==HttpStatusCode.NotFound){
						s=MisaNex.Properties.Resources.Error404;
					}else if(lastError==HttpStatusCode.Unauthorized){
						s=MisaNex.Properties.Resources.Error403;
					}else if(lastError==HttpStatusCode.BadGateway){
						s=MisaNex.Properties.Resources.Error502;
					}else if(lastError!=0){
						s=lastError.ToString();
					}else{
						s=" ";
					}
					if(MessageBox.Show(MisaNex.Properties.Resources.ErrorSend+s+"\r\n"+
					                MisaNex.Properties.Resources.ErrorAskRetry,"Scooop",
					                MessageBoxButtons.YesNo,MessageBoxIcon.Question
					                ,MessageBoxDefaultButton.Button1)!=DialogResult.Yes){
						break;
					}
				// Progress is cleared so the bar restarts on the next attempt.
				progress_now=progress_max=0;
				}
				
				// When mediaSave_select is 0, a camera capture is deleted after the upload; picked
				// files are never deleted, and delete errors are ignored.
				if(setting.mediaSave_select==0){
					if(isMediaFromCamera==true){
						try{
							System.IO.File.Delete(filename);
						} catch (Exception){
						}
					}
				   
				}
				if( signal_error==false){
					MessageBox.Show(MisaNex.Properties.Resources.FileUploadComplete,
					                this.Text,MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
				}
				   			    state=STATE_FILEPOSTDONE;
				// Resets the shared flags and progress so the next upload starts clean and the
				// menu accepts taps again.
				progress_now=progress_max=0;
				displayMode=DISPLAY_TOPMENU;
		        signal_abort=false;
		        state=STATE_TOPMENU;
			    this.Enabled = true;
			    buttonCancel.Visible=false;
			}else{
				displayMode=DISPLAY_TOPMENU;
				state=STATE_TOPMENU;
			}
			selected=0;
		}
		
		/// <summary>
		/// Builds the menu and the Cancel button from resources and wires the MouseDown and Resize
		/// handlers.
		/// </summary>
		void InitializeComponent()
      {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TopMenu));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			resources.ApplyResources(this.menuItem1, "menuItem1");
			this.menuItem1.MenuItems.Add(this.menuItem3);
			this.menuItem1.MenuItems.Add(this.menuItem4);
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem3
			// 
			resources.ApplyResources(this.menuItem3, "menuItem3");
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem4
			// 
			resources.ApplyResources(this.menuItem4, "menuItem4");
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem2
			// 
			resources.ApplyResources(this.menuItem2, "menuItem2");
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// TopMenu
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.Black;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.buttonCancel);
			this.ForeColor = System.Drawing.Color.White;
			this.Menu = this.mainMenu1;
			this.Name = "TopMenu";
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TopMenu_MouseDown);
			this.Resize += new System.EventHandler(this.TopMenu_Resize);
			this.ResumeLayout(false);
      }
      #endregion

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// PostFile's copy loop stops at its next chunk, skips the closing boundary, and
			// outFile abandons the request.
			signal_abort=true;
		}

		private void TopMenu_Resize(object sender, System.EventArgs e)
		{
			// Only flags the change; the images are reloaded on the next timer tick.
			this.orientationChanged=true;
		}
	}
}
