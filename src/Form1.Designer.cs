using System;
using System.Windows.Forms;
using System.Drawing;

namespace nsDateNameSW
{
    partial class Form1
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton r1;
        private System.Windows.Forms.RadioButton r2;
        private System.Windows.Forms.RadioButton r3;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.r1 = new System.Windows.Forms.RadioButton();
			this.r2 = new System.Windows.Forms.RadioButton();
			this.r3 = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// r1
			// 
			this.r1.AutoSize = true;
			this.r1.Location = new System.Drawing.Point(80, 189);
			this.r1.Name = "r1";
			this.r1.Size = new System.Drawing.Size(71, 16);
			this.r1.TabIndex = 0;
			this.r1.Text = "撮影日時";
			this.r1.UseVisualStyleBackColor = true;
			// 
			// r2
			// 
			this.r2.AutoSize = true;
			this.r2.Checked = true;
			this.r2.Location = new System.Drawing.Point(80, 211);
			this.r2.Name = "r2";
			this.r2.Size = new System.Drawing.Size(129, 16);
			this.r2.TabIndex = 1;
			this.r2.TabStop = true;
			this.r2.Text = "撮影日時か更新日時";
			this.r2.UseVisualStyleBackColor = true;
			// 
			// r3
			// 
			this.r3.AutoSize = true;
			this.r3.Location = new System.Drawing.Point(80, 233);
			this.r3.Name = "r3";
			this.r3.Size = new System.Drawing.Size(71, 16);
			this.r3.TabIndex = 2;
			this.r3.Text = "更新日時";
			this.r3.UseVisualStyleBackColor = true;
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 261);
			this.Controls.Add(this.r3);
			this.Controls.Add(this.r2);
			this.Controls.Add(this.r1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.Text = "nsDateNameSW";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Form1_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Form1_DragEnter);
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion
    }
}
