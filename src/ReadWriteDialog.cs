using System;
using System.Windows.Forms;

namespace Dralarel.FrequencyMemoryEditor
{
    /// <summary>
    /// Runs one request to the radio (read, write, erase or QSY) through a Context, over the port
    /// chosen in the toolbar, and logs its progress.
    /// </summary>
    partial class ReadWriteDialog : Form
    {
        internal enum Function
        {
            Read,
            Write,
            Erase,
            QSY
        }

        /// <summary>
        /// Indexed by (int)function, so the order must follow Function.
        /// </summary>
        private static readonly string[] functionTitles = new string[] { "Read from Radio", "Send to Radio", "Erase Radio Memories", "QSY" };

        private readonly Form1 form1;
        private readonly Context context;

        internal ReadWriteDialog(Form1 form1, Function function, short[] memoryIDs) : this(form1, function)
        {
            // Built after the chained constructor, so the Context gets a dialog whose controls
            // already exist.
            context = new Context(this, function, memoryIDs);
        }

        internal ReadWriteDialog(Form1 form1, Function function, string commands) : this(form1, function)
        {
            context = new Context(this, function, commands);
        }

        private ReadWriteDialog(Form1 form1, Function function)
        {
            InitializeComponent();
            this.form1 = form1;
            Text = functionTitles[(int)function];
        }

        internal Form1 Form1
        {
            get { return form1; }
        }

        internal ProgressBar ProgressBar
        {
            get { return progressBar; }
        }

        internal void AppendText(string text)
        {
            logTextBox.AppendText(text + Environment.NewLine);
        }

        /// <summary>
        /// Closes the dialog, or keeps it open with its log when the request ended in an exception.
        /// </summary>
        internal void OnRequestComplete()
        {
            // Setting DialogResult closes a dialog shown with ShowDialog; FormClosing then calls
            // StopPort again and finds everything stopped.
            StopPort();
            if (context.HasException)
            {
                // The port is now closed, so the next click closes the dialog.
                cancelButton.Text = "Close";
            }
            else
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void StopPort()
        {
            pollTimer.Stop();
            timer1.Stop();
            if (serialPort.IsOpen)
            {
                serialPort.Close();
            }
        }

        private void OnShown(object sender, EventArgs e)
        {
            string portName = Properties.Settings.Default.portName;
            try
            {
                // A bad name throws here, and a missing or busy port throws in Open; either is
                // logged and no request starts.
                serialPort.PortName = portName;
                serialPort.Open();
            }
            catch (Exception ex)
            {
                AppendText("Cannot open port \"" + portName + "\": " + ex.Message);
                cancelButton.Text = "Close";
                return;
            }
            pollTimer.Start();
            context.StartRequest();
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            StopPort();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Cancels a running request; once the port is closed or the request has ended, it
            // closes instead.
            if (serialPort.IsOpen && !context.IsFinalState)
            {
                context.CancelRequest();
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Mono's SerialPort raises no DataReceived, so incoming bytes are polled for.
        /// </summary>
        private void pollTimer_Tick(object sender, EventArgs e)
        {
            // Forms timer ticks run on the UI thread, like the other handlers that call the
            // Context.
            if (serialPort.IsOpen && serialPort.BytesToRead > 0)
            {
                context.OnDataReceived();
            }
        }

        private void OnTimerExpiry(object sender, EventArgs e)
        {
            context.OnTimerExpiry();
        }
    }
}
