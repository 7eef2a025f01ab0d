/*
 * A settings form that edits one SettingData object, held in a static field and therefore shared
 * by every instance. The constructor first halves the layout on small screens, then fills the
 * controls from the settings. saveFormdata copies the controls back into the settings. It runs
 * both when the account is checked through checkEGID and when the form closes, and each of those
 * paths then calls setting.save(). Closing while setting.isNotDone() is true asks the user whether
 * to exit, and answering No keeps the form open.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;


using MisaNex;

namespace Midarex.LanmeDor.WindowsMobile.scooop {
    public partial class AccountSettingForm : Form {

        static SettingData setting;
        /// <summary>
        /// Bitmap owned by this form. It is replaced whenever the device choice changes and is
        /// disposed in Dispose.
        /// </summary>
        Bitmap logo;

        internal const string misanexDefaultInitialDirectory = null;
        internal const string misanexDefaultPictureFileName = "picture1";
        internal const string misanexDefaultPictureExtension = ".jpg";
        internal const string misanexDefaultVideoFileName = "movie1";
        internal const string misanexDefaultTitle = "Title";
        const string misanexDefaultResolutionWidth = "1600";
        const string misanexDefaultResolutionHeight = "1200";
        internal const string misanexDefaultVideoTimeLimit = "25";



        /// <summary>
        /// Invalidate marks the whole form for repaint. Because it is virtual, a subclass can
        /// change what each tick does.
        /// </summary>
        protected virtual void TimerOnTick(object obj, EventArgs ea) {
            Invalidate();
        }

        public AccountSettingForm(SettingData _setting) {

            setting = _setting;
            // The client size is read before InitializeComponent, so the tests below use the size
            // the form had before the designer layout was applied.
            int width = this.ClientSize.Width;
            int height = this.ClientSize.Height;

            InitializeComponent();
            // Halving happens only if all three tests pass. At 240x320 all three pass, so the
            // layout is halved. At 640x480 the first test passes because 480 < 536, but the second
            // fails because 640 >= 640 and 480 >= 376, so nothing changes.
            if (width < 480 || height < 536 ) {
                if (width < 640 || height < 376) {
                    if (width >= 240 && height >= 268) {
                        halfsizeFormset();
                    }
                    else if (width >= 320 && height >= 188) {
                        halfsizeFormset();
                    }
                }
            } 
           
            // Assigning comboFolder.SelectedIndex below raises comboFolder_SelectedValueChanged,
            // which sets this visibility again from the loaded value.
            if(comboFolder.SelectedIndex ==5){
                textBoxFolder.Visible = true;
            }else {
                textBoxFolder.Visible = false;
            }
            textMailAddress.Text = setting.mailaddr;
            textPassword.Text = setting.password;
            // Setting SelectedIndex raises comboDevice_SelectedValueChanged, which loads a logo
            // through logoFileNames, so dev_select must be 0 to 3.
            comboDevice.SelectedIndex = setting.dev_select;
            // dir_select must be a valid index into the folder list, from 0 to 5, or -1.
            comboFolder.SelectedIndex = setting.dir_select;
            textBoxFolder.Text = setting.dir_direct;
            label_nodename.Text=MisaNex.Properties.Resources.NodeName + setting.node;

            // Repaints the form every 100 ms, until it is closed.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += new EventHandler(TimerOnTick);
            timer.Enabled = true;
            Closed += delegate { timer.Dispose(); };
        }

        readonly string[] logoFileNames = {
             "logo_cas.gif",
            "logo_iphone.gif",
            "logo_wm.gif",
            "logo_android.gif"            
        };
        /// <summary>
        /// Integer division rounds down, so (201, 25) becomes (100, 12).
        /// </summary>
        private Point toHalf(Point p) {
            return new Point(p.X/2,p.Y/2);
        }
        private Size toHalf(Size s) {
            return new Size(s.Width / 2, s.Height / 2);
        }

        /// <summary>
        /// Halves the position and size of every control, then the form's own client size and
        /// location. The logo picture is hidden because at this size it would have no room.
        /// </summary>
        private void halfsizeFormset() {

            textMailAddress.Location = toHalf(textMailAddress.Location);
            textMailAddress.Size = toHalf(textMailAddress.Size);
            label1.Location = toHalf(label1.Location);
            label1.Size = toHalf(label1.Size);
            label2.Location = toHalf(label2.Location);
            label2.Size = toHalf(label2.Size);
            textPassword.Location = toHalf(textPassword.Location);
            textPassword.Size = toHalf(textPassword.Size);

            label3.Location = toHalf(label3.Location);
            label3.Size = toHalf(label3.Size);
            label4.Location = toHalf(label4.Location);
            label4.Size = toHalf(label4.Size);

            comboDevice.Location = toHalf(comboDevice.Location);
            comboDevice.Size = toHalf(comboDevice.Size);
            comboFolder.Location = toHalf(comboFolder.Location);
            comboFolder.Size = toHalf(comboFolder.Size);

            label_nodename.Location = toHalf(label_nodename.Location);
            label_nodename.Size = toHalf(label_nodename.Size);

            button_submit.Location = toHalf(button_submit.Location);
            button_submit.Size = toHalf(button_submit.Size);

            labelInfo.Location = toHalf(labelInfo.Location);
            labelInfo.Size = toHalf(labelInfo.Size);
            pictureBoxLogo.Location = toHalf(pictureBoxLogo.Location);
            pictureBoxLogo.Size = toHalf(pictureBoxLogo.Size);
            textBoxFolder.Location = toHalf(textBoxFolder.Location);
            textBoxFolder.Size = toHalf(textBoxFolder.Size);

            ClientSize = toHalf(ClientSize);
            Location = toHalf(Location);
            pictureBoxLogo.Visible = false;

        }

        /// <summary>
        /// When parsing fails with a format or overflow error, the method returns false and leaves
        /// result as it was passed in. For example, "12a" returns false.
        /// </summary>
        private static bool ConvertStringToInt(string value, ref int result) {
            try {
                result = Convert.ToInt32(value, NumberFormatInfo.CurrentInfo);
            }
            catch (FormatException) {
                return false;
            }
            catch (OverflowException) {
                return false;
            }
            return true;
        }

        private void AccountSettingForm_Load(object sender, EventArgs e) {

        }

        /// <summary>
        /// labelInfo is set before the check, and accountVerify calls DoEvents so the label
        /// repaints first. On success, Close runs AccountSettingForm_Closing, which saves again.
        /// Either way the label is reset afterward.
        /// </summary>
        private void button_submit_Click(object sender, EventArgs e) {
            labelInfo.Text = MisaNex.Properties.Resources.AccountChecking;
            if (accountVerify() == true) {
                MessageBox.Show(MisaNex.Properties.Resources.AccountConfirmed,
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                Close();
            }
            else {
                MessageBox.Show(MisaNex.Properties.Resources.AccountInvalid,
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            labelInfo.Text = MisaNex.Properties.Resources.EnterDestination;
        }

        private void AccountSettingForm_Closing(object sender, CancelEventArgs e) {
            // The settings are saved before the exit question. A close that the user cancels still
            // saves whatever is in the controls.
            saveFormdata();
            setting.save();


            if (setting.isNotDone() == true) {
                if (MessageBox.Show(MisaNex.Properties.Resources.AccountInvalidAndAskExit, "Scooop",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No) {
                    // Setting Cancel keeps the form open so the user can fix the account.
                    e.Cancel = true;
                }
            }
        }

        private void menuMenu_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Copies every editable control into the shared settings. textBoxFolder is copied even
        /// while it is hidden.
        /// </summary>
        private void saveFormdata() {
            setting.mailaddr = textMailAddress.Text;
            setting.password = textPassword.Text;
            setting.dev_select = comboDevice.SelectedIndex;
            setting.dir_select = comboFolder.SelectedIndex;
            setting.dir_direct = textBoxFolder.Text;
        }

        /// <summary>
        /// Pumps pending UI messages so the status label shows, then copies the form into the
        /// settings before checkEGID reads them. Whatever the outcome, it redraws the node label
        /// from setting.node and saves.
        /// </summary>
        private bool accountVerify() {
            bool result = false;
            Application.DoEvents();
            saveFormdata();
            if (setting.checkEGID()) {
                result = true;

            }
            string nodestr = setting.node;
            label_nodename.Text = MisaNex.Properties.Resources.NodeName + nodestr;
            setting.save();
            return result;

        }

        /// <summary>
        /// Disposes the previous logo before loading the next one, so only one bitmap is held at a
        /// time. The file is looked up in the folder of the executing module. SelectedIndex indexes
        /// logoFileNames directly, so an index outside 0 to 3 throws.
        /// </summary>
        private void comboDevice_SelectedValueChanged(object sender, EventArgs e) {
            if (logo != null) {
                logo.Dispose();
            }
            logo = new Bitmap(
                    Path.GetDirectoryName(
                    Assembly.GetExecutingAssembly().GetModules()[0].
                    FullyQualifiedName) + Path.DirectorySeparatorChar + logoFileNames[comboDevice.SelectedIndex]);
            pictureBoxLogo.Image = logo;
        }

        private void contextMenu1_Popup(object sender, EventArgs e) {

        }

        private void textPassword_TextChanged(object sender, EventArgs e) {

        }


        /// <summary>
        /// The folder list has six entries, and the last one (index 5) shows the free-text folder
        /// box. Any other choice hides it.
        /// </summary>
        private void comboFolder_SelectedValueChanged(object sender, EventArgs e) {
            if(comboFolder.SelectedIndex==5){
                textBoxFolder.Visible = true;
            }else {
                textBoxFolder.Visible = false;
            }
        }

        /// <summary>
        /// Accepts only ASCII letters, digits, '.', '-', '_' and '@'. An empty string matches
        /// because of '*'. Text such as "a b" fails, and cancelling the event keeps focus in the
        /// box.
        /// </summary>
        private void textMailAddress_Validating(object sender, CancelEventArgs e) {
            Regex regex = new Regex("^[0-9a-zA-Z.\\-_@]*$");
            if (regex.IsMatch((sender as TextBox).Text) == false) {
                MessageBox.Show(MisaNex.Properties.Resources.InvalidCharacter,
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Uses the same allowed character set as the mail address. A password containing any other
        /// character is rejected and keeps focus.
        /// </summary>
        private void textPassword_Validating(object sender, CancelEventArgs e) {
            Regex regex = new Regex("^[0-9a-zA-Z.\\-_@]*$");
            if (regex.IsMatch((sender as TextBox).Text) == false) {
                MessageBox.Show(MisaNex.Properties.Resources.InvalidCharacter,
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                e.Cancel = true;
            }
        }

        private void label1_ParentChanged(object sender, EventArgs e) {

        }


    }

}
