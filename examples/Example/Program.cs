using System;
using System.Threading;
using System.Windows.Forms;
using NORTENO;
using NORTENO.Helper;
using NORTENO.Repositories;

namespace Example
{
    /// <summary>
    /// Plays the part of NORTENO's real caller, an Access database's macros, through Repository:
    /// a toast, a progress bar that fills and closes, a Yes/No question, a colour and a day count.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Repository.Notification.Show("Hello from NORTENO", 2000, BootstrapColours.success, 300, BootstrapColours.WHITE, 0, 0, 1);
            // The toast draws on its own thread; under Mono, libgdiplus can't draw text on two
            // threads at once, so this thread waits until the toast has closed itself.
            Thread.Sleep(3000);

            var bar = Repository.Dialog.OpenProgressBar("Example", "Filling the bar", 10, true, "", "", "", "");
            for (var step = 1; step <= 10 && bar != 0; step++)
            {
                Wait(300);
                bar = Repository.Dialog.SetProgressBar(bar, step, $"Step {step} of 10", 0, true);
            }
            Console.WriteLine("The progress bar filled and closed.");

            var answer = Repository.Dialog.AreYouSure(0);
            Console.WriteLine(answer == 6 ? "You answered Yes." : answer == 7 ? "You answered No." : "You closed the question.");

            Console.WriteLine($"#00C851 as an Access colour: {Repository.App.ColorHexToAccess("#00C851")}");
            Console.WriteLine($"Working days from Mon 2026-12-14 to Fri 2027-01-01: {DateHelper.GetCountWorkingDays(new DateTime(2026, 12, 14), new DateTime(2027, 1, 1))}");
        }

        /// <summary>
        /// Keeps this thread's windows painted while it waits, as Access's own message loop does.
        /// </summary>
        private static void Wait(int milliseconds)
        {
            var until = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
