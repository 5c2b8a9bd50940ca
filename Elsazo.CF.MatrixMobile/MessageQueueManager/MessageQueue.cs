using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using log4net;

namespace Elsazo.CF.MessageQueueManager
{
    /// <summary>
    /// Store-and-forward queue. Each message is a file "&lt;sequence&gt;.&lt;queue name&gt;.msg" in the
    /// queue folder, so pending messages survive a restart. A background loop hands them in
    /// sequence order to the dispatcher registered for their queue name; a message is moved to
    /// the archive folder only after its dispatcher returned. The first failure ends the pass, so
    /// the order holds, and the pass is tried again after RetryInterval.
    /// </summary>
    public class MessageQueue
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(MessageQueue));
        private readonly string m_Folder;
        private readonly string m_ArchiveFolder;
        private readonly Dictionary<string, IDispatch> m_Dispatchers = new Dictionary<string, IDispatch>();
        private readonly object m_SendLock = new object();
        private readonly AutoResetEvent m_Wake = new AutoResetEvent(false);
        private long m_Sequence;
        private Thread m_Thread;
        private volatile bool m_Running;

        public int RetryInterval = 30000;

        public MessageQueue(string folder)
        {
            m_Folder = folder;
            m_ArchiveFolder = Path.Combine(folder, "archive");
            Directory.CreateDirectory(m_ArchiveFolder);
            foreach (string file in GetFiles(m_Folder).Concat(GetFiles(m_ArchiveFolder)))
            {
                m_Sequence = Math.Max(m_Sequence, long.Parse(Path.GetFileName(file).Split('.')[0]));
            }
        }

        public void RegisterDispatcher(string queueName, IDispatch dispatcher)
        {
            lock (m_Dispatchers) { m_Dispatchers[queueName] = dispatcher; }
        }

        public void QueueMessage(string queueName, byte[] data)
        {
            string name = string.Format("{0:D12}.{1}.msg", Interlocked.Increment(ref m_Sequence), queueName);
            File.WriteAllBytes(Path.Combine(m_Folder, name + ".tmp"), data);
            File.Move(Path.Combine(m_Folder, name + ".tmp"), Path.Combine(m_Folder, name));
            m_Wake.Set();
        }

        public int GetPendingMessageCount()
        {
            return GetFiles(m_Folder).Length;
        }

        public int GetArchivedMessageCount()
        {
            return GetFiles(m_ArchiveFolder).Length;
        }

        public void ClearArchive()
        {
            foreach (string file in GetFiles(m_ArchiveFolder)) File.Delete(file);
        }

        /// <summary>
        /// One pass over the pending messages in order; returns how many were sent. Messages of a
        /// queue with no dispatcher stay pending and are passed over.
        /// </summary>
        public int SendPending()
        {
            int sent = 0;
            lock (m_SendLock)
            {
                foreach (string file in GetFiles(m_Folder))
                {
                    string queueName = Path.GetFileName(file).Split('.')[1];
                    IDispatch dispatcher;
                    lock (m_Dispatchers) { m_Dispatchers.TryGetValue(queueName, out dispatcher); }
                    if (dispatcher == null) continue;
                    try
                    {
                        dispatcher.HandleMessage(File.ReadAllBytes(file));
                    }
                    catch (Exception ex)
                    {
                        log.Error("Sending " + Path.GetFileName(file) + " failed, kept for a later pass: " + ex.Message);
                        break;
                    }
                    File.Move(file, Path.Combine(m_ArchiveFolder, Path.GetFileName(file)));
                    sent++;
                }
            }
            return sent;
        }

        public void Start()
        {
            if (m_Running) return;
            m_Running = true;
            m_Thread = new Thread(delegate ()
            {
                while (m_Running)
                {
                    try { SendPending(); }
                    catch (Exception ex) { log.Error("Message queue pass failed: " + ex.Message); }
                    m_Wake.WaitOne(RetryInterval);
                }
            });
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        public void Stop()
        {
            if (!m_Running) return;
            m_Running = false;
            m_Wake.Set();
            m_Thread.Join();
        }

        private static string[] GetFiles(string folder)
        {
            string[] files = Directory.GetFiles(folder, "*.msg");
            Array.Sort(files, StringComparer.Ordinal);
            return files;
        }
    }
}
