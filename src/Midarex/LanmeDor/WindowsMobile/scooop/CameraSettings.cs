/*
 * Presents a settings form for capture mode, still quality, resolution, video time limit, media
 * save location and launching straight into the camera, and writes every change straight back
 * through the shared SettingData object. The constructor stores that object in a static field
 * before any control is touched, because each event handler reads and writes it and calls save()
 * at once, with no separate OK step. Camera or video mode decides which stored width, height and
 * resolution index the shared controls edit. The form may halve its own layout on certain screen
 * sizes, and closing is blocked until both resolution boxes hold digits only. A second namespace
 * declares AlphaBlend enums and structures, P/Invoke entry points in coredll.dll and aygshell.dll,
 * and a helper that attaches the soft keyboard to a form.
 */
namespace Midarex.LanmeDor.WindowsMobile.scooop
{
    using System;
    using System.Text;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;

    using Microsoft.WindowsMobile.Status;

    using MisaNex;


    /// <summary>
    /// アプリケーション開始画面
    /// </summary>
    public class CameraSettings: Form
    {
        /// <summary>
        /// OnPaint returns at once while this is null, so the paint path below runs only once
        /// something assigns it.
        /// </summary>
        private Bitmap back; //background buffer

        private System.Windows.Forms.Label labelKind;
        private System.Windows.Forms.Label labelQuality;
        private System.Windows.Forms.Label labelResolution;
        private System.Windows.Forms.Label labelTimeLimit;
        private System.Windows.Forms.ComboBox comboBoxQuality;
        private System.Windows.Forms.ComboBox comboBoxResolution;
        private System.Windows.Forms.ComboBox comboBoxTimeLimit;
        private System.Windows.Forms.RadioButton radioButtonCamera;
        private System.Windows.Forms.RadioButton radioButtonVideo;

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.CheckBox checkBoxMediaSave;

        private System.Windows.Forms.TextBox textBoxResolutionW;
        private System.Windows.Forms.TextBox textBoxResolutionH;
        private System.Windows.Forms.Label labelX;
        private System.Windows.Forms.CheckBox checkBoxLaunchCamera;

        /// <summary>
        /// Static, so it is shared by every instance; each constructor replaces it. Every handler
        /// below changes a field on it and then calls save().
        /// </summary>
        private static MisaNex.SettingData setting;

        /// <summary>
        /// Takes the colour of the top-left pixel (0,0) as the colour to treat as transparent.
        /// </summary>
        private Color GetTransparentColor(Bitmap image) {
            return image.GetPixel(0, 0);
        }
        /// <summary>
        /// ダブルバッファリング
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // With no background bitmap, the base painting is skipped as well.
            if (this.back == null) return;

