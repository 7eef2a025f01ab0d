namespace Midarex.LanmeDor.WindowsMobile.scooop
{
    partial class AccountSettingForm
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && logo != null) logo.Dispose();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountSettingForm));
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.menuStart = new System.Windows.Forms.MenuItem();
            this.menuMenu = new System.Windows.Forms.MenuItem();
            this.textMailAddress = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textPassword = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.comboDevice = new System.Windows.Forms.ComboBox();
            this.comboFolder = new System.Windows.Forms.ComboBox();
            this.label_nodename = new System.Windows.Forms.Label();
            this.button_submit = new System.Windows.Forms.Button();
            this.labelInfo = new System.Windows.Forms.Label();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.textBoxFolder = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            //
            // mainMenu
            //
            this.mainMenu.MenuItems.Add(this.menuStart);
            this.mainMenu.MenuItems.Add(this.menuMenu);
            //
            // menuStart
            //
            resources.ApplyResources(this.menuStart, "menuStart");
            //
            // menuMenu
            //
            resources.ApplyResources(this.menuMenu, "menuMenu");
            this.menuMenu.Click += new System.EventHandler(this.menuMenu_Click);
            //
            // textMailAddress
            //
            this.textMailAddress.BackColor = System.Drawing.Color.DimGray;
            this.textMailAddress.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.textMailAddress, "textMailAddress");
            this.textMailAddress.Name = "textMailAddress";
            this.textMailAddress.Validating += new System.ComponentModel.CancelEventHandler(this.textMailAddress_Validating);
            //
            // label1
            //
            this.label1.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.ParentChanged += new System.EventHandler(this.label1_ParentChanged);
            //
            // label2
            //
            this.label2.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            //
            // textPassword
            //
            this.textPassword.BackColor = System.Drawing.Color.DimGray;
            this.textPassword.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.textPassword, "textPassword");
            this.textPassword.Name = "textPassword";
            this.textPassword.Validating += new System.ComponentModel.CancelEventHandler(this.textPassword_Validating);
            //
            // label3
            //
            this.label3.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            //
            // label4
            //
            this.label4.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            //
            // comboDevice
            //
            this.comboDevice.BackColor = System.Drawing.Color.DimGray;
            this.comboDevice.ForeColor = System.Drawing.Color.White;
            this.comboDevice.Items.Add(resources.GetString("comboDevice.Items"));
            this.comboDevice.Items.Add(resources.GetString("comboDevice.Items1"));
            this.comboDevice.Items.Add(resources.GetString("comboDevice.Items2"));
            this.comboDevice.Items.Add(resources.GetString("comboDevice.Items3"));
            resources.ApplyResources(this.comboDevice, "comboDevice");
            this.comboDevice.Name = "comboDevice";
            this.comboDevice.SelectedValueChanged += new System.EventHandler(this.comboDevice_SelectedValueChanged);
            //
            // comboFolder
            //
            this.comboFolder.BackColor = System.Drawing.Color.DimGray;
            this.comboFolder.ForeColor = System.Drawing.Color.White;
            this.comboFolder.Items.Add(resources.GetString("comboFolder.Items"));
            this.comboFolder.Items.Add(resources.GetString("comboFolder.Items1"));
            this.comboFolder.Items.Add(resources.GetString("comboFolder.Items2"));
            this.comboFolder.Items.Add(resources.GetString("comboFolder.Items3"));
            this.comboFolder.Items.Add(resources.GetString("comboFolder.Items4"));
            this.comboFolder.Items.Add(resources.GetString("comboFolder.Items5"));
            resources.ApplyResources(this.comboFolder, "comboFolder");
            this.comboFolder.Name = "comboFolder";
            this.comboFolder.SelectedValueChanged += new System.EventHandler(this.comboFolder_SelectedValueChanged);
            //
            // label_nodename
            //
            this.label_nodename.BackColor = System.Drawing.Color.Black;
            this.label_nodename.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.label_nodename, "label_nodename");
            this.label_nodename.Name = "label_nodename";
            //
            // button_submit
            //
            this.button_submit.BackColor = System.Drawing.SystemColors.ControlDark;
            this.button_submit.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.button_submit, "button_submit");
            this.button_submit.Name = "button_submit";
            this.button_submit.Click += new System.EventHandler(this.button_submit_Click);
            //
            // labelInfo
            //
            this.labelInfo.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.labelInfo, "labelInfo");
            this.labelInfo.Name = "labelInfo";
            //
            // pictureBoxLogo
            //
            resources.ApplyResources(this.pictureBoxLogo, "pictureBoxLogo");
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            //
            // textBoxFolder
            //
            this.textBoxFolder.BackColor = System.Drawing.Color.DimGray;
            this.textBoxFolder.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.textBoxFolder, "textBoxFolder");
            this.textBoxFolder.Name = "textBoxFolder";
            //
            // AccountSettingForm
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.textBoxFolder);
            this.Controls.Add(this.pictureBoxLogo);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.button_submit);
            this.Controls.Add(this.label_nodename);
            this.Controls.Add(this.comboFolder);
            this.Controls.Add(this.comboDevice);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textPassword);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textMailAddress);
            this.ForeColor = System.Drawing.Color.White;
            this.Menu = this.mainMenu;
            this.Name = "AccountSettingForm";
            this.textPassword.TextChanged += new System.EventHandler(this.textPassword_TextChanged);
            this.Load += new System.EventHandler(this.AccountSettingForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.AccountSettingForm_Closing);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem menuStart;
        private System.Windows.Forms.TextBox textMailAddress;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textPassword;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboDevice;
        private System.Windows.Forms.MenuItem menuMenu;
        private System.Windows.Forms.Label label_nodename;
        private System.Windows.Forms.Button button_submit;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.TextBox textBoxFolder;
        private System.Windows.Forms.ComboBox comboFolder;
    }
}
