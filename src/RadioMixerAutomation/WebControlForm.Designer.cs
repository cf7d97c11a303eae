namespace RadioMixerAutomation
{
    partial class WebControlForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            webView21 = new Microsoft.Web.WebView2.WinForms.WebView2();
            label1 = new Label();
            btnSaveWebPort = new Button();
            txtWebPort = new TextBox();
            label2 = new Label();
            txtLivePassword = new TextBox();
            label4 = new Label();
            button2 = new Button();
            StrmTxt = new TextBox();
            label5 = new Label();
            StrmOnOff = new CheckBox();
            btnSaveStream = new Button();
            lstWebUsers = new ListBox();
            txtLiveUserName = new TextBox();
            cmbUserRole = new ComboBox();
            btnDeleteUser = new Button();
            label3 = new Label();
            ((System.ComponentModel.ISupportInitialize)webView21).BeginInit();
            SuspendLayout();
            // 
            // webView21
            // 
            webView21.AllowExternalDrop = true;
            webView21.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            webView21.BackColor = Color.LightSteelBlue;
            webView21.CreationProperties = null;
            webView21.DefaultBackgroundColor = Color.White;
            webView21.Location = new Point(0, 0);
            webView21.Name = "webView21";
            webView21.Size = new Size(772, 505);
            webView21.TabIndex = 0;
            webView21.ZoomFactor = 1D;
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label1.AutoSize = true;
            label1.Location = new Point(222, 556);
            label1.Name = "label1";
            label1.Size = new Size(57, 15);
            label1.TabIndex = 3;
            label1.Text = "Password";
            // 
            // btnSaveWebPort
            // 
            btnSaveWebPort.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnSaveWebPort.BackColor = Color.MediumAquamarine;
            btnSaveWebPort.Location = new Point(648, 552);
            btnSaveWebPort.Name = "btnSaveWebPort";
            btnSaveWebPort.Size = new Size(115, 23);
            btnSaveWebPort.TabIndex = 4;
            btnSaveWebPort.Text = "Save Port";
            btnSaveWebPort.UseVisualStyleBackColor = false;
            btnSaveWebPort.Click += btnSaveWebPort_Click;
            // 
            // txtWebPort
            // 
            txtWebPort.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            txtWebPort.Location = new Point(726, 524);
            txtWebPort.Name = "txtWebPort";
            txtWebPort.Size = new Size(37, 23);
            txtWebPort.TabIndex = 5;
            txtWebPort.Text = "5000";
            txtWebPort.TextChanged += txtWebPort_TextChanged;
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label2.AutoSize = true;
            label2.Location = new Point(645, 528);
            label2.Name = "label2";
            label2.Size = new Size(75, 15);
            label2.TabIndex = 6;
            label2.Text = "Set Web port";
            // 
            // txtLivePassword
            // 
            txtLivePassword.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            txtLivePassword.Location = new Point(307, 553);
            txtLivePassword.Name = "txtLivePassword";
            txtLivePassword.Size = new Size(130, 23);
            txtLivePassword.TabIndex = 8;
            // 
            // label4
            // 
            label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label4.AutoSize = true;
            label4.Location = new Point(222, 527);
            label4.Name = "label4";
            label4.Size = new Size(39, 15);
            label4.TabIndex = 9;
            label4.Text = "Name";
            // 
            // button2
            // 
            button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button2.BackColor = Color.MediumAquamarine;
            button2.Location = new Point(465, 524);
            button2.Name = "button2";
            button2.Size = new Size(140, 23);
            button2.TabIndex = 10;
            button2.Text = "Add user";
            button2.UseVisualStyleBackColor = false;
            button2.Click += button2_Click;
            // 
            // StrmTxt
            // 
            StrmTxt.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            StrmTxt.Location = new Point(12, 623);
            StrmTxt.Name = "StrmTxt";
            StrmTxt.Size = new Size(479, 23);
            StrmTxt.TabIndex = 11;
            // 
            // label5
            // 
            label5.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label5.AutoSize = true;
            label5.Location = new Point(494, 631);
            label5.Name = "label5";
            label5.Size = new Size(105, 15);
            label5.TabIndex = 12;
            label5.Text = "URL stream player ";
            // 
            // StrmOnOff
            // 
            StrmOnOff.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            StrmOnOff.AutoSize = true;
            StrmOnOff.Location = new Point(600, 630);
            StrmOnOff.Name = "StrmOnOff";
            StrmOnOff.Size = new Size(42, 19);
            StrmOnOff.TabIndex = 13;
            StrmOnOff.Text = "On";
            StrmOnOff.UseVisualStyleBackColor = true;
            StrmOnOff.CheckedChanged += StrmOnOff_CheckedChanged;
            // 
            // btnSaveStream
            // 
            btnSaveStream.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnSaveStream.BackColor = Color.MediumAquamarine;
            btnSaveStream.Location = new Point(648, 626);
            btnSaveStream.Name = "btnSaveStream";
            btnSaveStream.Size = new Size(115, 23);
            btnSaveStream.TabIndex = 14;
            btnSaveStream.Text = "Save stream url";
            btnSaveStream.UseVisualStyleBackColor = false;
            btnSaveStream.Click += btnSaveStream_Click;
            // 
            // lstWebUsers
            // 
            lstWebUsers.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lstWebUsers.FormattingEnabled = true;
            lstWebUsers.ItemHeight = 15;
            lstWebUsers.Location = new Point(18, 524);
            lstWebUsers.Name = "lstWebUsers";
            lstWebUsers.Size = new Size(198, 79);
            lstWebUsers.TabIndex = 15;
            lstWebUsers.SelectedIndexChanged += lstWebUsers_SelectedIndexChanged;
            // 
            // txtLiveUserName
            // 
            txtLiveUserName.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            txtLiveUserName.Location = new Point(307, 524);
            txtLiveUserName.Name = "txtLiveUserName";
            txtLiveUserName.Size = new Size(130, 23);
            txtLiveUserName.TabIndex = 16;
            // 
            // cmbUserRole
            // 
            cmbUserRole.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cmbUserRole.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbUserRole.FormattingEnabled = true;
            cmbUserRole.Items.AddRange(new object[] { "Admin", "Live_DJ" });
            cmbUserRole.Location = new Point(307, 582);
            cmbUserRole.Name = "cmbUserRole";
            cmbUserRole.Size = new Size(130, 23);
            cmbUserRole.TabIndex = 17;
            // 
            // btnDeleteUser
            // 
            btnDeleteUser.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnDeleteUser.BackColor = Color.LightCoral;
            btnDeleteUser.Location = new Point(465, 552);
            btnDeleteUser.Name = "btnDeleteUser";
            btnDeleteUser.Size = new Size(140, 23);
            btnDeleteUser.TabIndex = 18;
            btnDeleteUser.Text = "Delete user";
            btnDeleteUser.UseVisualStyleBackColor = false;
            btnDeleteUser.Click += btnDeleteUser_Click;
            // 
            // label3
            // 
            label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label3.AutoSize = true;
            label3.Location = new Point(222, 585);
            label3.Name = "label3";
            label3.Size = new Size(30, 15);
            label3.TabIndex = 20;
            label3.Text = "Role";
            // 
            // WebControlForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.LightSteelBlue;
            ClientSize = new Size(772, 662);
            Controls.Add(label3);
            Controls.Add(btnDeleteUser);
            Controls.Add(cmbUserRole);
            Controls.Add(txtLiveUserName);
            Controls.Add(lstWebUsers);
            Controls.Add(btnSaveStream);
            Controls.Add(StrmOnOff);
            Controls.Add(label5);
            Controls.Add(StrmTxt);
            Controls.Add(button2);
            Controls.Add(label4);
            Controls.Add(txtLivePassword);
            Controls.Add(label2);
            Controls.Add(txtWebPort);
            Controls.Add(btnSaveWebPort);
            Controls.Add(label1);
            Controls.Add(webView21);
            MinimumSize = new Size(788, 701);
            Name = "WebControlForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "WebControlForm";
            Load += WebControlForm_Load;
            ((System.ComponentModel.ISupportInitialize)webView21).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        private Microsoft.Web.WebView2.WinForms.WebView2 webView21;
        private Label label1;
        private Button btnSaveWebPort;
        private TextBox txtWebPort;
        private Label label2;
        private Label label3;
        private TextBox txtLivePassword;
        private Label label4;
        private Button button2;
        private TextBox StrmTxt;
        private Label label5;
        private CheckBox StrmOnOff;
        private Button btnSaveStream;
        private ListBox lstWebUsers;
        private TextBox txtLiveUserName;
        private ComboBox cmbUserRole;
        private Button btnDeleteUser;
    }
}