            // The buffer is sized to the client area and disposed after it is copied to the screen
            // at the origin.
            using (Bitmap membuf = new Bitmap(this.ClientSize.Width, ClientSize.Height))
            {
                using (Graphics g = Graphics.FromImage(membuf))
                {
                    tickCount++;
                }
                e.Graphics.DrawImage(membuf, 0, 0);
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Static counter, raised once per painted frame in OnPaint and shared across instances.
        /// </summary>
        private static int tickCount;

        /// <summary>
        /// Timerイベント：再描画
        /// </summary>
        /// <param name="obj"></param>
        protected virtual void TimerOnTick(object obj, EventArgs ea)
        {
            // Invalidate queues a repaint, so each tick ends up in OnPaint.
            Invalidate();
        }

        /// <summary>
        /// Point parameter toHalf
        /// </summary>
        Point toHalf(Point p)
        {
            // Integer division truncates toward zero, e.g. (101, 51) becomes (50, 25).
            return new Point(p.X / 2, p.Y / 2);
        }
        /// <summary>
        /// Size parameter toHalf
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        Size toHalf(Size s)
        {
            return new Size(s.Width / 2, s.Height / 2);
        }

        /// <summary>
        /// half button size and layout
        /// </summary>
        void halfsizeFormset()
        {
            // Each control's position and size are halved in the same way, so the layout shrinks
            // about the form's top-left corner and keeps its proportions except for truncation.
            labelKind.Location=toHalf(labelKind.Location);
            labelKind.Size = toHalf(labelKind.Size);
            
            labelQuality.Location = toHalf(labelQuality.Location);
            labelQuality.Size = toHalf(labelQuality.Size);

            labelResolution.Location = toHalf(labelResolution.Location);
            labelResolution.Size = toHalf(labelResolution.Size);

            labelTimeLimit.Location = toHalf(labelTimeLimit.Location);
            labelTimeLimit.Size = toHalf(labelTimeLimit.Size);

            comboBoxQuality.Location = toHalf(comboBoxQuality.Location);
            comboBoxQuality.Size = toHalf(comboBoxQuality.Size);

            comboBoxResolution.Location = toHalf(comboBoxResolution.Location);
            comboBoxResolution.Size = toHalf(comboBoxResolution.Size);

            textBoxResolutionW.Location = toHalf(textBoxResolutionW.Location);
            textBoxResolutionW.Size = toHalf(textBoxResolutionW.Size);

            textBoxResolutionH.Location = toHalf(textBoxResolutionH.Location);
            textBoxResolutionH.Size = toHalf(textBoxResolutionH.Size);

            labelX.Location = toHalf(labelX.Location);
            labelX.Size = toHalf(labelX.Size);

            comboBoxTimeLimit.Location = toHalf(comboBoxTimeLimit.Location);
            comboBoxTimeLimit.Size = toHalf(comboBoxTimeLimit.Size);

            radioButtonCamera.Location = toHalf(radioButtonCamera.Location);
            radioButtonCamera.Size = toHalf(radioButtonCamera.Size);

            radioButtonVideo.Location = toHalf(radioButtonVideo.Location);
            radioButtonVideo.Size = toHalf(radioButtonVideo.Size);

            checkBoxMediaSave.Location = toHalf(checkBoxMediaSave.Location);
            checkBoxMediaSave.Size = toHalf(checkBoxMediaSave.Size);

            checkBoxLaunchCamera.Location = toHalf(checkBoxLaunchCamera.Location);
            checkBoxLaunchCamera.Size = toHalf(checkBoxLaunchCamera.Size);

            // The form's own client area and screen position are halved last, so the halved
            // controls still fit inside it.
            ClientSize = toHalf(ClientSize);
            Location = toHalf(Location);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CameraSettings(SettingData _setting)
        {
            setting = _setting;

 
            int width, height;
            // These are read before InitializeComponent runs, so they hold the client size the
            // form has before the designer resources are applied.
            width = this.ClientSize.Width;
            height = this.ClientSize.Height;

            InitializeComponent();

            //
            // 横幅240未満は扱わない。一定以上の横幅のときに限って処理する
            //
            if (width < 480 || height < 536)
            {
                // Halving happens only when width < 480 or height < 536, width < 640 or height <
                // 376, and then either 240x268 or 320x188 is met. E.g. 240x268 is halved; 320x200
                // fails 268 but meets 320x188 and is halved; 480x536 and 200x300 are left
                // unchanged.
                if (width < 640 || height < 376)
                {
                    if (width >= 240 && height >= 268)
                    {
                        halfsizeFormset();
                    }
                    else if (width >= 320 && height >= 188)
                    {
                        halfsizeFormset();
                    }
                }
            }

            if (setting.mediaSave_select == 1)
            {
                // Changing Checked raises CheckStateChanged, which writes the same value back and
                // saves again.
                checkBoxMediaSave.Checked = true;
            }
            else
            {
                checkBoxMediaSave.Checked = false;
            }

            if (setting.bootModeDirectCamera == 1)
            {
                checkBoxLaunchCamera.Checked = true;
            }
            else
            {
                checkBoxLaunchCamera.Checked = false;
            }

            // 0 means camera (still) mode and any other value means video. The Checked properties
            // are set directly here, so the radio Click handlers do not run.
            if (setting.captureMode_select == 0)
            {
                radioButtonCamera.Checked = true;
                radioButtonVideo.Checked = false;
                FormModeCamera();
            }
            else
            {
                radioButtonCamera.Checked = false;
                radioButtonVideo.Checked = true;
                FormModeVideo();
            }
            // Assigning the index raises SelectedIndexChanged, which stores the same index and
            // saves. The value must be a valid index for the items, which are three in each of
            // these lists.
            comboBoxQuality.SelectedIndex = setting.stillQuality_select;
            comboBoxTimeLimit.SelectedIndex = setting.videoTimeLimit_select;
        }

        private void label1_ParentChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// デザイナ変数
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraSettings));
            this.labelKind = new System.Windows.Forms.Label();
            this.labelQuality = new System.Windows.Forms.Label();
            this.labelResolution = new System.Windows.Forms.Label();
            this.labelTimeLimit = new System.Windows.Forms.Label();
            this.comboBoxQuality = new System.Windows.Forms.ComboBox();
            this.comboBoxResolution = new System.Windows.Forms.ComboBox();
            this.comboBoxTimeLimit = new System.Windows.Forms.ComboBox();
            this.radioButtonCamera = new System.Windows.Forms.RadioButton();
            this.radioButtonVideo = new System.Windows.Forms.RadioButton();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.checkBoxMediaSave = new System.Windows.Forms.CheckBox();
            this.textBoxResolutionW = new System.Windows.Forms.TextBox();
            this.textBoxResolutionH = new System.Windows.Forms.TextBox();
            this.labelX = new System.Windows.Forms.Label();
            this.checkBoxLaunchCamera = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labelKind
            // 
            resources.ApplyResources(this.labelKind, "labelKind");
            this.labelKind.ForeColor = System.Drawing.Color.DimGray;
            this.labelKind.Name = "labelKind";
            // 
            // labelQuality
            // 
            this.labelQuality.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.labelQuality, "labelQuality");
            this.labelQuality.Name = "labelQuality";
            // 
            // labelResolution
            // 
            this.labelResolution.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.labelResolution, "labelResolution");
            this.labelResolution.Name = "labelResolution";
            // 
            // labelTimeLimit
            // 
            resources.ApplyResources(this.labelTimeLimit, "labelTimeLimit");
            this.labelTimeLimit.ForeColor = System.Drawing.Color.DimGray;
            this.labelTimeLimit.Name = "labelTimeLimit";
            // 
            // comboBoxQuality
            // 
            this.comboBoxQuality.BackColor = System.Drawing.Color.DimGray;
            this.comboBoxQuality.ForeColor = System.Drawing.Color.White;
            this.comboBoxQuality.Items.Add(resources.GetString("comboBoxQuality.Items"));
            this.comboBoxQuality.Items.Add(resources.GetString("comboBoxQuality.Items1"));
            this.comboBoxQuality.Items.Add(resources.GetString("comboBoxQuality.Items2"));
            resources.ApplyResources(this.comboBoxQuality, "comboBoxQuality");
            this.comboBoxQuality.Name = "comboBoxQuality";
            this.comboBoxQuality.SelectedIndexChanged += new System.EventHandler(this.comboBoxQuality_SelectedIndexChanged);
            // 
            // comboBoxResolution
            // 
            this.comboBoxResolution.BackColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.comboBoxResolution, "comboBoxResolution");
            this.comboBoxResolution.ForeColor = System.Drawing.Color.White;
            this.comboBoxResolution.Items.Add(resources.GetString("comboBoxResolution.Items"));
            this.comboBoxResolution.Items.Add(resources.GetString("comboBoxResolution.Items1"));
            this.comboBoxResolution.Items.Add(resources.GetString("comboBoxResolution.Items2"));
            this.comboBoxResolution.Items.Add(resources.GetString("comboBoxResolution.Items3"));
            this.comboBoxResolution.Name = "comboBoxResolution";
            this.comboBoxResolution.SelectedIndexChanged += new System.EventHandler(this.comboBoxResolution_SelectedIndexChanged);
            // 
            // comboBoxTimeLimit
            // 
            this.comboBoxTimeLimit.BackColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.comboBoxTimeLimit, "comboBoxTimeLimit");
            this.comboBoxTimeLimit.ForeColor = System.Drawing.Color.DimGray;
            this.comboBoxTimeLimit.Items.Add(resources.GetString("comboBoxTimeLimit.Items"));
            this.comboBoxTimeLimit.Items.Add(resources.GetString("comboBoxTimeLimit.Items1"));
            this.comboBoxTimeLimit.Items.Add(resources.GetString("comboBoxTimeLimit.Items2"));
            this.comboBoxTimeLimit.Name = "comboBoxTimeLimit";
            this.comboBoxTimeLimit.SelectedIndexChanged += new System.EventHandler(this.comboBoxTimeLimit_SelectedIndexChanged);
            // 
            // radioButtonCamera
            // 
            resources.ApplyResources(this.radioButtonCamera, "radioButtonCamera");
            this.radioButtonCamera.ForeColor = System.Drawing.Color.DimGray;
            this.radioButtonCamera.Name = "radioButtonCamera";
            this.radioButtonCamera.Click += new System.EventHandler(this.radioButtonCamera_Click);
            // 
            // radioButtonVideo
            // 
            resources.ApplyResources(this.radioButtonVideo, "radioButtonVideo");
            this.radioButtonVideo.ForeColor = System.Drawing.Color.DimGray;
            this.radioButtonVideo.Name = "radioButtonVideo";
            this.radioButtonVideo.Click += new System.EventHandler(this.radioButtonVideo_Click);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            resources.ApplyResources(this.menuItem1, "menuItem1");
            // 
            // menuItem2
            // 
            resources.ApplyResources(this.menuItem2, "menuItem2");
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // checkBoxMediaSave
            // 
            this.checkBoxMediaSave.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.checkBoxMediaSave, "checkBoxMediaSave");
            this.checkBoxMediaSave.Name = "checkBoxMediaSave";
            this.checkBoxMediaSave.CheckStateChanged += new System.EventHandler(this.checkBoxMediaSave_CheckStateChanged);
            // 
            // textBoxResolutionW
            // 
            this.textBoxResolutionW.BackColor = System.Drawing.Color.DimGray;
            this.textBoxResolutionW.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.textBoxResolutionW, "textBoxResolutionW");
            this.textBoxResolutionW.Name = "textBoxResolutionW";
            this.textBoxResolutionW.TextChanged += new System.EventHandler(this.textBoxResolutionW_TextChanged);
            this.textBoxResolutionW.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxResolutionW_Validating);
            // 
            // textBoxResolutionH
            // 
            this.textBoxResolutionH.BackColor = System.Drawing.Color.DimGray;
            this.textBoxResolutionH.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.textBoxResolutionH, "textBoxResolutionH");
            this.textBoxResolutionH.Name = "textBoxResolutionH";
            this.textBoxResolutionH.TextChanged += new System.EventHandler(this.textBoxResolutionH_TextChanged);
            this.textBoxResolutionH.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxResolutionH_Validating);
            // 
            // labelX
            // 
            this.labelX.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.labelX, "labelX");
            this.labelX.Name = "labelX";
            // 
            // checkBoxLaunchCamera
            // 
            this.checkBoxLaunchCamera.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.checkBoxLaunchCamera, "checkBoxLaunchCamera");
            this.checkBoxLaunchCamera.Name = "checkBoxLaunchCamera";
            this.checkBoxLaunchCamera.CheckStateChanged += new System.EventHandler(this.checkBoxLaunchCamera_CheckStateChanged);
            // 
            // CameraSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.DarkSlateGray;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.checkBoxLaunchCamera);
            this.Controls.Add(this.labelX);
            this.Controls.Add(this.textBoxResolutionH);
            this.Controls.Add(this.textBoxResolutionW);
            this.Controls.Add(this.checkBoxMediaSave);
            this.Controls.Add(this.radioButtonVideo);
            this.Controls.Add(this.radioButtonCamera);
            this.Controls.Add(this.comboBoxTimeLimit);
            this.Controls.Add(this.comboBoxResolution);
            this.Controls.Add(this.comboBoxQuality);
            this.Controls.Add(this.labelTimeLimit);
            this.Controls.Add(this.labelResolution);
            this.Controls.Add(this.labelQuality);
            this.Controls.Add(this.labelKind);
            this.ForeColor = System.Drawing.Color.White;
            this.Menu = this.mainMenu1;
            this.Name = "CameraSettings";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.CameraSettings_Closing);
            this.ResumeLayout(false);

        }
        #region イベント
        /// <summary>
        /// Cameraボタン
        /// </summary>
        private void radioButtonCamera_Click(object sender, EventArgs e)
        {
            // The mode is set before FormModeCamera, because filling the text boxes raises
            // TextChanged, and those handlers pick the still or video fields from
            // captureMode_select. In the other order, the still values would be written into the
            // video fields.
            setting.captureMode_select = 0;
            FormModeCamera();
            setting.save();
        }
        /// <summary>
        /// Videoボタン
        /// </summary>
        private void radioButtonVideo_Click(object sender, EventArgs e)
        {
            // As with camera, the mode must change first so that the TextChanged handlers store
            // the video values they are shown, not the still ones.
            setting.captureMode_select=1;
            FormModeVideo();
            setting.save();
        }
        #endregion
 
        #region 入力制御

        private string intToString(int no)
        {
            try
            {
                // Produces plain decimal text, e.g. 640 becomes "640"; a stored 0 becomes "0",
                // which the TextChanged handlers then decline to store.
                return no.ToString();
            }
            catch (FormatException)
            {
                return "";
            }
        }

        private int stringToInt(string str)
        {
            try
            {
                // Any text int.Parse rejects is mapped to 0: "" or "abc" hits FormatException, and
                // "99999999999" hits OverflowException. Callers treat 0 as "no value".
                return int.Parse(str);
            }
            catch (FormatException)
            {
                return 0;
            }
            catch (OverflowException)
            {
                return 0;
            }
        }

        private void FormModeCamera()
        {
            // The form is disabled while the mode-specific controls and texts are switched, and
            // enabled again afterwards.
            this.Enabled = false;
            labelQuality.Enabled = true;
            comboBoxQuality.Enabled = true;
            labelTimeLimit.Enabled = false;
            comboBoxTimeLimit.Enabled = false;
            // Setting Text raises the TextChanged handlers, which write these same numbers back to
            // the still fields and save.
            textBoxResolutionW.Text = intToString(setting.stillResolutionWidth);
            textBoxResolutionH.Text = intToString(setting.stillResolutionHeight);
            this.Enabled = true;
        }
        private void FormModeVideo()
        {
            this.Enabled = false;
            labelQuality.Enabled = false;
            comboBoxQuality.Enabled = false;
            labelTimeLimit.Enabled = true;
            comboBoxTimeLimit.Enabled = true;
            // Video mode shows the video width and height in the same two boxes that camera mode
            // uses for still values.
            textBoxResolutionW.Text = intToString(setting.videoResolutionWidth);
            textBoxResolutionH.Text = intToString(setting.videoResolutionHeight);
            this.Enabled = true;
        }
        private void comboBoxQuality_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is stored as-is, so its meaning depends on the order of the quality items
            // added in InitializeComponent.
            setting.stillQuality_select=comboBoxQuality.SelectedIndex;
            setting.save();
        }
        private void comboBoxResolution_SelectedIndexChanged(object sender, EventArgs e)
        {
            // One combo box serves both modes, so its index goes to the still or the video field
            // depending on the current capture mode.
            if (setting.captureMode_select == 0)
            {
                setting.stillResolution_select=comboBoxResolution.SelectedIndex;
            }
            else
            {
                setting.videoResolution_select=comboBoxResolution.SelectedIndex;
            }
            setting.save();
        }

        private void comboBoxTimeLimit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The time limit is stored even though the combo box is only enabled in video mode.
            setting.videoTimeLimit_select=comboBoxTimeLimit.SelectedIndex;
            setting.save();
        }
        #endregion

        #region フォーム制御

        private void menuItem2_Click(object sender, EventArgs e)
        {
            // Close raises Closing, so CameraSettings_Closing can still cancel it if a resolution
            // box holds anything but digits.
            this.Close();
        }

        /// <summary>
        /// TextBoxのチェック
        /// </summary>
        private void CameraSettings_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // 入力値が正当かどうか判定します。
            System.Text.RegularExpressions.Regex r =
                new System.Text.RegularExpressions.Regex("^[0-9]+$");

            // Both boxes must be one or more ASCII digits: "640" passes, while "", " 640", "-1"
            // and "6.4" fail. A failure shows a message and sets Cancel, so the form stays open.
            if (!r.IsMatch(textBoxResolutionW.Text) ||
                !r.IsMatch(textBoxResolutionH.Text))
            {
                MessageBox.Show(
                    MisaNex.Properties.Resources.Resolution +" : "+MisaNex.Properties.Resources.EnterNumber, this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button1);
                e.Cancel = true;
                return;
            }
        }
        #endregion

        /// <summary>
        /// メディアの保存先の設定
        /// </summary>
        private void checkBoxMediaSave_CheckStateChanged(object sender, EventArgs e)
        {
            // Checked is stored as 1 and unchecked as 0, matching how the constructor reads
            // mediaSave_select back.
            if (checkBoxMediaSave.Checked)
            {
                setting.mediaSave_select=1;
            }
            else
            {
                setting.mediaSave_select=0;
            }
            setting.save();
        }

        private void textBoxResolutionW_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // 入力値が正当かどうか判定します。
            System.Text.RegularExpressions.Regex r =
                new System.Text.RegularExpressions.Regex("^[0-9]+$");

            // The same digits-only rule as on closing. Setting Cancel keeps focus in the box until
            // the text is corrected.
            if (!r.IsMatch(((TextBox)sender).Text))
            {
                MessageBox.Show(
                    MisaNex.Properties.Resources.EnterNumber, this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button1);
                e.Cancel = true;
                return;
            }
        }

        private void textBoxResolutionW_TextChanged(object sender, EventArgs e)
        {
            // This runs on every keystroke, before Validating. A cleared box, or text that
            // stringToInt reads as 0 or less, is not stored, so the last valid value stays.
            if (stringToInt(textBoxResolutionW.Text) <= 0) return;
            // The width goes to the still or video field according to the mode in effect at the
            // moment of the keystroke.
            if (setting.captureMode_select == 0)
            {
                setting.stillResolutionWidth = stringToInt(textBoxResolutionW.Text);
                setting.save();
            }
            else
            {
                setting.videoResolutionWidth = stringToInt(textBoxResolutionW.Text);
                setting.save();
            }
        }

        private void textBoxResolutionH_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // 入力値が正当かどうか判定します。
            System.Text.RegularExpressions.Regex r =
                new System.Text.RegularExpressions.Regex("^[0-9]+$");

            // Same check as the width box. The cast relies on this handler being attached only to
            // a TextBox, as InitializeComponent does.
            if (!r.IsMatch(((TextBox)sender).Text))
            {
                MessageBox.Show(
                    MisaNex.Properties.Resources.EnterNumber, this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button1);
                e.Cancel = true;
                return;
            }
        }

        private void textBoxResolutionH_TextChanged(object sender, EventArgs e)
        {
            // As for the width, text that parses to 0 or less, or not at all, is ignored, so the
            // last positive height stays stored.
            if (stringToInt(textBoxResolutionH.Text) <= 0) return;
            if (setting.captureMode_select == 0)
            {
                setting.stillResolutionHeight = stringToInt(textBoxResolutionH.Text);
                setting.save();
            }
            else
            {
                setting.videoResolutionHeight = stringToInt(textBoxResolutionH.Text);
                setting.save();
            }
        }

        private void checkBoxLaunchCamera_CheckStateChanged(object sender, EventArgs e)
        {
            // Stored as 1 or 0, the same encoding the constructor tests with bootModeDirectCamera
            // == 1.
            if (checkBoxLaunchCamera.Checked)
            {
                setting.bootModeDirectCamera=1;
            }
            else
            {
                setting.bootModeDirectCamera=0;
            }
            setting.save();
        }
    }
}

