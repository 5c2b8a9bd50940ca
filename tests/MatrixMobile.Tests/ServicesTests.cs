/*
 * Checks the file-backed MessageQueue: the order of sends across queues, a failed message kept for
 * the next pass, and pending messages picked up by a new queue on the same folder. It also covers
 * the background send loop and the archive, plus the check-digit rule of ProcessBarCode. Each test
 * uses its own temp folder and deletes it at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Elsazo.CF.MatrixMobile;
using Elsazo.CF.MessageQueueManager;
using Xunit;

namespace MatrixMobile.Tests
{
    public class ServicesTests
    {
        /// <summary>
        /// Records each message as ASCII text in a list that several dispatchers can share, so
        /// sends on different queues show up in one order; it throws for its first FailuresLeft
        /// calls.
        /// </summary>
        private class Recorder : IDispatch
        {
            public List<string> Sent;
            public int FailuresLeft;
            public void HandleMessage(byte[] data)
            {
                // Post-decrement: a FailuresLeft of 1 throws once and then reaches 0, so the next
                // call records.
                if (FailuresLeft-- > 0) throw new IOException("server down");
                Sent.Add(Encoding.ASCII.GetString(data));
            }
        }

        private static string NewFolder()
        {
            return Path.Combine(Path.GetTempPath(), "mq-" + Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void QueueSendsInOrderAndKeepsAFailedMessageForTheNextPass()
        {
            List<string> sent = new List<string>();
            string folder = NewFolder();
            MessageQueue queue = new MessageQueue(folder);
            queue.RegisterDispatcher("A", new Recorder { Sent = sent });
            queue.RegisterDispatcher("B", new Recorder { Sent = sent, FailuresLeft = 1 });
            queue.QueueMessage("A", Encoding.ASCII.GetBytes("a1"));
            queue.QueueMessage("B", Encoding.ASCII.GetBytes("b1"));
            queue.QueueMessage("A", Encoding.ASCII.GetBytes("a2"));
            Assert.Equal(3, queue.GetPendingMessageCount());

            // The pass sends a1, fails on b1 and stops, returning 1; a2 stays behind b1, which
            // gives the final order a1, b1, a2.
            Assert.Equal(1, queue.SendPending());
            Assert.Equal(2, queue.GetPendingMessageCount());
            Assert.Equal(2, queue.SendPending());
            Assert.Equal(new[] { "a1", "b1", "a2" }, sent);
            Assert.Equal(0, queue.GetPendingMessageCount());
            Assert.Equal(3, queue.GetArchivedMessageCount());
            queue.ClearArchive();
            Assert.Equal(0, queue.GetArchivedMessageCount());
            Directory.Delete(folder, true);
        }

        [Fact]
        public void PendingMessagesComeBackAfterARestartAndTheLoopSendsThem()
        {
            string folder = NewFolder();
            MessageQueue before = new MessageQueue(folder);
            before.QueueMessage("GPSUpdate", Encoding.ASCII.GetBytes("g1"));
            before.QueueMessage("GPSUpdate", Encoding.ASCII.GetBytes("g2"));
            // No dispatcher is registered, so nothing is sent and both messages stay pending.
            Assert.Equal(0, before.SendPending());

            List<string> sent = new List<string>();
            // A new queue on the same folder finds g1 and g2 on disk, and g3 is queued behind
            // them.
            MessageQueue after = new MessageQueue(folder);
            after.QueueMessage("GPSUpdate", Encoding.ASCII.GetBytes("g3"));
            Assert.Equal(3, after.GetPendingMessageCount());
            after.RegisterDispatcher("GPSUpdate", new Recorder { Sent = sent });
            after.Start();
            // The loop sends in the background; this waits up to 100 × 50 ms, 5 seconds in all,
            // for the queue to empty.
            for (int i = 0; i < 100 && after.GetPendingMessageCount() > 0; i++) Thread.Sleep(50);
            after.Stop();
            Assert.Equal(new[] { "g1", "g2", "g3" }, sent);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The last digit is cut only when a check digit is present and is to be ignored.
        /// </summary>
        [Theory]
        [InlineData("123457", true, true, "12345")]
        [InlineData("123457", true, false, "123457")]
        public void ProcessBarCodeCutsTheCheckDigitOnlyWhenItIsIgnored(string scan, bool checkDigit, bool ignore, string label)
        {
            Assert.Equal(label, Utilities.ProcessBarCode(scan, checkDigit, ignore));
        }
    }
}
