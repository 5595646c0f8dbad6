namespace ELNERIO.Views
{
    partial class FrmAbout
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.lbName = new System.Windows.Forms.Label();
            this.lbVersion = new System.Windows.Forms.Label();
            this.lbLicenseType = new System.Windows.Forms.Label();
            this.lbCustomer = new System.Windows.Forms.Label();
            this.lbSerial = new System.Windows.Forms.Label();
            this.lbTrialTime = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pbLogo
            // 
            this.pbLogo.Location = new System.Drawing.Point(6, 6);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(294, 80);
            this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbLogo.TabIndex = 0;
            this.pbLogo.TabStop = false;
            // 
            // lbName
            // 
            this.lbName.AutoSize = true;
            this.lbName.Location = new System.Drawing.Point(6, 94);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(44, 13);
            this.lbName.TabIndex = 1;
            this.lbName.Text = "lbName";
            // 
            // lbVersion
            // 
            this.lbVersion.AutoSize = true;
            this.lbVersion.Location = new System.Drawing.Point(6, 114);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(52, 13);
            this.lbVersion.TabIndex = 2;
            this.lbVersion.Text = "lbVersion";
            // 
            // lbLicenseType
            // 
            this.lbLicenseType.AutoSize = true;
            this.lbLicenseType.Location = new System.Drawing.Point(6, 134);
            this.lbLicenseType.Name = "lbLicenseType";
            this.lbLicenseType.Size = new System.Drawing.Size(76, 13);
            this.lbLicenseType.TabIndex = 3;
            this.lbLicenseType.Text = "lbLicenseType";
            // 
            // lbCustomer
            // 
            this.lbCustomer.AutoSize = true;
            this.lbCustomer.Location = new System.Drawing.Point(6, 154);
            this.lbCustomer.Name = "lbCustomer";
            this.lbCustomer.Size = new System.Drawing.Size(60, 13);
            this.lbCustomer.TabIndex = 4;
            this.lbCustomer.Text = "lbCustomer";
            // 
            // lbSerial
            // 
            this.lbSerial.AutoSize = true;
            this.lbSerial.Location = new System.Drawing.Point(6, 174);
            this.lbSerial.Name = "lbSerial";
            this.lbSerial.Size = new System.Drawing.Size(42, 13);
            this.lbSerial.TabIndex = 5;
            this.lbSerial.Text = "lbSerial";
            // 
            // lbTrialTime
            // 
            this.lbTrialTime.AutoSize = true;
            this.lbTrialTime.Location = new System.Drawing.Point(6, 194);
            this.lbTrialTime.Name = "lbTrialTime";
            this.lbTrialTime.Size = new System.Drawing.Size(60, 13);
            this.lbTrialTime.TabIndex = 6;
            this.lbTrialTime.Text = "lbTrialTime";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(170, 218);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(129, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FrmAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(306, 247);
            this.Controls.Add(this.pbLogo);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.lbVersion);
            this.Controls.Add(this.lbLicenseType);
            this.Controls.Add(this.lbCustomer);
            this.Controls.Add(this.lbSerial);
            this.Controls.Add(this.lbTrialTime);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAbout";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmAbout";
            this.Load += new System.EventHandler(this.FrmAbout_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.Label lbVersion;
        private System.Windows.Forms.Label lbLicenseType;
        private System.Windows.Forms.Label lbCustomer;
        private System.Windows.Forms.Label lbSerial;
        private System.Windows.Forms.Label lbTrialTime;
        private System.Windows.Forms.Button btnOK;
    }
}
