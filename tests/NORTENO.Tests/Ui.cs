using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace NORTENO.Tests
{
    /// <summary>
    /// Drives the forms as a user would: a timer on the caller's thread acts on the dialog once it
    /// shows, and Pump keeps this thread's messages flowing while a condition is awaited.
    /// </summary>
    internal static class Ui
    {
        public static T WithDialog<T>(Func<T> call, params Action<Form>[] steps)
        {
            var step = 0;
            using (var timer = new System.Windows.Forms.Timer { Interval = 250 })
            {
                timer.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    if (form == null || step >= steps.Length) return;
                    steps[step++](form);
                };
                timer.Start();
                return call();
            }
        }

        public static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c as T }.Concat(new[] { Find(c, match) }))
                .FirstOrDefault(c => c != null && (match == null || match(c)));

        public static void Click(Form form, string text) => Find<Button>(form, b => b.Text == text).PerformClick();

        public static bool Pump(Func<bool> done, int milliseconds = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        /// <summary>
        /// Closes every toast and waits until they are gone: under Mono, libgdiplus is not safe
        /// for toasts drawing on their threads while a test draws on its own.
        /// </summary>
        public static void CloseToasts()
        {
            NORTENO.Repositories.Repository.Notification.RemoveAllNotifications();
            Pump(() => !Application.OpenForms.OfType<NORTENO.Repositories.FrmToast>().Any());
        }

        public static string Setting(string name, string fallback) => Environment.GetEnvironmentVariable(name) ?? fallback;
    }

    /// <summary>
    /// Mono posts every WindowsFormsSynchronizationContext through one control, made on the thread
    /// that first touches the type. Each test class touches it on the test thread before any toast
    /// or background form can, so what is posted there (a download's progress) is pumped.
    /// </summary>
    public abstract class FormsTest
    {
        protected FormsTest() => SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
    }
}