namespace MisaNex
{
    using System;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

	/// <summary>
	/// Specifies which alpha format is to be used in the AlphaBlend function.
	/// </summary>
	public enum AlphaFormat : byte 
	{
		/// <summary>
		/// Per-pixel alpha
		/// </summary>
		AC_SRC_ALPHA = 1,
	}

	/// <summary>
	/// Currently defined Blend Operations
	/// </summary>
	public enum BlendOperation : byte 
	{
		/// <summary>
		/// Source over blending operation.
		/// </summary>
		AC_SRC_OVER = 0,
	}

	/// <summary>
	/// Specifies flags that control the AlphaBlend operation
	/// </summary>
	public enum BlendFlags : byte 
	{
		/// <summary>
		/// Zero
		/// </summary>
		Zero = 0, // This should never be specified as a flag
	}

	/// <summary>
	/// Constant alpha value
	///	//Opaque=255: ビットマップは不透明です。
	///	//Transparent=0:ビットマップは透明です。
	/// </summary>
	public enum SourceConstantAlpha : byte 
	{
		/// <summary>
		/// Specifies that the bitmap is completely transparent.
		/// </summary>
		Transparent = 0,
		/// <summary>
		/// Specifies that the bitmap is totally opaque.
		/// </summary>
		Opaque = 255,
	}

