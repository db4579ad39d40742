// Example: a form hosting StrategyControl; when it closes, the 24 weights are printed.
using System;
using System.Windows.Forms;
using Melrenia.IEOpt.UserControls;

static class Program
{
    [STAThread]
    static void Main()
    {
        StrategyControl control = new StrategyControl { Dock = DockStyle.Fill };
        Form form = new Form { Text = "StrategyControl", ClientSize = new System.Drawing.Size(600, 320) };
        form.Controls.Add(control);
        Application.Run(form);
        // Application.Run returns once the form closes; each weight is then read through its
        // public property, Time01 to Time24, whose name uses a two-digit hour, so 5 gives Time05.
        for (int hour = 1; hour <= 24; hour++)
        {
            Console.WriteLine(hour + ": " + typeof(StrategyControl).GetProperty("Time" + hour.ToString("00")).GetValue(control));
        }
    }
}
