// Example: shows the registration dialog, then prints what the caller reads from it.
using System;
using System.Windows.Forms;
using Melrenia.IEOpt.Login;

static class Program
{
    [STAThread]
    static void Main()
    {
        using (LoginRegForm form = new LoginRegForm())
        {
            form.ShowDialog();
            Console.WriteLine("isOk: " + form.isOk + ", UserName: " + form.UserName);
        }
    }
}
