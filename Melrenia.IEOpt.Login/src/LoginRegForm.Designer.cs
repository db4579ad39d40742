namespace Melrenia.IEOpt.Login
{
    partial class LoginRegForm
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginRegForm));
            this.but_reg = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.chk_p = new System.Windows.Forms.CheckBox();
            this.btn_phonecode = new System.Windows.Forms.Button();
            this.txt_phonekeycode = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txt_prepwd = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_pwd = new System.Windows.Forms.TextBox();
            this.txt_phone = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.lab_fw = new System.Windows.Forms.LinkLabel();
            this.chk_e = new System.Windows.Forms.CheckBox();
            this.btn_emailcode = new System.Windows.Forms.Button();
            this.txt_ekeycode = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txt_erepwd = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txt_epwd = new System.Windows.Forms.TextBox();
            this.txt_email = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.but_cancle = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // but_reg
            // 
            this.but_reg.Location = new System.Drawing.Point(205, 226);
            this.but_reg.Name = "but_reg";
            this.but_reg.Size = new System.Drawing.Size(75, 23);
            this.but_reg.TabIndex = 12;
            this.but_reg.Text = "注册";
            this.but_reg.UseVisualStyleBackColor = true;
            this.but_reg.Click += new System.EventHandler(this.but_reg_Click);
            this.but_reg.KeyUp += new System.Windows.Forms.KeyEventHandler(this.but_reg_KeyUp);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(391, 204);
            this.tabControl1.TabIndex = 13;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.linkLabel1);
            this.tabPage1.Controls.Add(this.chk_p);
            this.tabPage1.Controls.Add(this.btn_phonecode);
            this.tabPage1.Controls.Add(this.txt_phonekeycode);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.txt_prepwd);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.txt_pwd);
            this.tabPage1.Controls.Add(this.txt_phone);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(383, 178);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "电话注册";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(201, 144);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(113, 12);
            this.linkLabel1.TabIndex = 21;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "《商道通服务协议》";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lab_fw_LinkClicked);
            // 
            // chk_p
            // 
            this.chk_p.AutoSize = true;
            this.chk_p.Location = new System.Drawing.Point(84, 143);
            this.chk_p.Name = "chk_p";
            this.chk_p.Size = new System.Drawing.Size(120, 16);
            this.chk_p.TabIndex = 20;
            this.chk_p.Text = "我已同意且已阅读";
            this.chk_p.UseVisualStyleBackColor = true;
            this.chk_p.KeyUp += new System.Windows.Forms.KeyEventHandler(this.but_reg_KeyUp);
            // 
            // btn_phonecode
            // 
            this.btn_phonecode.Location = new System.Drawing.Point(203, 114);
            this.btn_phonecode.Name = "btn_phonecode";
            this.btn_phonecode.Size = new System.Drawing.Size(119, 23);
            this.btn_phonecode.TabIndex = 14;
            this.btn_phonecode.Text = "获取验证码";
            this.btn_phonecode.UseVisualStyleBackColor = true;
            this.btn_phonecode.Click += new System.EventHandler(this.btn_phonecode_Click);
            // 
            // txt_phonekeycode
            // 
            this.txt_phonekeycode.Location = new System.Drawing.Point(84, 116);
            this.txt_phonekeycode.Name = "txt_phonekeycode";
            this.txt_phonekeycode.Size = new System.Drawing.Size(113, 21);
            this.txt_phonekeycode.TabIndex = 19;
            this.txt_phonekeycode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.but_reg_KeyUp);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(22, 121);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 18;
            this.label4.Text = "验证码：";
            // 
            // txt_prepwd
            // 
            this.txt_prepwd.Location = new System.Drawing.Point(84, 83);
            this.txt_prepwd.Name = "txt_prepwd";
            this.txt_prepwd.Size = new System.Drawing.Size(240, 21);
            this.txt_prepwd.TabIndex = 17;
            this.txt_prepwd.UseSystemPasswordChar = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(22, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 16;
            this.label3.Text = "重复密码：";
            // 
            // txt_pwd
            // 
            this.txt_pwd.Location = new System.Drawing.Point(84, 49);
            this.txt_pwd.Name = "txt_pwd";
            this.txt_pwd.Size = new System.Drawing.Size(240, 21);
            this.txt_pwd.TabIndex = 15;
            this.txt_pwd.UseSystemPasswordChar = true;
            // 
            // txt_phone
            // 
            this.txt_phone.Location = new System.Drawing.Point(84, 16);
            this.txt_phone.Name = "txt_phone";
            this.txt_phone.Size = new System.Drawing.Size(240, 21);
            this.txt_phone.TabIndex = 14;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 13;
            this.label2.Text = "密码：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 12;
            this.label1.Text = "手机：";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.lab_fw);
            this.tabPage2.Controls.Add(this.chk_e);
            this.tabPage2.Controls.Add(this.btn_emailcode);
            this.tabPage2.Controls.Add(this.txt_ekeycode);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.txt_erepwd);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.txt_epwd);
            this.tabPage2.Controls.Add(this.txt_email);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(383, 178);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "邮箱注册";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // lab_fw
            // 
            this.lab_fw.AutoSize = true;
            this.lab_fw.Location = new System.Drawing.Point(201, 144);
            this.lab_fw.Name = "lab_fw";
            this.lab_fw.Size = new System.Drawing.Size(113, 12);
            this.lab_fw.TabIndex = 30;
            this.lab_fw.TabStop = true;
            this.lab_fw.Text = "《商道通服务协议》";
            this.lab_fw.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lab_fw_LinkClicked);
            // 
            // chk_e
            // 
            this.chk_e.AutoSize = true;
            this.chk_e.Location = new System.Drawing.Point(84, 143);
            this.chk_e.Name = "chk_e";
            this.chk_e.Size = new System.Drawing.Size(120, 16);
            this.chk_e.TabIndex = 29;
            this.chk_e.Text = "我已同意且已阅读";
            this.chk_e.UseVisualStyleBackColor = true;
            this.chk_e.KeyUp += new System.Windows.Forms.KeyEventHandler(this.but_reg_KeyUp);
            // 
            // btn_emailcode
            // 
            this.btn_emailcode.Location = new System.Drawing.Point(203, 114);
            this.btn_emailcode.Name = "btn_emailcode";
            this.btn_emailcode.Size = new System.Drawing.Size(123, 23);
            this.btn_emailcode.TabIndex = 22;
            this.btn_emailcode.Text = "获取验证码";
            this.btn_emailcode.UseVisualStyleBackColor = true;
            this.btn_emailcode.Click += new System.EventHandler(this.btn_emailcode_Click);
            // 
            // txt_ekeycode
            // 
            this.txt_ekeycode.Location = new System.Drawing.Point(84, 116);
            this.txt_ekeycode.Name = "txt_ekeycode";
            this.txt_ekeycode.Size = new System.Drawing.Size(113, 21);
            this.txt_ekeycode.TabIndex = 28;
            this.txt_ekeycode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.but_reg_KeyUp);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(22, 121);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 27;
            this.label5.Text = "验证码：";
            // 
            // txt_erepwd
            // 
            this.txt_erepwd.Location = new System.Drawing.Point(84, 83);
            this.txt_erepwd.Name = "txt_erepwd";
            this.txt_erepwd.Size = new System.Drawing.Size(242, 21);
            this.txt_erepwd.TabIndex = 26;
            this.txt_erepwd.UseSystemPasswordChar = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(22, 88);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 25;
            this.label6.Text = "重复密码：";
            // 
            // txt_epwd
            // 
            this.txt_epwd.Location = new System.Drawing.Point(84, 49);
            this.txt_epwd.Name = "txt_epwd";
            this.txt_epwd.Size = new System.Drawing.Size(242, 21);
            this.txt_epwd.TabIndex = 24;
            this.txt_epwd.UseSystemPasswordChar = true;
            // 
            // txt_email
            // 
            this.txt_email.Location = new System.Drawing.Point(84, 16);
            this.txt_email.Name = "txt_email";
            this.txt_email.Size = new System.Drawing.Size(242, 21);
            this.txt_email.TabIndex = 23;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(22, 54);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 21;
            this.label7.Text = "密码：";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(20, 20);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 12);
            this.label8.TabIndex = 20;
            this.label8.Text = "邮箱：";
            // 
            // but_cancle
            // 
            this.but_cancle.Location = new System.Drawing.Point(286, 226);
            this.but_cancle.Name = "but_cancle";
            this.but_cancle.Size = new System.Drawing.Size(75, 23);
            this.but_cancle.TabIndex = 14;
            this.but_cancle.Text = "取消";
            this.but_cancle.UseVisualStyleBackColor = true;
            this.but_cancle.Click += new System.EventHandler(this.but_cancle_Click);
            // 
            // LoginRegForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(422, 258);
            this.Controls.Add(this.but_cancle);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.but_reg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginRegForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "商道通·用户注册";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button but_reg;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox txt_phonekeycode;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txt_prepwd;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txt_pwd;
        private System.Windows.Forms.TextBox txt_phone;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btn_phonecode;
        private System.Windows.Forms.Button btn_emailcode;
        private System.Windows.Forms.TextBox txt_ekeycode;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txt_erepwd;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txt_epwd;
        private System.Windows.Forms.TextBox txt_email;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.LinkLabel lab_fw;
        private System.Windows.Forms.CheckBox chk_e;
        private System.Windows.Forms.Button but_cancle;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.CheckBox chk_p;
    }
}
