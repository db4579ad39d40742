/*
 * Drives the registration form by calling its private event handlers through reflection and
 * reading its private controls, covering phone and email registration and each rejection message.
 * Message boxes the handlers raise are closed by a timer that records their text, and verification
 * codes are captured from standard output. Registered accounts last for the whole process, so each
 * test uses its own account.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melrenia.IEOpt.Login;
using Xunit;

// LoginRegForm through its own handlers with the registration stand-in (stubs/RegisterService.cs).
public class LoginTests
{
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    static T Get<T>(object o, string field)
    {
        // Reads a private instance field by name, here one of the form's controls.
        return (T)o.GetType().GetField(field, Private).GetValue(o);
    }

    // Calls a handler of the form, closes each message box it shows and returns their texts.
    static List<string> Call(LoginRegForm form, string handler, object args = null)
    {
        List<string> texts = new List<string>();
        // A Windows Forms timer, because a modal message box pumps messages on this thread, so
        // ticks still fire while the handler waits inside MessageBox.Show; each tick closes the
        // boxes then open, letting the handler go on.
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            // Open message boxes are found by their form type's name and their text read from a
            // private field; ToList copies the set before closing changes OpenForms.
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                texts.Add((string)box.GetType().GetField("msgbox_text", Private).GetValue(box));
                box.Close();
            }
        };
        timer.Start();
        // Handlers take (sender, EventArgs); the form is passed as sender, and EventArgs.Empty
        // when no arguments are given.
        typeof(LoginRegForm).GetMethod(handler, Private).Invoke(form, new[] { form, args ?? EventArgs.Empty });
        timer.Dispose();
        return texts;
    }

    // Asks for a code through the form; the stand-in "sends" it on standard output.
    static string RequestCode(LoginRegForm form, string button)
    {
        // Standard output is swapped to catch the printed line, e.g. "verification code for
        // 13800000001: 123456", whose last space-separated word 123456 is the code; the request
        // must show no message box.
        TextWriter console = Console.Out;
        StringWriter sent = new StringWriter();
        Console.SetOut(sent);
        Assert.Empty(Call(form, button + "_Click"));
        Console.SetOut(console);
        return sent.ToString().Trim().Split(' ').Last();
    }

    static void Fill(LoginRegForm form, string account, string pwd, string prePwd, string code, bool agreed, bool email = false)
    {
        // Values go in the boxes' order: account, password, repeated password, code; the email tab
        // has its own boxes and agreement check box.
        string[] boxes = email ? new[] { "txt_email", "txt_epwd", "txt_erepwd", "txt_ekeycode" } : new[] { "txt_phone", "txt_pwd", "txt_prepwd", "txt_phonekeycode" };
        string[] values = { account, pwd, prePwd, code };
        for (int i = 0; i < 4; i++)
        {
            Get<TextBox>(form, boxes[i]).Text = values[i];
        }
        Get<CheckBox>(form, email ? "chk_e" : "chk_p").Checked = agreed;
    }

    [Fact]
    public void PhoneRegistrationSucceedsAfterTheCodeCountdownStarts()
    {
        using (LoginRegForm form = new LoginRegForm())
        {
            form.Show();
            Fill(form, "13800000001", "", "", "", true);
            string code = RequestCode(form, "btn_phonecode");
            Button button = Get<Button>(form, "btn_phonecode");
            // The code button is disabled at once; its countdown text may need a few timer ticks,
            // so events are pumped for up to 30 × 50 ms.
            Assert.False(button.Enabled);
            for (int i = 0; i < 30 && !button.Text.StartsWith("剩余"); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.StartsWith("剩余", button.Text);

            Fill(form, "13800000001", "secret", "secret", code, true);
            Assert.Equal(new[] { "恭喜您，已注册成功！" }, Call(form, "but_reg_Click"));
            Assert.True(form.isOk);
            Assert.Equal(("13800000001", "secret"), (form.UserName, form.Password));
        }
    }

    [Fact]
    public void EmailRegistrationSucceedsOnEnter()
    {
        using (LoginRegForm form = new LoginRegForm())
        {
            form.Show();
            // Index 1 is the email tab; the form is expected to read the email boxes while it is
            // selected.
            Get<TabControl>(form, "tabControl1").SelectedIndex = 1;
            Fill(form, "user.one@mail.example", "", "", "", true, true);
            string code = RequestCode(form, "btn_emailcode");
            Fill(form, "user.one@mail.example", "secret", "secret", code, true, true);
            // Pressing Return on the register button registers just as a click does.
            Assert.Equal(new[] { "恭喜您，已注册成功！" }, Call(form, "but_reg_KeyUp", new KeyEventArgs(Keys.Return)));
            Assert.True(form.isOk);
            Assert.Equal("user.one@mail.example", form.UserName);
        }
    }

    [Fact]
    public void EachFailedCheckShowsItsMessageAndKeepsTheDialogOpen()
    {
        using (LoginRegForm form = new LoginRegForm())
        {
            form.Show();
            Fill(form, "13800000002", "a", "a", "1", false);
            // Each fill breaks one rule at a time: agreement, phone number format, matching
            // passwords, empty code, then a code other than the one sent.
            Assert.Equal(new[] { "未同意本软件使用协议，将禁止注册！" }, Call(form, "but_reg_Click"));
            Fill(form, "12800000002", "a", "a", "1", true);
            // A number starting with 12 is refused and the phone box is cleared.
            Assert.Equal(new[] { "您输入的手机号码有误，请重新输入！" }, Call(form, "but_reg_Click"));
            Assert.Equal("", Get<TextBox>(form, "txt_phone").Text);
            Assert.Equal(new[] { "您输入的手机号码有误，请重新输入！" }, Call(form, "btn_phonecode_Click"));
            Fill(form, "13800000002", "a", "b", "1", true);
            Assert.Equal(new[] { "输入密码不一致，请重新输入！" }, Call(form, "but_reg_Click"));
            Assert.Equal("", Get<TextBox>(form, "txt_prepwd").Text);
            Fill(form, "13800000002", "a", "a", "", true);
            Assert.Equal(new[] { "验证码不能为空！" }, Call(form, "but_reg_Click"));
            string code = RequestCode(form, "btn_phonecode");
            Fill(form, "13800000002", "a", "a", code == "1" ? "2" : "1", true);
            Assert.Equal(new[] { "验证码错误！" }, Call(form, "but_reg_Click"));
            Fill(form, "13800000002", "a", "a", code, true);
            Assert.Equal(new[] { "恭喜您，已注册成功！" }, Call(form, "but_reg_Click"));
        }
        using (LoginRegForm form = new LoginRegForm())
        {
            form.Show();
            Fill(form, "13800000002", "a", "a", "1", true);
            // The account registered above is now taken, so the code request and registration both
            // refuse it, and the phone box is cleared.
            Assert.Equal(new[] { "该账号已被注册！" }, Call(form, "btn_phonecode_Click"));
            Assert.Equal(new[] { "该账号已被注册！" }, Call(form, "but_reg_Click"));
            Assert.Equal("", Get<TextBox>(form, "txt_phone").Text);
            Assert.False(form.isOk);

            Get<TabControl>(form, "tabControl1").SelectedIndex = 1;
            Fill(form, "not-an-address", "a", "a", "1", true, true);
            Assert.Equal(new[] { "您输入的邮箱格式有误，请重新输入！" }, Call(form, "but_reg_Click"));
            Call(form, "but_cancle_Click");
            // Cancel closes the form, and closing a form opened with Show disposes it.
            Assert.True(form.IsDisposed);
        }
    }
}
