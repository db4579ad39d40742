/*
 * Registers a new account from one of two tabs, phone (tab index 0) or email (any other index),
 * through RegisterService. Each code button checks the address format, asks the service whether
 * the address is acceptable, requests a verification code, and then locks itself for a 60-second
 * countdown. That countdown runs on a worker thread and updates the button through Invoke.
 * Submitting, by click or by the Return key, goes to regPhone or regEmail according to the
 * selected tab; each checks the fields in a fixed order, checks the address again, saves, and on
 * success sets isOk and closes the form. UserName and Password read whichever tab is selected at
 * the moment they are called.
 */
using Melrenia.IEOpt.Core;
using Melrenia.IEOpt.Login.Melrenia.RegistService;
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace Melrenia.IEOpt.Login
{
    /// <summary>
    /// 用户注册
    /// </summary>
    public partial class LoginRegForm : Form
    {
        public LoginRegForm()
        {
            InitializeComponent();
        }

        #region 变量属性
        
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get
            {
                // Index 0 is the phone tab and every other index falls through to the email box,
                // so reading this after the user switches tabs returns the other tab's value.
                if (this.tabControl1.SelectedIndex == 0)
                {
                    return this.txt_phone.Text.Trim();
                }
                return this.txt_email.Text.Trim();
            }
            
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            // Trimmed on both tabs, as registration sends it.
            get
            {
                if (this.tabControl1.SelectedIndex == 0)
                {
                    return this.txt_pwd.Text.Trim();
                }
                return this.txt_epwd.Text.Trim();
            }
        }

        /// <summary>
        /// Set to true only after the service accepts a registration, just before Close. Submit
        /// clears it on every attempt, so a failed attempt or a cancelled form leaves it false.
        /// </summary>
        public bool isOk = false;
        #endregion

        #region 事件
        private void but_reg_Click(object sender, EventArgs e)
        {
            isOk = false;
            this.Submit();
        }

        private void Submit()
        {
            // Dispatches on the selected tab only, so the checkbox and fields of the other tab
            // play no part in this attempt.
            isOk = false;
            if (this.tabControl1.SelectedIndex == 0)
            {
                this.regPhone();
                return;
            }
            this.regEmail();
        }
        /// <summary>
        /// 化线程需要的委托
        /// </summary>
        /// <param name="text"></param>
        private void updatePhoneVcodeText(string text)
        {
            this.btn_phonecode.Text = text;
        }

        /// <summary>
        /// The text argument is ignored; it lets this method be wrapped in the same string-taking
        /// delegate that the caption updaters use in the Invoke calls.
        /// </summary>
        private void setPhoneVcodeEnable(string text)
        {
            this.btn_phonecode.Enabled = true;
        }

        private void updateEmailVcodeText(string text)
        {
            this.btn_emailcode.Text = text;
        }

        private void setEmailVcodeEnable(string text)
        {
            this.btn_emailcode.Enabled = true;
        }

        private void btn_phonecode_Click(object sender, EventArgs e)
        {
            // Requires eleven digits, with 1 first and 3, 5, 7 or 8 second. For example,
            // "13812345678" passes, while "12812345678" and the ten-digit "1381234567" fail. A
            // failing entry is cleared and refocused.
            Regex regex = new Regex(@"^[1][3578][0-9]{9}$");
            if (!regex.IsMatch(this.txt_phone.Text.Trim()))
            {
                MessageBox.Show("您输入的手机号码有误，请重新输入！");
                this.txt_phone.Text = "";
                this.txt_phone.Focus();
                return;
            }
            RegisterService service = new RegisterService();
            try
            {
                string validateMsg = service.Validatetxt(this.txt_phone.Text.Trim());
                // As in regPhone, an empty reply or "true" in any case lets the request go on. Any
                // other reply stops it and is shown to the user exactly as returned.
                if (!string.IsNullOrEmpty(validateMsg) && validateMsg.ToLower() != "true")
                {
                    MessageBox.Show(validateMsg);
                    return;
                }
                // Only a true reply starts the countdown. On false, nothing is shown and the
                // button stays enabled for another try.
                if (service.GetMobileServiceVerificationCode(this.txt_phone.Text.Trim()))
                {
                    // Disabling the button on the UI thread before the worker starts stops a
                    // second click from requesting another code during the countdown.
                    this.btn_phonecode.Enabled = false;
                    ThreadStart threadStart =new ThreadStart(() =>
                    {
                        // Any exception, such as Invoke throwing once the form has been closed
                        // mid-countdown, ends the countdown without a message.
                        try
                        {
                            // i runs from 0 to 59, so the caption shows "剩余60秒" down to "剩余1秒",
                            // one step per second, for about 60 seconds in all. Each update goes
                            // through Invoke because the control may only be touched on the UI
                            // thread.
                            for (int i = 0; i < 60; i++)
                            {
                                base.Invoke(new LoginRegDelegate(this.updatePhoneVcodeText), new object[]
							    {
								    "剩余" + (60 - i) + "秒"
							    });
                                Thread.Sleep(1000);
                            }
                            // Re-enables the button first and then restores the caption, both
                            // marshalled to the UI thread.
                            base.Invoke(new LoginRegDelegate(this.setPhoneVcodeEnable), new object[] { "" });
                            base.Invoke(new LoginRegDelegate(this.updatePhoneVcodeText), new object[] { "获取验证码" });
                        }
                        catch
                        {
                        }
                    });
                    Thread thread = new Thread(threadStart);
                    thread.Start();
                }
            }
            finally
            {
                if (service != null)
                {
                    // Runs on every exit, including the early return after a rejected address. The
                    // countdown thread never uses the service, so disposing it here does not
                    // affect the countdown.
                    service.Dispose();
                }
            }
        }

        private void btn_emailcode_Click(object sender, EventArgs e)
        {
            Regex regex = new Regex(@"^(\w)+(\.\w+)*@(\w)+((\.\w+)+)$");
            if (!regex.IsMatch(this.txt_email.Text.Trim()))
            {
                MessageBox.Show("您输入的邮箱格式有误，请重新输入！");
                this.txt_email.Text = "";
                this.txt_email.Focus();
                return;
            }
            RegisterService service = new RegisterService();
            try
            {
                string validateMsg = service.Validatetxt(this.txt_email.Text.Trim());
                if (!string.IsNullOrEmpty(validateMsg) && validateMsg.ToLower() != "true")
                {
                    MessageBox.Show(validateMsg);
                    return;
                }
                if (service.GetEmailServiceVerificationCode(this.txt_email.Text.Trim()))
                {
                    // Mirrors the phone path, using the email box and the email code button.
                    this.btn_emailcode.Enabled = false;
                    ThreadStart threadStart = new ThreadStart(() =>
                    {
                        try
                        {
                            for (int i = 0; i < 60; i++)
                            {
                                base.Invoke(new LoginRegDelegate(this.updateEmailVcodeText), new object[]
							    {
								    "剩余" + (60 - i) + "秒"
							    });
                                Thread.Sleep(1000);
                            }
                            base.Invoke(new LoginRegDelegate(this.setEmailVcodeEnable), new object[]
						    {
							    ""
						    });
                            base.Invoke(new LoginRegDelegate(this.updateEmailVcodeText), new object[]
						    {
							    "获取验证码"
						    });
                        }
                        catch
                        {
                        }
                    });
                    Thread thread = new Thread(threadStart);
                    thread.Start();
                }
            }
            finally
            {
                if (service != null)
                {
                    service.Dispose();
                }
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void but_cancle_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 查看协议
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lab_fw_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Both agreement links, one on each tab, share this handler.
            System.Diagnostics.Process.Start("http://www.vendor.example/Home/ServiceAgreement");
        }

        /// <summary>
        /// 进行注册
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void but_reg_KeyUp(object sender, KeyEventArgs e)
        {
            // The designer wires this handler to the register button, both agreement checkboxes
            // and both code boxes, so pressing Return in any of them submits the selected tab.
            if (e.KeyCode == Keys.Return)
            {
                Submit();
            }
        }
        #endregion

        private void regPhone()
        {
            // The agreement box is checked first, so leaving it unticked blocks registration even
            // when every field is valid. After it, the checks run in order (format, empty
            // password, empty repeat, mismatch, empty code), and the first failure shows a message
            // and stops.
            if (!this.chk_p.Checked)
            {
                MessageBox.Show("未同意本软件使用协议，将禁止注册！");
                return;
            }
            string phone = this.txt_phone.Text.Trim();
            // Both passwords are trimmed before they are compared, so "abc" and "abc " count as
            // equal.
            string pwd = this.txt_pwd.Text.Trim();
            string prePwd = this.txt_prepwd.Text.Trim();
            string vcode = this.txt_phonekeycode.Text.Trim();
            Regex regex = new Regex(@"^[1][3578][0-9]{9}$");
            if (!regex.IsMatch(phone))
            {
                MessageBox.Show("您输入的手机号码有误，请重新输入！");
                this.txt_phone.Text = "";
                this.txt_phone.Focus();
                return;
            }
            if (string.IsNullOrEmpty(pwd))
            {
                MessageBox.Show("密码不能为空！");
                this.txt_pwd.Focus();
                return;
            }
            if (string.IsNullOrEmpty(prePwd))
            {
                MessageBox.Show("重复密码不能为空！");
                this.txt_prepwd.Focus();
                return;
            }
            if (pwd != prePwd)
            {
                // On a mismatch, both boxes are cleared so that the user retypes both.
                MessageBox.Show("输入密码不一致，请重新输入！");
                this.txt_pwd.Text = "";
                this.txt_prepwd.Text = "";
                this.txt_pwd.Focus();
                return;
            }
            if (string.IsNullOrEmpty(vcode))
            {
                MessageBox.Show("验证码不能为空！");
                this.txt_phonekeycode.Focus();
                return;
            }
            using (RegisterService service = new RegisterService())
            {
                // The address is checked again at save time, separately from the check made when
                // the code was requested. A rejection here also clears the phone box.
                string validateMsg = service.Validatetxt(phone);
                if (!string.IsNullOrEmpty(validateMsg) && validateMsg.ToLower() != "true")
                {
                    MessageBox.Show(validateMsg);
                    this.txt_phone.Text = "";
                    this.txt_phone.Focus();
                    return;
                }
                string result = service.SaveMobileRegister(phone, pwd, vcode, "00000000-0000-0000-0000-000000000000");
                // A null or empty reply, or "true" in any case, counts as success. Any other
                // string is the server's message, and the form stays open for another try.
                if (!string.IsNullOrEmpty(result) && result.ToLower() != "true")
                {
                    MessageBox.Show(result);
                }
                else
                {
                    MessageBox.Show("恭喜您，已注册成功！");
                    isOk = true;
                    this.Close();
                }
            }
        }

        private void regEmail()
        {
            // Runs the same sequence as regPhone over the email tab's controls, gated by the email
            // tab's own agreement box.
            if (!this.chk_e.Checked)
            {
                MessageBox.Show("未同意本软件使用协议，将禁止注册！");
                return;
            }
            string email = this.txt_email.Text.Trim();
            string pwd = this.txt_epwd.Text.Trim();
            string prePwd = this.txt_erepwd.Text.Trim();
            string vcode = this.txt_ekeycode.Text.Trim();
            Regex regex = new Regex(@"^(\w)+(\.\w+)*@(\w)+((\.\w+)+)$");
            if (!regex.IsMatch(email))
            {
                MessageBox.Show("您输入的邮箱格式有误，请重新输入！");
                this.txt_email.Text = "";
                this.txt_email.Focus();
                return;
            }

            if (string.IsNullOrEmpty(pwd))
            {
                MessageBox.Show("密码不能为空！");
                this.txt_epwd.Focus();
                return;
            }
            if (string.IsNullOrEmpty(prePwd))
            {
                MessageBox.Show("重复密码不能为空！");
                this.txt_erepwd.Focus();
                return;
            }
            if (pwd != prePwd)
            {
                MessageBox.Show("输入密码不一致，请重新输入！");
                this.txt_epwd.Text = "";
                this.txt_erepwd.Text = "";
                this.txt_epwd.Focus();
                return;
            }
            if (string.IsNullOrEmpty(vcode))
            {
                MessageBox.Show("验证码不能为空！");
                this.txt_ekeycode.Focus();
                return;
            }
            using (RegisterService service = new RegisterService())
            {
                string validateMsg = service.Validatetxt(email);
                if (!string.IsNullOrEmpty(validateMsg) && validateMsg.ToLower() != "true")
                {
                    MessageBox.Show(validateMsg);
                    this.txt_email.Text = "";
                    this.txt_email.Focus();
                    return;
                }
                // Passes the email address as the account name to the same save call that regPhone
                // uses, and reads the reply by the same rule.
                string result = service.SaveMobileRegister(email, pwd, vcode, "00000000-0000-0000-0000-000000000000");
                if (!string.IsNullOrEmpty(result) && result.ToLower() != "true")
                {
                    MessageBox.Show(result);
                }
                else
                {
                    MessageBox.Show("恭喜您，已注册成功！");
                    isOk = true;
                    this.Close();
                }
            }
        }
    }
}