	/// <summary>
	/// Defines the blending function to be used with the AlphaBlend function.
	/// </summary>
	public struct BlendFunction
	{
		/// <summary>
		/// Specifies the blend operation to occur. The only source and destination blend operation that has been defined is AC_SRC_OVER.
		/// </summary>
		public byte	BlendOp;
		/// <summary>
		/// Flags - always set to 0.
		/// </summary>
		public byte	BlendFlags;
		/// <summary>
		/// Specifies an alpha transparency value to be used on the entire source bitmap.
		/// </summary>
		public byte	SourceConstantAlpha;
		/// <summary>
		/// This member controls the way the source and destination colors are to be combined.
		/// </summary>
		public byte	AlphaFormat;
	}

    /// <summary>
    /// プラットフォームAPIマネージライブラリ
    /// </summary>
	public class PlatformAPIs
    {
        /// <summary>
        /// Window class for the soft keyboard ("TOP,") Pocket PCでは、"SIPPREF"
        /// </summary>
        static readonly string WC_SIPPREF = "SIPPREF";
        /// <summary>
        /// Child window identifier (Created withWS_CHILD flag)
        /// </summary>
        static readonly uint WS_CHILD = 0x40000000;

        /// <summary>
        /// Flags used to control the fullscreen state of the window. This can be one of the following values.
        /// </summary>
        [Flags()]
        public enum FullScreenFlags
        {
            /// <summary>
            /// Hide the window.
            /// </summary>
            SwHide = 0x00000000,
            /// <summary>
            /// Show the taskbar.
            /// </summary>
            ShowTaskbar = 0x00000001,
            /// <summary>
            /// Hide the taskbar.
            /// </summary>
            HideTaskbar = 0x00000002,
            /// <summary>
            /// Show the SIP button.
            /// </summary>
            ShowSipButton = 0x00000004,
            /// <summary>
            /// Hide the SIP button.
            /// </summary>
            HideSipButton = 0x00000008,
            /// <summary>
            /// Show and restore the window.
            /// </summary>
            SwRestore = 0x00000009,
            /// <summary>
            /// Show the programs in the Start menu.
            /// </summary>
            ShowStartIcon = 0x00000010,
            /// <summary>
            /// Hide the programs in the Start menu.
            /// </summary>
            HideStartIcon = 0x00000020,
        }

