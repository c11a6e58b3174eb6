using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Launcher.Tests
{
    /// <summary>
    /// Builds Form1 as the program does and drives its real controls. The handle is created, but
    /// the form is not shown, so Form1_Load (and its version check) does not run.
    /// </summary>
    internal static class Ui
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        static Ui()
        {
            // Under Mono, the first web-service client made in an AppDomain other than the default
            // one (the test host's) makes System.Web install its own configuration system, which
            // hides App.config's appSettings. The program runs in the default domain; here the
            // client configuration system is put back once.
            // Reading a setting first loads the client configuration system that is kept here.
            ConfigurationManager.AppSettings.Get("pass");
            FieldInfo system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object client = system.GetValue(null);
            try
            {
                new LiveTracking.Service1();
            }
            catch (ArgumentNullException)
            {
            }
            system.SetValue(null, client);
        }

        public static Form1 NewForm()
        {
            Registry.CurrentUser.DeleteSubKeyTree("Software\\LH", false);
            Form1 form = new Form1();
            IntPtr handle = form.Handle;
            return form;
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, Any).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, Any).SetValue(target, value);
        }

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, Any).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Raises the control's Click, as a mouse click on the shown form would.
        /// </summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", Any).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Runs the message loop until the condition holds; false when it never does.
        /// </summary>
        public static bool Pump(Func<bool> until, int milliseconds = 30000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!until())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public static string TempFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "lt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }
    }

    /// <summary>
    /// Answers the modal dialogs that open while it lives: a message box is answered Yes (or OK)
    /// and its text kept, any other dialog is kept and closed.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public readonly List<Form> Forms = new List<Form>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private readonly Action whileOpen;

        /// <param name="whileOpen">Runs while each dialog is still open, before it is answered.</param>
        public Dialogs(Action whileOpen = null)
        {
            this.whileOpen = whileOpen;
            timer.Interval = 50;
            timer.Tick += Answer;
            timer.Start();
        }

        private void Answer(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                if (whileOpen != null)
                    whileOpen();
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                    Messages.Add((string)text.GetValue(form));
                else
                    Forms.Add(form);
                form.DialogResult = DialogResult.Yes;
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    /// <summary>
    /// The hand-history server stand-in on a temporary data folder, at the address that
    /// App.config gives the launcher.
    /// </summary>
    public sealed class HandServerFixture : IDisposable
    {
        public readonly string Data = Ui.TempFolder();
        private readonly Process process;

        public HandServerFixture()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HandServer.exe");
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + Data + "\" 8711");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            process = Process.Start(info);
            process.StandardOutput.ReadLine();
        }

        /// <summary>
        /// Gives the e-mail a package: each record is "stake;site;date;type;struc;end;file", and
        /// each file's bytes are stored beside it.
        /// </summary>
        public void AddPackage(string mail, string[] records, Dictionary<string, byte[]> files)
        {
            string folder = Path.Combine(Data, mail);
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, "package.txt"), records);
            foreach (var file in files)
                File.WriteAllBytes(Path.Combine(folder, file.Key), file.Value);
        }

        public void Dispose()
        {
            process.Kill();
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<HandServerFixture>
    {
    }
}
