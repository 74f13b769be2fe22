// Stand-in for Symbol.Barcode, the handheld's barcode scanner. There is no scanner here: each line
// the program reads on its standard input is one scan. It is raised as ReadNotify on the thread
// that submitted the read (the UI thread) while a read is pending, so a person or a script can
// scan by typing.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Symbol.Barcode
{
    public enum Results { SUCCESS, FAILURE }

    public enum ReaderDataTypes { Text }

    public enum ReaderDataLengths { DefaultText = 7905 }

    public class Device
    {
        public string Text { get; private set; }
        public string DeviceName { get; private set; }

        private static readonly Device[] s_devices = { new Device { Text = "SCN1:", DeviceName = "Standard input scanner" } };

        public static Device[] AvailableDevices
        {
            get { return s_devices; }
        }
    }

    public class ReaderData : IDisposable
    {
        public ReaderData(ReaderDataTypes type, ReaderDataLengths length)
        {
            Result = Results.FAILURE;
        }

        public string Text { get; set; }
        public Results Result { get; set; }

        public void Dispose() { }
    }

    public class Reader : IDisposable
    {
        private static readonly object s_lock = new object();
        private static readonly Queue<string> s_lines = new Queue<string>();
        private static Reader s_pending;
        private static Thread s_stdin;

        private readonly ReaderActions m_actions;
        private bool m_enabled;
        private ReaderData m_readData;
        private ReaderData m_nextData;
        private SynchronizationContext m_context;

        public event EventHandler ReadNotify;

        public Reader(string deviceName)
        {
            m_actions = new ReaderActions(this);
            lock (s_lock)
            {
                if (s_stdin == null)
                {
                    s_stdin = new Thread(ReadStandardInput);
                    s_stdin.IsBackground = true;
                    s_stdin.Start();
                }
            }
        }

        public ReaderActions Actions
        {
            get { return m_actions; }
        }

        /// <summary>
        /// Hands out each completed read once; a later call for the same notification gets a read
        /// that failed.
        /// </summary>
        public ReaderData GetNextReaderData()
        {
            ReaderData data = m_nextData ?? new ReaderData(ReaderDataTypes.Text, ReaderDataLengths.DefaultText);
            m_nextData = null;
            return data;
        }

        public void Dispose()
        {
            m_enabled = false;
            Cancel();
        }

        internal void Enable() { m_enabled = true; }

        internal void Disable()
        {
            m_enabled = false;
            Cancel();
        }

        internal void Submit(ReaderData data)
        {
            if (!m_enabled) throw new InvalidOperationException("The scanner is not enabled.");
            m_context = SynchronizationContext.Current ?? new SynchronizationContext();
            lock (s_lock)
            {
                m_readData = data;
                s_pending = this;
                if (s_lines.Count > 0) Deliver(s_lines.Dequeue());
            }
        }

        internal void Cancel()
        {
            lock (s_lock)
            {
                if (s_pending == this) s_pending = null;
                m_readData = null;
            }
        }

        // Runs under s_lock: hands one line to the pending read and raises ReadNotify on its thread.
        private void Deliver(string line)
        {
            ReaderData data = m_readData;
            s_pending = null;
            m_readData = null;
            data.Text = line;
            data.Result = Results.SUCCESS;
            m_context.Post(delegate
            {
                m_nextData = data;
                EventHandler handler = ReadNotify;
                if (handler != null) handler(this, EventArgs.Empty);
            }, null);
        }

        private static void ReadStandardInput()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                lock (s_lock)
                {
                    if (s_pending != null) s_pending.Deliver(line);
                    else s_lines.Enqueue(line);
                }
            }
        }
    }

    public class ReaderActions
    {
        private readonly Reader m_reader;

        internal ReaderActions(Reader reader)
        {
            m_reader = reader;
        }

        public void Enable() { m_reader.Enable(); }
        public void Disable() { m_reader.Disable(); }
        public void Read(ReaderData data) { m_reader.Submit(data); }
        public void Flush() { m_reader.Cancel(); }
    }
}
