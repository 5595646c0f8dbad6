namespace PCViews
{
    partial class FrmBasePlaneSelection
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbtn3Points = new System.Windows.Forms.RadioButton();
            this.rbtnSelection = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbtn3Points);
            this.groupBox1.Controls.Add(this.rbtnSelection);
            this.groupBox1.Location = new System.Drawing.Point(6, -10);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(8);
            this.groupBox1.Size = new System.Drawing.Size(682, 205);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // rbtn3Points
            // 
            this.rbtn3Points.AutoSize = true;
            this.rbtn3Points.Location = new System.Drawing.Point(16, 117);
            this.rbtn3Points.Margin = new System.Windows.Forms.Padding(8);
            this.rbtn3Points.Name = "rbtn3Points";
            this.rbtn3Points.Size = new System.Drawing.Size(197, 36);
            this.rbtn3Points.TabIndex = 3;
            this.rbtn3Points.Text = "rbtn3Points";
            this.rbtn3Points.UseVisualStyleBackColor = true;
            this.rbtn3Points.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
            // 
            // rbtnSelection
            // 
            this.rbtnSelection.AutoSize = true;
            this.rbtnSelection.Checked = true;
            this.rbtnSelection.Location = new System.Drawing.Point(16, 63);
            this.rbtnSelection.Margin = new System.Windows.Forms.Padding(8);
            this.rbtnSelection.Name = "rbtnSelection";
            this.rbtnSelection.Size = new System.Drawing.Size(220, 36);
            this.rbtnSelection.TabIndex = 2;
            this.rbtnSelection.TabStop = true;
            this.rbtnSelection.Text = "rbtnSelection";
            this.rbtnSelection.UseVisualStyleBackColor = true;
            this.rbtnSelection.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(272, 221);
            this.btnOK.Margin = new System.Windows.Forms.Padding(8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(200, 54);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(488, 221);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(200, 54);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmBasePlaneSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 31F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 288);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(8);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmBasePlaneSelection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PlaneSelection";
            this.Load += new System.EventHandler(this.PlaneSelection_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbtn3Points;
        private System.Windows.Forms.RadioButton rbtnSelection;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
