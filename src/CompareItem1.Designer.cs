namespace CSGOApp
{
    partial class CompareItem1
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
            this.lblItemName = new System.Windows.Forms.Label();
            this.lblWear = new System.Windows.Forms.Label();
            this.itemImage = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.itemImage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblItemName
            // 
            this.lblItemName.AutoSize = true;
            this.lblItemName.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblItemName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblItemName.Location = new System.Drawing.Point(0, 0);
            this.lblItemName.Name = "lblItemName";
            this.lblItemName.Size = new System.Drawing.Size(70, 13);
            this.lblItemName.TabIndex = 1;
            this.lblItemName.Text = "(ITEMNAME)";
            this.lblItemName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblWear
            // 
            this.lblWear.AutoSize = true;
            this.lblWear.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblWear.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWear.Location = new System.Drawing.Point(0, 13);
            this.lblWear.Name = "lblWear";
            this.lblWear.Size = new System.Drawing.Size(46, 13);
            this.lblWear.TabIndex = 3;
            this.lblWear.Text = "(WEAR)";
            this.lblWear.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // itemImage
            // 
            this.itemImage.Location = new System.Drawing.Point(20, 29);
            this.itemImage.Name = "itemImage";
            this.itemImage.Size = new System.Drawing.Size(110, 110);
            this.itemImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.itemImage.TabIndex = 4;
            this.itemImage.TabStop = false;
            this.itemImage.Click += new System.EventHandler(this.itemImage_Click);
            // 
            // CompareItem1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(150, 150);
            this.Controls.Add(this.itemImage);
            this.Controls.Add(this.lblWear);
            this.Controls.Add(this.lblItemName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CompareItem1";
            this.Text = "CompareItem1";
            this.Load += new System.EventHandler(this.CompareItem1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.itemImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblItemName;
        private System.Windows.Forms.Label lblWear;
        private System.Windows.Forms.PictureBox itemImage;
    }
}
