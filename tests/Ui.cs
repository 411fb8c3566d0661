using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RENMEMEX;
using Xunit;

// One UI thread serves every test, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One UI thread with a message loop for all tests, as the program has one; forms are made on it
/// as Program.Main makes Form1 (en-US UI culture first), and read through their private fields.
/// </summary>
static class Ui
{
    // Work runs from a timer's Tick, as a click does from the message loop: Control.Invoke would run
    // it in the caller's execution context, where the UI thread's culture does not stay set.
    static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
    static readonly Thread thread;

    static Ui()
    {
        thread = new Thread(() =>
        {
            // Mono's file dialog opens in the folder it last saved to, kept in its settings in the
            // home folder; one that is gone since (an earlier clone's) makes every Save refuse.
            typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig")?.GetMethod("SetValue")
                .Invoke(null, new object[] { "FileDialog", "LastFolder", System.IO.Path.GetTempPath() });
            var timer = new System.Windows.Forms.Timer { Interval = 10 };
            timer.Tick += (s, e) =>
            {
                while (work.TryTake(out Action next))
                    next();
            };
            timer.Start();
            // as in the program, where Form1 is made on the thread that runs its message loop
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Application.Run();
        }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
    }

    public static T Run<T>(Func<T> job)
    {
        if (Thread.CurrentThread == thread)
            return job();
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
            // a job that opens a dialog that nobody answers would hold the UI thread for good
            if (!done.Wait(60000))
                throw new TimeoutException("the UI thread is held");
        }
        if (error != null)
            throw new TargetInvocationException(error);
        return result;
    }

    public static void Run(Action job) => Run(() => { job(); return 0; });

    /// <summary>Queues work without waiting for it, for a click that opens a modal dialog.</summary>
    public static void Post(Action job) => work.Add(job);

    /// <summary>Waits for the open message box, answers it as a user would and returns its text.</summary>
    public static string Answer(DialogResult result, int milliseconds = 10000)
    {
        // The box's modal loop runs inside a queued job, so the box is reached through its own Invoke.
        var box = WaitForOpen("MessageBoxForm", milliseconds);
        return (string)box.Invoke(new Func<string>(() =>
        {
            box.DialogResult = result;
            return Field<string>(box, "msgbox_text");
        }));
    }

    /// <summary>Waits for the open save dialog, types the path as the file name, clicks Save and returns the name it offered.</summary>
    public static string Save(string path)
    {
        var dialog = WaitForOpen("DialogForm", 10000);
        var offered = (string)dialog.Invoke(new Func<string>(() =>
        {
            var name = dialog.Controls.OfType<ComboBox>().First(box => box.DropDownStyle != ComboBoxStyle.DropDownList);
            string text = name.Text;
            name.Text = path;
            return text;
        }));
        // not waited for: Save may open a message box of its own
        dialog.BeginInvoke(new Action(() => dialog.Controls.OfType<Button>().First(button => button.Text == "Save").PerformClick()));
        return offered;
    }

    static Form WaitForOpen(string type, int milliseconds)
    {
        var end = DateTime.Now.AddMilliseconds(milliseconds);
        while (true)
        {
            try
            {
                var open = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == type && f.IsHandleCreated);
                if (open != null)
                    return open;
            }
            catch (InvalidOperationException)
            {
                // the list changed while it was read
            }
            if (DateTime.Now > end)
                throw new TimeoutException("no " + type);
            Thread.Sleep(20);
        }
    }

    public static void ChoosePort(Form1 form, string port)
    {
        Run(() =>
        {
            var ports = Field<ComboBox>(form, "comboBoxPorts");
            if (!ports.Items.Contains(port))
                ports.Items.Add(port);
            ports.SelectedItem = port;
        });
    }

    /// <summary>Connects as a user does and answers as a meter of the given type with the given count.</summary>
    public static void Connect(Form1 form, FarEnd meter, int type, int count)
    {
        ChoosePort(form, meter.Port);
        Click(form, "btnConnect");
        meter.ReadFrame();
        meter.Write(FarEnd.Frame(0x11, (byte)(type >> 8), (byte)type, 0x00));
        meter.ReadFrame();
        meter.Write(FarEnd.Frame(0x22, (byte)(count >> 16), (byte)(count >> 8), (byte)count));
        WaitFor(() => Field<Control>(form, "TotalNum").Text == count.ToString());
    }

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

    /// <summary>Reads the range the read box offers, answering with the given record frames and the stop frame.</summary>
    public static void Read(Form1 form, FarEnd meter, params byte[][] records)
    {
        Click(form, "GetDatebutton");
        Click(form, "buttonIsGet");
        meter.ReadFrame();
        foreach (var record in records)
            meter.Write(record);
        meter.Write(FarEnd.Frame(0x44, 0, 0, 0));
        WaitFor(() => Field<Button>(form, "BtnExportData").Enabled);
    }

    /// <summary>Hands a frame to Form1 as SerialPortService does, for frames the port cannot make.</summary>
    public static void Receive(Form1 form, byte[] frame) =>
        typeof(Form1).GetMethod("OnSerialDataReceived", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, frame });

    /// <summary>Closes the form; its timer, which outlives it here as the program never does, stops too.</summary>
    public static void Close(Form1 form) => Run(() =>
    {
        Field<System.Windows.Forms.Timer>(form, "_responseTimer").Stop();
        form.Close();
    });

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
