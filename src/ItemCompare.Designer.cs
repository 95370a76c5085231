namespace CSGOApp
{
    partial class ItemCompare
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
            this.pnlInventory1 = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlInventory2 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCompare = new System.Windows.Forms.Button();
            this.SteamID1 = new System.Windows.Forms.TextBox();
            this.SteamID2 = new System.Windows.Forms.TextBox();
            this.btnGetInv = new System.Windows.Forms.Button();
            this.lblSuccess1 = new System.Windows.Forms.Label();
            this.lblPrice1 = new System.Windows.Forms.Label();
            this.lblSteamTaxPrice1 = new System.Windows.Forms.Label();
            this.lblSuccess2 = new System.Windows.Forms.Label();
            this.lblPrice2 = new System.Windows.Forms.Label();
            this.lblSteamTaxPrice2 = new System.Windows.Forms.Label();
            this.lblDifferecnce = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pnlInventory1
            // 
            this.pnlInventory1.AutoScroll = true;
            this.pnlInventory1.Location = new System.Drawing.Point(12, 29);
            this.pnlInventory1.Name = "pnlInventory1";
            this.pnlInventory1.Size = new System.Drawing.Size(340, 420);
            this.pnlInventory1.TabIndex = 0;
            // 
            // pnlInventory2
            // 
            this.pnlInventory2.AutoScroll = true;
            this.pnlInventory2.Location = new System.Drawing.Point(632, 29);
            this.pnlInventory2.Name = "pnlInventory2";
            this.pnlInventory2.Size = new System.Drawing.Size(340, 420);
            this.pnlInventory2.TabIndex = 1;
            // 
            // btnCompare
            // 
            this.btnCompare.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCompare.Location = new System.Drawing.Point(358, 27);
            this.btnCompare.Name = "btnCompare";
            this.btnCompare.Size = new System.Drawing.Size(268, 62);
            this.btnCompare.TabIndex = 2;
            this.btnCompare.Text = "Compare";
            this.btnCompare.UseVisualStyleBackColor = true;
            this.btnCompare.Click += new System.EventHandler(this.btnCompare_Click);
            // 
            // SteamID1
            // 
            this.SteamID1.Location = new System.Drawing.Point(12, 3);
            this.SteamID1.Name = "SteamID1";
            this.SteamID1.Size = new System.Drawing.Size(340, 20);
            this.SteamID1.TabIndex = 3;
            // 
            // SteamID2
            // 
            this.SteamID2.Location = new System.Drawing.Point(632, 6);
            this.SteamID2.Name = "SteamID2";
            this.SteamID2.Size = new System.Drawing.Size(340, 20);
            this.SteamID2.TabIndex = 4;
            // 
            // btnGetInv
            // 
            this.btnGetInv.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGetInv.Location = new System.Drawing.Point(358, 3);
            this.btnGetInv.Name = "btnGetInv";
            this.btnGetInv.Size = new System.Drawing.Size(268, 23);
            this.btnGetInv.TabIndex = 5;
            this.btnGetInv.Text = "Get Inventories";
            this.btnGetInv.UseVisualStyleBackColor = true;
            this.btnGetInv.Click += new System.EventHandler(this.btnGetInv_Click);
            // 
            // lblSuccess1
            // 
            this.lblSuccess1.AutoSize = true;
            this.lblSuccess1.Location = new System.Drawing.Point(358, 96);
            this.lblSuccess1.Name = "lblSuccess1";
            this.lblSuccess1.Size = new System.Drawing.Size(35, 13);
            this.lblSuccess1.TabIndex = 6;
            this.lblSuccess1.Text = "label1";
            // 
            // lblPrice1
            // 
            this.lblPrice1.AutoSize = true;
            this.lblPrice1.Location = new System.Drawing.Point(358, 109);
            this.lblPrice1.Name = "lblPrice1";
            this.lblPrice1.Size = new System.Drawing.Size(35, 13);
            this.lblPrice1.TabIndex = 7;
            this.lblPrice1.Text = "label1";
            // 
            // lblSteamTaxPrice1
            // 
            this.lblSteamTaxPrice1.AutoSize = true;
            this.lblSteamTaxPrice1.Location = new System.Drawing.Point(358, 122);
            this.lblSteamTaxPrice1.Name = "lblSteamTaxPrice1";
            this.lblSteamTaxPrice1.Size = new System.Drawing.Size(35, 13);
            this.lblSteamTaxPrice1.TabIndex = 8;
            this.lblSteamTaxPrice1.Text = "label1";
            // 
            // lblSuccess2
            // 
            this.lblSuccess2.Location = new System.Drawing.Point(498, 96);
            this.lblSuccess2.Name = "lblSuccess2";
            this.lblSuccess2.Size = new System.Drawing.Size(128, 13);
            this.lblSuccess2.TabIndex = 11;
            this.lblSuccess2.Text = "label1";
            this.lblSuccess2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPrice2
            // 
            this.lblPrice2.Location = new System.Drawing.Point(498, 109);
            this.lblPrice2.Name = "lblPrice2";
            this.lblPrice2.Size = new System.Drawing.Size(128, 13);
            this.lblPrice2.TabIndex = 12;
            this.lblPrice2.Text = "label1";
            this.lblPrice2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSteamTaxPrice2
            // 
            this.lblSteamTaxPrice2.Location = new System.Drawing.Point(498, 122);
            this.lblSteamTaxPrice2.Name = "lblSteamTaxPrice2";
            this.lblSteamTaxPrice2.Size = new System.Drawing.Size(128, 13);
            this.lblSteamTaxPrice2.TabIndex = 13;
            this.lblSteamTaxPrice2.Text = "label1";
            this.lblSteamTaxPrice2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDifferecnce
            // 
            this.lblDifferecnce.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDifferecnce.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDifferecnce.Location = new System.Drawing.Point(0, 0);
            this.lblDifferecnce.Name = "lblDifferecnce";
            this.lblDifferecnce.Size = new System.Drawing.Size(984, 461);
            this.lblDifferecnce.TabIndex = 14;
            this.lblDifferecnce.Text = "label1";
            this.lblDifferecnce.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ItemCompare
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 461);
            this.Controls.Add(this.lblSteamTaxPrice2);
            this.Controls.Add(this.lblPrice2);
            this.Controls.Add(this.lblSuccess2);
            this.Controls.Add(this.lblSteamTaxPrice1);
            this.Controls.Add(this.lblPrice1);
            this.Controls.Add(this.lblSuccess1);
            this.Controls.Add(this.btnGetInv);
            this.Controls.Add(this.SteamID2);
            this.Controls.Add(this.SteamID1);
            this.Controls.Add(this.btnCompare);
            this.Controls.Add(this.pnlInventory2);
            this.Controls.Add(this.pnlInventory1);
            this.Controls.Add(this.lblDifferecnce);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MinimizeBox = false;
            this.Name = "ItemCompare";
            this.Text = "ItemCompare";
            this.Load += new System.EventHandler(this.ItemCompare_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel pnlInventory1;
        private System.Windows.Forms.FlowLayoutPanel pnlInventory2;
        private System.Windows.Forms.Button btnCompare;
        private System.Windows.Forms.TextBox SteamID1;
        private System.Windows.Forms.TextBox SteamID2;
        private System.Windows.Forms.Button btnGetInv;
        private System.Windows.Forms.Label lblSuccess1;
        private System.Windows.Forms.Label lblPrice1;
        private System.Windows.Forms.Label lblSteamTaxPrice1;
        private System.Windows.Forms.Label lblSuccess2;
        private System.Windows.Forms.Label lblPrice2;
        private System.Windows.Forms.Label lblSteamTaxPrice2;
        private System.Windows.Forms.Label lblDifferecnce;
    }
}
