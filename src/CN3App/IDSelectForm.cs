/*
 * Shows a fixed-size dialog whose drop-down list offers IDs 0 to 15; the caller shows it modally
 * and reads SelID after the OK click sets DialogResult, which closes the dialog.
 */
using System;
using System.Windows.Forms;

namespace CN3App
{
	/// <summary>
	/// 開くユニットのID(0～15)を選ぶダイアログ。OKで閉じると選んだIDがSelIDに入る。
	/// </summary>
	public class IDSelectForm : System.Windows.Forms.Form
	{
        // 選択されたID
        public short SelID;

        #region Windowsフォーム デザイナで生成されたコード 
        private void InitializeComponent()
        {
            this.IDCombo = new System.Windows.Forms.ComboBox();
            this.IDLabel = new System.Windows.Forms.Label();
            this.OKBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // IDLabel
            // 
            this.IDLabel.Location = new System.Drawing.Point(16, 20);
            this.IDLabel.Name = "IDLabel";
            this.IDLabel.Size = new System.Drawing.Size(89, 17);
            this.IDLabel.TabIndex = 0;
            this.IDLabel.Text = "デバイスID";
            // 
            // IDCombo
            // 
            this.IDCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.IDCombo.Location = new System.Drawing.Point(112, 16);
            this.IDCombo.Name = "IDCombo";
            this.IDCombo.Size = new System.Drawing.Size(65, 20);
            this.IDCombo.TabIndex = 1;
            // 
            // OKBtn
            // 
            this.OKBtn.Location = new System.Drawing.Point(56, 56);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(89, 25);
            this.OKBtn.TabIndex = 2;
            this.OKBtn.Text = "OK";
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // IDSelectForm
            // 
            this.AcceptButton = this.OKBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(200, 97);
            this.Controls.Add(this.IDLabel);
            this.Controls.Add(this.IDCombo);
            this.Controls.Add(this.OKBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IDSelectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ID選択";
            this.ResumeLayout(false);
        }

        public IDSelectForm()
		{
			InitializeComponent();
            // Item i holds the text of i, so the selected index is itself the ID, and preselecting
            // 0 means OK always has a value.
            for (int i = 0; i < 16; i++)
            {
                IDCombo.Items.Add(i.ToString());
            }
            IDCombo.SelectedIndex = 0;
		}
        #endregion

        private void OKBtn_Click(object sender, System.EventArgs e)
        {
            SelID = (short)IDCombo.SelectedIndex;
            this.DialogResult = DialogResult.OK;
        }

        #region インスタンス変数
        public System.Windows.Forms.ComboBox IDCombo;
        public System.Windows.Forms.Label IDLabel;
        public System.Windows.Forms.Button OKBtn;
        #endregion
    }
}
