/*
 * Runs UI tests on one shared STA thread with a Windows Forms synchronization context, pumping
 * messages while waiting and disposing leftover forms after each body. AutoDialogs answers modal
 * dialogs from a queue on a timer tick, reaching private fields of the dialog forms through Priv's
 * reflection helpers. Device starts the UVpadDevice stub program under mono on a serial port path
 * and waits for its "listening" line. Fresh resets settings and culture, opens Form1 and waits for
 * its background workers; Fresh.Connected starts the Device before Ui.Run enters the body.
 */
namespace UVpadViewer2_0.Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.ExceptionServices;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// One UI thread for the whole run (Mono's Windows Forms wants a single one). Tests hand it
    /// their body and pump its messages while they wait.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Unbounded queue of bodies, taken in order by the single UI thread.
        /// </summary>
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        /// <summary>
        /// Starts the UI thread the first time Ui is used; as a background thread it does not keep
        /// the test process alive.
        /// </summary>
        static Ui()
        {
            Thread t = new Thread(() =>
            {
                // Set on the UI thread so that asynchronous callbacks started there, such as
                // BackgroundWorker completion events, are posted back to it.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action a in work.GetConsumingEnumerable())
                    a();
            });
            t.IsBackground = true;
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }

        /// <summary>
        /// Blocks the test thread until the body has run on the UI thread; an exception from the
        /// body is rethrown here with its original stack, so a failed assertion inside the body
        /// fails the test.
        /// </summary>
        public static void Run(Action body)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { error = e; }
                    finally
                    {
                        // Forms are disposed whether or not the body threw, so no window carries
                        // into the next test; ToArray copies the list first because disposing
                        // removes forms from it.
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                            f.Dispose();
                        done.Set();
                    }
                });
                // Waits at most 300000 ms, five minutes.
                if (!done.Wait(300000))
                    throw new TimeoutException("UI body did not finish");
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Pumps messages until the condition holds; false after the timeout.
        /// </summary>
        public static bool Pump(Func<bool> until, int timeoutMs = 30000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // A condition that is already true returns after one DoEvents; otherwise it is checked
            // again about every 10 ms plus pumping time.
            while (!until())
            {
                Application.DoEvents();
                Thread.Sleep(10);
                if (sw.ElapsedMilliseconds > timeoutMs)
                    return false;
            }
            Application.DoEvents();
            return true;
        }

        public static void Pump(int ms)
        {
            // A condition that never holds makes this a timed wait that keeps messages flowing.
            Pump(() => false, ms);
        }
    }

    /// <summary>
    /// Answers the modal windows that a job opens, in order: a DialogResult for a message box, a
    /// path (or null for Cancel) for a file or folder dialog, an Action for any other dialog. Boxes
    /// beyond the answers given get OK. The texts of all message boxes are kept.
    /// </summary>
    internal sealed class AutoDialogs : IDisposable
    {
        /// <summary>
        /// Message box texts in the order shown, including boxes answered with the default OK.
        /// </summary>
        public readonly List<string> Seen = new List<string>();

        private readonly Queue<object> answers;

        /// <summary>
        /// A Windows Forms timer ticks on the thread that pumps messages, so Tick runs on the UI
        /// thread even inside a modal dialog's own loop.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };

        /// <summary>
        /// Guards against re-entry: clicking a button inside Tick can pump messages and fire the
        /// timer again before the pass ends.
        /// </summary>
        private bool busy;

        public AutoDialogs(params object[] answers)
        {
            this.answers = new Queue<object>(answers);
            this.timer.Tick += (s, e) => this.Tick();
            this.timer.Start();
        }

        private void Tick()
        {
            if (this.busy)
                return;
            this.busy = true;
            try
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!f.Visible || !f.Modal)
                        continue;
                    // Only peeked: a message box consumes the head only if it is a DialogResult.
                    object next = this.answers.Count > 0 ? this.answers.Peek() : null;
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        this.Seen.Add(Priv.Get<string>(f, "msgbox_text"));
                        // With answers (path, Yes) and a message box shown first, the box gets OK
                        // and the path stays queued for the next file dialog.
                        if (next is DialogResult)
                            this.answers.Dequeue();
                        f.DialogResult = next is DialogResult r ? r : DialogResult.OK;
                    }
                    else if (f.GetType().Name == "DialogForm")
                    {
                        // Any head answer is consumed here; a non-string answer or an empty queue
                        // gives null, which cancels the dialog.
                        string path = next as string;
                        if (this.answers.Count > 0)
                            this.answers.Dequeue();
                        if (Priv.Get<CommonDialog>(f, "owner") is FolderBrowserDialog folder)
                        {
                            if (path != null)
                                folder.SelectedPath = path;
                            // Pressing the dialog's own button closes it the same way a user click
                            // would.
                            Priv.Get<Button>(folder, path == null ? "cancelButton" : "okButton").PerformClick();
                            continue;
                        }
                        FileDialog owner = Priv.Get<FileDialog>(f, "owner");
                        if (path == null)
                        {
                            Priv.Get<Button>(owner, "cancelButton").PerformClick();
                            continue;
                        }
                        // The path is typed into the file name box before Open or Save is pressed.
                        Priv.Get<ComboBox>(owner, "fileNameComboBox").Text = path;
                        Priv.Get<Button>(owner, "openSaveButton").PerformClick();
                    }
                    else if (next is Action<Form> act)
                    {
                        this.answers.Dequeue();
                        act(f);
                    }
                }
            }
            finally
            {
                this.busy = false;
            }
        }

        public void Dispose()
        {
            this.timer.Dispose();
        }
    }

    /// <summary>
    /// Reaches the private members the jobs run through.
    /// </summary>
    internal static class Priv
    {
        /// <summary>
        /// Instance and static members of any visibility.
        /// </summary>
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static T Get<T>(object o, string name)
        {
            // Walks up the base types, because these flags do not return private members declared
            // on a base class; given a Type, static members are read with a null target.
            for (Type t = o as Type ?? o.GetType(); t != null; t = t.BaseType)
            {
                object target = o is Type ? null : o;
                FieldInfo f = t.GetField(name, All);
                if (f != null)
                    return (T)f.GetValue(target);
                PropertyInfo p = t.GetProperty(name, All);
                if (p != null)
                    return (T)p.GetValue(target);
            }
            // Reached when no type up to object has a field or property of that name; fields win
            // over properties at each level.
            throw new MissingMemberException(name);
        }

        public static object Call(object o, string name, params object[] args)
        {
            Type t = o as Type ?? o.GetType();
            // Picks the first method with that name and parameter count; overloads with the same
            // count are not told apart, and none matching throws InvalidOperationException.
            MethodInfo m = t.GetMethods(All).First(x => x.Name == name && x.GetParameters().Length == args.Length);
            try
            {
                return m.Invoke(o is Type ? null : o, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the real exception from the invoked method; the following throw is
                // never reached and only lets the catch block end without a return.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }

    /// <summary>
    /// The radiometer stand-in of stubs/UVpadDevice, running on /dev/ttyUSB0 for one test.
    /// </summary>
    internal sealed class Device : IDisposable
    {
        public const string Port = "/dev/ttyUSB0";

        private readonly Process process;

        /// <summary>
        /// count is passed to the stub as --count.
        /// </summary>
        public Device(int count = 5)
        {
            string dir = Path.GetDirectoryName(typeof(Device).Assembly.Location);
            // Walks up from the test assembly's folder to the one holding the solution file, since
            // the stub path below is relative to it.
            while (!File.Exists(Path.Combine(dir, "UVpadViewer2_0.sln")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            ProcessStartInfo psi = new ProcessStartInfo("mono", $"stubs/UVpadDevice/bin/Debug/net48/UVpadDevice.exe {Port} --count {count}")
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
            };
            this.process = Process.Start(psi);
            // Blocks until the stub prints its first line; end of output or any line not starting
            // with "listening" fails the constructor.
            string line = this.process.StandardOutput.ReadLine();
            if (line == null || !line.StartsWith("listening"))
                throw new InvalidOperationException("device stand-in did not start: " + line);
        }

        /// <summary>
        /// Covers the sensor (live frames see no light) or uncovers it.
        /// </summary>
        public void Cover(bool covered)
        {
            // Sent as one line on the stub's redirected standard input.
            this.process.StandardInput.WriteLine(covered ? "cover" : "uncover");
        }

        public void Dispose()
        {
            // Killed only if still running; WaitForExit then holds until the process is gone.
            if (!this.process.HasExited)
                this.process.Kill();
            this.process.WaitForExit();
            // The link is left dangling when the device is killed.
            try { File.Delete(Port); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Fresh default settings for each test that depends on them.
    /// </summary>
    internal static class Fresh
    {
        public static void Settings(bool english)
        {
            // Reset and Save put the defaults on disk, so values written by an earlier test do not
            // carry over; the two values set here apply on top.
            Properties.Settings.Default.Reset();
            Properties.Settings.Default.b_isEnglish = english;
            Properties.Settings.Default.s_LastConnectName = "UVpad";
            Properties.Settings.Default.Save();
            // Culture follows the flag: "en" for English, "de" otherwise.
            Program.SetCurrentCulture(english ? "en" : "de");
        }

        /// <summary>
        /// Runs a job on the English main window, connected to a device stand-in holding count
        /// measurements.
        /// </summary>
        public static void Connected(int count, Action<Form1> job)
        {
            // The Device is created on the test thread before Ui.Run and disposed after it
            // returns, so the stub outlives the job and the form disposal in Run.
            using (new Device(count))
                Ui.Run(() =>
                {
                    Settings(true);
                    job(Main());
                });
        }

        /// <summary>
        /// Opens the main window and waits until its connect and download workers are done.
        /// </summary>
        public static Form1 Main()
        {
            Form1 form = new Form1();
            form.Show();
            WaitIdle(form);
            return form;
        }

        public static void WaitIdle(Form1 form)
        {
            // Names of Form1's private BackgroundWorker fields, read by reflection.
            string[] workers = { "bW_Connect", "bW_GetMeasurments", "bW_GetMeasValues" };
            // Waits up to 60 s for all three workers to be idle, then pumps 300 ms more so
            // completion handlers and repaints run; after a timeout the job still proceeds.
            Ui.Pump(() => workers.All(w => !Priv.Get<BackgroundWorker>(form, w).IsBusy), 60000);
            Ui.Pump(300);
        }
    }
}
