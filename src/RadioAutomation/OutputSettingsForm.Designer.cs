namespace RadioAutomation
{
    partial class OutputSettingsForm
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
            lblLiveStreamUrl = new Label();
            txtLiveStreamUrl = new TextBox();
            lblVolume = new Label();
            nudVolume = new NumericUpDown();
            chkLimiter = new CheckBox();
            lblLimiterThreshold = new Label();
            nudLimiterThreshold = new NumericUpDown();
            lblLimiterGain = new Label();
            nudLimiterGain = new NumericUpDown();
            chkDeEsser = new CheckBox();
            lblDeEsserThreshold = new Label();
            nudDeEsserThreshold = new NumericUpDown();
            lblDeEsserReduction = new Label();
            nudDeEsserReduction = new NumericUpDown();
            lblEqBass = new Label();
            nudEqBass = new NumericUpDown();
            lblEqLowMid = new Label();
            nudEqLowMid = new NumericUpDown();
            lblEqMid = new Label();
            nudEqMid = new NumericUpDown();
            lblEqHighMid = new Label();
            nudEqHighMid = new NumericUpDown();
            lblEqHigh = new Label();
            nudEqHigh = new NumericUpDown();
            chkAgc = new CheckBox();
            lblAgcTarget = new Label();
            nudAgcTarget = new NumericUpDown();
            lblAgcSpeed = new Label();
            nudAgcSpeed = new NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)nudVolume).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudLimiterThreshold).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudLimiterGain).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudDeEsserThreshold).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudDeEsserReduction).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudEqBass).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudEqLowMid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudEqMid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudEqHighMid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudEqHigh).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudAgcTarget).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudAgcSpeed).BeginInit();
            SuspendLayout();
            // 
            // lblLiveStreamUrl
            // 
            lblLiveStreamUrl.AutoSize = true;
            lblLiveStreamUrl.Location = new Point(12, 15);
            lblLiveStreamUrl.Text = "Live stream URL";
            lblLiveStreamUrl.Name = "lblLiveStreamUrl";
            lblLiveStreamUrl.TabIndex = 0;
            // 
            // txtLiveStreamUrl
            // 
            txtLiveStreamUrl.Location = new Point(170, 12);
            txtLiveStreamUrl.Size = new Size(300, 23);
            txtLiveStreamUrl.Name = "txtLiveStreamUrl";
            txtLiveStreamUrl.TabIndex = 1;
            // 
            // lblVolume
            // 
            lblVolume.AutoSize = true;
            lblVolume.Location = new Point(12, 49);
            lblVolume.Text = "Master volume (%)";
            lblVolume.Name = "lblVolume";
            lblVolume.TabIndex = 2;
            // 
            // nudVolume
            // 
            nudVolume.Location = new Point(170, 46);
            nudVolume.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            nudVolume.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            nudVolume.Size = new Size(70, 23);
            nudVolume.Name = "nudVolume";
            nudVolume.TabIndex = 3;
            nudVolume.ValueChanged += Setting_Changed;
            // 
            // chkLimiter
            // 
            chkLimiter.AutoSize = true;
            chkLimiter.Location = new Point(12, 80);
            chkLimiter.Text = "Limiter";
            chkLimiter.Name = "chkLimiter";
            chkLimiter.TabIndex = 4;
            chkLimiter.CheckedChanged += Setting_Changed;
            // 
            // lblLimiterThreshold
            // 
            lblLimiterThreshold.AutoSize = true;
            lblLimiterThreshold.Location = new Point(12, 111);
            lblLimiterThreshold.Text = "Limiter threshold (%)";
            lblLimiterThreshold.Name = "lblLimiterThreshold";
            lblLimiterThreshold.TabIndex = 5;
            // 
            // nudLimiterThreshold
            // 
            nudLimiterThreshold.Location = new Point(170, 108);
            nudLimiterThreshold.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            nudLimiterThreshold.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            nudLimiterThreshold.Size = new Size(70, 23);
            nudLimiterThreshold.Name = "nudLimiterThreshold";
            nudLimiterThreshold.TabIndex = 6;
            nudLimiterThreshold.ValueChanged += Setting_Changed;
            // 
            // lblLimiterGain
            // 
            lblLimiterGain.AutoSize = true;
            lblLimiterGain.Location = new Point(260, 111);
            lblLimiterGain.Text = "Make-up gain (dB)";
            lblLimiterGain.Name = "lblLimiterGain";
            lblLimiterGain.TabIndex = 7;
            // 
            // nudLimiterGain
            // 
            nudLimiterGain.Location = new Point(400, 108);
            nudLimiterGain.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            nudLimiterGain.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
            nudLimiterGain.Size = new Size(70, 23);
            nudLimiterGain.Name = "nudLimiterGain";
            nudLimiterGain.TabIndex = 8;
            nudLimiterGain.ValueChanged += Setting_Changed;
            // 
            // chkDeEsser
            // 
            chkDeEsser.AutoSize = true;
            chkDeEsser.Location = new Point(12, 142);
            chkDeEsser.Text = "De-esser";
            chkDeEsser.Name = "chkDeEsser";
            chkDeEsser.TabIndex = 9;
            chkDeEsser.CheckedChanged += Setting_Changed;
            // 
            // lblDeEsserThreshold
            // 
            lblDeEsserThreshold.AutoSize = true;
            lblDeEsserThreshold.Location = new Point(12, 173);
            lblDeEsserThreshold.Text = "De-esser threshold (%)";
            lblDeEsserThreshold.Name = "lblDeEsserThreshold";
            lblDeEsserThreshold.TabIndex = 10;
            // 
            // nudDeEsserThreshold
            // 
            nudDeEsserThreshold.Location = new Point(170, 170);
            nudDeEsserThreshold.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudDeEsserThreshold.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            nudDeEsserThreshold.Size = new Size(70, 23);
            nudDeEsserThreshold.Name = "nudDeEsserThreshold";
            nudDeEsserThreshold.TabIndex = 11;
            nudDeEsserThreshold.ValueChanged += Setting_Changed;
            // 
            // lblDeEsserReduction
            // 
            lblDeEsserReduction.AutoSize = true;
            lblDeEsserReduction.Location = new Point(260, 173);
            lblDeEsserReduction.Text = "Reduction (%)";
            lblDeEsserReduction.Name = "lblDeEsserReduction";
            lblDeEsserReduction.TabIndex = 12;
            // 
            // nudDeEsserReduction
            // 
            nudDeEsserReduction.Location = new Point(400, 170);
            nudDeEsserReduction.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            nudDeEsserReduction.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            nudDeEsserReduction.Size = new Size(70, 23);
            nudDeEsserReduction.Name = "nudDeEsserReduction";
            nudDeEsserReduction.TabIndex = 13;
            nudDeEsserReduction.ValueChanged += Setting_Changed;
            // 
            // lblEqBass
            // 
            lblEqBass.AutoSize = true;
            lblEqBass.Location = new Point(12, 207);
            lblEqBass.Text = "Bass 120 Hz (dB)";
            lblEqBass.Name = "lblEqBass";
            lblEqBass.TabIndex = 14;
            // 
            // nudEqBass
            // 
            nudEqBass.Location = new Point(170, 204);
            nudEqBass.Minimum = new decimal(new int[] { 12, 0, 0, int.MinValue });
            nudEqBass.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
            nudEqBass.Size = new Size(70, 23);
            nudEqBass.Name = "nudEqBass";
            nudEqBass.TabIndex = 15;
            nudEqBass.ValueChanged += Setting_Changed;
            // 
            // lblEqLowMid
            // 
            lblEqLowMid.AutoSize = true;
            lblEqLowMid.Location = new Point(12, 237);
            lblEqLowMid.Text = "Low mid 400 Hz (dB)";
            lblEqLowMid.Name = "lblEqLowMid";
            lblEqLowMid.TabIndex = 16;
            // 
            // nudEqLowMid
            // 
            nudEqLowMid.Location = new Point(170, 234);
            nudEqLowMid.Minimum = new decimal(new int[] { 12, 0, 0, int.MinValue });
            nudEqLowMid.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
            nudEqLowMid.Size = new Size(70, 23);
            nudEqLowMid.Name = "nudEqLowMid";
            nudEqLowMid.TabIndex = 17;
            nudEqLowMid.ValueChanged += Setting_Changed;
            // 
            // lblEqMid
            // 
            lblEqMid.AutoSize = true;
            lblEqMid.Location = new Point(12, 267);
            lblEqMid.Text = "Mid 1 kHz (dB)";
            lblEqMid.Name = "lblEqMid";
            lblEqMid.TabIndex = 18;
            // 
            // nudEqMid
            // 
            nudEqMid.Location = new Point(170, 264);
            nudEqMid.Minimum = new decimal(new int[] { 12, 0, 0, int.MinValue });
            nudEqMid.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
            nudEqMid.Size = new Size(70, 23);
            nudEqMid.Name = "nudEqMid";
            nudEqMid.TabIndex = 19;
            nudEqMid.ValueChanged += Setting_Changed;
            // 
            // lblEqHighMid
            // 
            lblEqHighMid.AutoSize = true;
            lblEqHighMid.Location = new Point(12, 297);
            lblEqHighMid.Text = "High mid 3 kHz (dB)";
            lblEqHighMid.Name = "lblEqHighMid";
            lblEqHighMid.TabIndex = 20;
            // 
            // nudEqHighMid
            // 
            nudEqHighMid.Location = new Point(170, 294);
            nudEqHighMid.Minimum = new decimal(new int[] { 12, 0, 0, int.MinValue });
            nudEqHighMid.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
            nudEqHighMid.Size = new Size(70, 23);
            nudEqHighMid.Name = "nudEqHighMid";
            nudEqHighMid.TabIndex = 21;
            nudEqHighMid.ValueChanged += Setting_Changed;
            // 
            // lblEqHigh
            // 
            lblEqHigh.AutoSize = true;
            lblEqHigh.Location = new Point(12, 327);
            lblEqHigh.Text = "High 8 kHz (dB)";
            lblEqHigh.Name = "lblEqHigh";
            lblEqHigh.TabIndex = 22;
            // 
            // nudEqHigh
            // 
            nudEqHigh.Location = new Point(170, 324);
            nudEqHigh.Minimum = new decimal(new int[] { 12, 0, 0, int.MinValue });
            nudEqHigh.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
            nudEqHigh.Size = new Size(70, 23);
            nudEqHigh.Name = "nudEqHigh";
            nudEqHigh.TabIndex = 23;
            nudEqHigh.ValueChanged += Setting_Changed;
            // 
            // chkAgc
            // 
            chkAgc.AutoSize = true;
            chkAgc.Location = new Point(12, 358);
            chkAgc.Text = "AGC";
            chkAgc.Name = "chkAgc";
            chkAgc.TabIndex = 24;
            chkAgc.CheckedChanged += Setting_Changed;
            // 
            // lblAgcTarget
            // 
            lblAgcTarget.AutoSize = true;
            lblAgcTarget.Location = new Point(12, 389);
            lblAgcTarget.Text = "AGC target (%)";
            lblAgcTarget.Name = "lblAgcTarget";
            lblAgcTarget.TabIndex = 25;
            // 
            // nudAgcTarget
            // 
            nudAgcTarget.Location = new Point(170, 386);
            nudAgcTarget.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudAgcTarget.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            nudAgcTarget.Size = new Size(70, 23);
            nudAgcTarget.Name = "nudAgcTarget";
            nudAgcTarget.TabIndex = 26;
            nudAgcTarget.ValueChanged += Setting_Changed;
            // 
            // lblAgcSpeed
            // 
            lblAgcSpeed.AutoSize = true;
            lblAgcSpeed.Location = new Point(260, 389);
            lblAgcSpeed.Text = "AGC speed";
            lblAgcSpeed.Name = "lblAgcSpeed";
            lblAgcSpeed.TabIndex = 27;
            // 
            // nudAgcSpeed
            // 
            nudAgcSpeed.Location = new Point(400, 386);
            nudAgcSpeed.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudAgcSpeed.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            nudAgcSpeed.Size = new Size(70, 23);
            nudAgcSpeed.Name = "nudAgcSpeed";
            nudAgcSpeed.TabIndex = 28;
            nudAgcSpeed.ValueChanged += Setting_Changed;
            // 
            // OutputSettingsForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(490, 426);
            Controls.Add(lblLiveStreamUrl);
            Controls.Add(txtLiveStreamUrl);
            Controls.Add(lblVolume);
            Controls.Add(nudVolume);
            Controls.Add(chkLimiter);
            Controls.Add(lblLimiterThreshold);
            Controls.Add(nudLimiterThreshold);
            Controls.Add(lblLimiterGain);
            Controls.Add(nudLimiterGain);
            Controls.Add(chkDeEsser);
            Controls.Add(lblDeEsserThreshold);
            Controls.Add(nudDeEsserThreshold);
            Controls.Add(lblDeEsserReduction);
            Controls.Add(nudDeEsserReduction);
            Controls.Add(lblEqBass);
            Controls.Add(nudEqBass);
            Controls.Add(lblEqLowMid);
            Controls.Add(nudEqLowMid);
            Controls.Add(lblEqMid);
            Controls.Add(nudEqMid);
            Controls.Add(lblEqHighMid);
            Controls.Add(nudEqHighMid);
            Controls.Add(lblEqHigh);
            Controls.Add(nudEqHigh);
            Controls.Add(chkAgc);
            Controls.Add(lblAgcTarget);
            Controls.Add(nudAgcTarget);
            Controls.Add(lblAgcSpeed);
            Controls.Add(nudAgcSpeed);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "OutputSettingsForm";
            Text = "Audio";
            ((System.ComponentModel.ISupportInitialize)nudVolume).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudLimiterThreshold).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudLimiterGain).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudDeEsserThreshold).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudDeEsserReduction).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudEqBass).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudEqLowMid).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudEqMid).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudEqHighMid).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudEqHigh).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudAgcTarget).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudAgcSpeed).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private Label lblLiveStreamUrl;
        private TextBox txtLiveStreamUrl;
        private Label lblVolume;
        private NumericUpDown nudVolume;
        private CheckBox chkLimiter;
        private Label lblLimiterThreshold;
        private NumericUpDown nudLimiterThreshold;
        private Label lblLimiterGain;
        private NumericUpDown nudLimiterGain;
        private CheckBox chkDeEsser;
        private Label lblDeEsserThreshold;
        private NumericUpDown nudDeEsserThreshold;
        private Label lblDeEsserReduction;
        private NumericUpDown nudDeEsserReduction;
        private Label lblEqBass;
        private NumericUpDown nudEqBass;
        private Label lblEqLowMid;
        private NumericUpDown nudEqLowMid;
        private Label lblEqMid;
        private NumericUpDown nudEqMid;
        private Label lblEqHighMid;
        private NumericUpDown nudEqHighMid;
        private Label lblEqHigh;
        private NumericUpDown nudEqHigh;
        private CheckBox chkAgc;
        private Label lblAgcTarget;
        private NumericUpDown nudAgcTarget;
        private Label lblAgcSpeed;
        private NumericUpDown nudAgcSpeed;
    }
}
