// Stand-in for the Symbol barcode scanner SDK (no scanner here): each new line appended to the file named by MATRIX_SCANNER_FILE is one scan, handed to the armed Read and raised on the UI thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Symbol
{
    public enum Results { SUCCESS, NO_DATA }
}

namespace Symbol.Generic
{
    // The scanner a Reader is opened on; here the scan file stands for it.
    public class Device
    {
    }
}

namespace Symbol.Barcode
{
    public static class Results
    {
        public const global::Symbol.Results SUCCESS = global::Symbol.Results.SUCCESS;
    }

    public enum ReaderDataTypes { Text }

    public enum ReaderDataLengths { DefaultText }

    public class ReaderData : IDisposable
    {
        public ReaderData(ReaderDataTypes type, ReaderDataLengths length)
        {
            Result = global::Symbol.Results.NO_DATA;
        }

        public global::Symbol.Results Result { get; internal set; }
        public string Text { get; internal set; }
        public DateTime TimeStamp { get; internal set; }

        public void Dispose() { }
    }

    public class ReaderActions
    {
        private Reader m_Reader;

        internal ReaderActions(Reader reader) { m_Reader = reader; }

        public void Enable() { m_Reader.SetEnabled(true); }

        public void Disable() { m_Reader.SetEnabled(false); }

        // Arms one read: the next scan fills data and raises ReadNotify.
        public void Read(ReaderData data) { m_Reader.Arm(data); }

        // Cancels the armed read.
        public void Flush() { m_Reader.Arm(null); }
    }

    public class Reader : IDisposable
    {
        private readonly Queue<ReaderData> m_Done = new Queue<ReaderData>();
        // A WinForms timer ticks on the thread that created it, so scans are raised on the UI thread.
        private readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();
        private readonly ReaderActions m_Actions;
        private ReaderData m_Armed;
        private long m_Offset;

        public Reader(global::Symbol.Generic.Device device)
        {
            m_Actions = new ReaderActions(this);
            m_Timer.Interval = 200;
            m_Timer.Tick += delegate { Poll(); };
        }

        public event EventHandler ReadNotify;

        public ReaderActions Actions { get { return m_Actions; } }

        // The data of the oldest completed read, or data with Result NO_DATA when none is waiting.
        public ReaderData GetNextReaderData()
        {
            return m_Done.Count > 0 ? m_Done.Dequeue() : new ReaderData(ReaderDataTypes.Text, ReaderDataLengths.DefaultText);
        }

        public void Dispose() { m_Timer.Dispose(); }

        internal void SetEnabled(bool enabled)
        {
            m_Armed = null;
            // Lines already in the file when the reader is enabled were scanned before; only new ones count.
            if (enabled)
                m_Offset = File.Exists(FileName) ? new FileInfo(FileName).Length : 0;
            m_Timer.Enabled = enabled;
        }

        internal void Arm(ReaderData data) { m_Armed = data; }

        private static string FileName { get { return Environment.GetEnvironmentVariable("MATRIX_SCANNER_FILE") ?? ""; } }

        private void Poll()
        {
            string line = NextLine();
            // A scan made while no read is armed is dropped, as on the device.
            if (line == null || m_Armed == null)
                return;
            ReaderData data = m_Armed;
            m_Armed = null;
            data.Text = line;
            data.TimeStamp = DateTime.Now;
            data.Result = global::Symbol.Results.SUCCESS;
            m_Done.Enqueue(data);
            if (ReadNotify != null)
                ReadNotify(this, EventArgs.Empty);
        }

        // The next complete, non-blank line after m_Offset; a last line without its newline waits for it.
        private string NextLine()
        {
            if (!File.Exists(FileName))
                return null;
            try
            {
                using (FileStream stream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                {
                    if (stream.Length < m_Offset)
                        m_Offset = 0;
                    stream.Position = m_Offset;
                    List<byte> bytes = new List<byte>();
                    int b;
                    while ((b = stream.ReadByte()) >= 0)
                    {
                        if (b != '\n')
                        {
                            bytes.Add((byte)b);
                            continue;
                        }
                        m_Offset = stream.Position;
                        string line = Encoding.UTF8.GetString(bytes.ToArray()).Trim();
                        if (line.Length > 0)
                            return line;
                        bytes.Clear();
                    }
                }
            }
            catch (IOException)
            {
            }
            return null;
        }
    }
}