        /// <summary>
        /// These values go to ShowWindow as nCmdShow, cast to int.
        /// </summary>
        public enum ShowWindowFlags
        {
            SW_HIDE = 0,
            SW_SHOW = 1
        };

        /// <summary>
        /// The BlendFunction struct is passed by value as its four bytes, in the order BlendOp,
        /// BlendFlags, SourceConstantAlpha, AlphaFormat, built from the enums above.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern int AlphaBlend(IntPtr hdcDest, int xDest, int yDest, int cxDest, int cyDest, IntPtr hdcSrc, int xSrc, int ySrc, int cxSrc, int cySrc, BlendFunction blendFunction);

        /// <summary>
        /// state takes a combination of FullScreenFlags values cast to int.
        /// </summary>
        [DllImport("aygshell.dll", SetLastError = true)]
        public static extern bool SHFullScreen(IntPtr hwnd, int state);

        /// <summary>
        /// The W entry point takes Unicode strings for the class and window names; a zero IntPtr
        /// means no matching window was found.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern IntPtr FindWindowW(string lpClass, string lpWindow);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// Passing false disables mouse and keyboard input to the window, and true re-enables it.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern bool EnableWindow(IntPtr hwnd, bool bEnable);


        /// <summary>
        /// Declared with CharSet.Auto, though it takes no string arguments.
        /// </summary>
        [DllImport("coredll.dll", CharSet = CharSet.Auto)]
        public static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);

        /// <summary>
        /// ソフトキーボードを出現できるようにする。(初期化)
        /// </summary>
        /// <param name="form">出現するCWindowForm</param>
        public static void Enable(Form form)
        {
            // SHInitExtraControls runs first because it registers the shell's extra window
            // classes, SIPPREF among them. CreateWindowEx then makes a zero-size child of the form
            // with that class, and the returned handle is not kept.
            SHInitExtraControls();
            CreateWindowEx(0, WC_SIPPREF, "", WS_CHILD, 0, 0, 0, 0, 
                form.Handle, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// 外部API呼出：管理情報
        /// </summary>
        /// <returns></returns>
        [DllImport("aygshell.dll")]
        private static extern int SHInitExtraControls();

        /// <summary>
        /// 外部API呼出：ウィンドウを作成する
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern IntPtr CreateWindowEx(
            uint dwExStyle,
            string lpClassName,
            string lpWindowName,
            uint dwStyle,
            int x,
            int y,
            int nWidth,
            int nHeight,
            IntPtr hWndParent,
            IntPtr hMenu,
            IntPtr hInstance,
            IntPtr lpParam);
    }
}
