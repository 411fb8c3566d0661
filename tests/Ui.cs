using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RENMEMEX;

/// <summary>
/// One UI thread with a message loop for all tests, as the program has one; forms are made on it
/// as Program.Main makes Form1 (en-US UI culture first), and read through their private fields.
/// </summary>
static class Ui
{
    // Work runs from a timer's Tick, as a click does from the message loop: Control.Invoke would run
    // it in the caller's execution context, where the UI thread's culture does not stay set.
    static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

    static Ui()
    {
        var thread = new Thread(() =>
        {
            var timer = new System.Windows.Forms.Timer { Interval = 10 };
            timer.Tick += (s, e) =>
            {
                while (work.TryTake(out Action next))
                    next();
            };
            timer.Start();
            Application.Run();
        }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
    }

    public static T Run<T>(Func<T> job)
    {
        T result = default;
        Exception error = null;
        using (var done = new ManualResetEventSlim())
        {
            work.Add(() =>
            {
                try { result = job(); }
                catch (Exception ex) { error = ex; }
                done.Set();
            });
            done.Wait();
        }
        if (error != null)
            throw new TargetInvocationException(error);
        return result;
    }

    public static void Run(Action job) => Run(() => { job(); return 0; });

    public static Form1 NewForm()
    {
        return Run(() =>
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            var form = new Form1();
            form.Show();
            return form;
        });
    }

    public static T Field<T>(object owner, string name) =>
        (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

    /// <summary>Raises a control's Click as a mouse click does.</summary>
    public static void Click(Form1 form, string control) =>
        Run(() => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(Field<Control>(form, control), new object[] { EventArgs.Empty }));

    public static string Text(Form1 form, string control) => Run(() => Field<Control>(form, control).Text);

    /// <summary>Waits until the condition holds on the UI thread, or fails after the timeout.</summary>
    public static void WaitFor(Func<bool> condition, int milliseconds = 5000)
    {
        var end = DateTime.Now.AddMilliseconds(milliseconds);
        while (!Run(condition))
        {
            if (DateTime.Now > end)
                throw new TimeoutException("condition not met");
            Thread.Sleep(20);
        }
    }
}
