// Stand-in for the main program: opens a window and nothing more.
using System.Windows.Forms;

static class Program
{
    static void Main()
    {
        Application.Run(new Form { Text = "main program stand-in" });
    }
}
