/*
 * Lets the user photograph a shipment, one of its details or one of its packages with the device
 * camera, then queue the picture for the server. btnCapture_Click reads the camera's file, checks
 * that the bytes decode as an image, shows a copy and keeps the raw bytes in m_image. btnOK_Click
 * calls Send only once m_image is set. By default Send hands the bytes to QueueImage. QueueImage
 * wraps them in a ShipmentImageCapture with the constructor's ids, the time, the trip driver and
 * the device, and serializes it onto the image capture queue.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Elsazo.CF.MessageQueueManager;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Microsoft.WindowsMobile.Forms;
using PELVAVIO.Common.CompactFramework;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// Takes a picture of a shipment, part (detail) or package and queues it on ImageCapture as a
    /// ShipmentImageCapture carrying the ids given. SCMDocCapture sends its pictures the same way.
    /// </summary>
    public class Imaging : Form
    {
        private System.ComponentModel.IContainer components = null;
        protected Label lblShipment;
        private PictureBox pbImage;
        private Button btnCapture;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Set by the protected constructor, which every public constructor chains to, so it is
        /// assigned before QueueImage can run.
        /// </summary>
        protected MessageQueue m_MessageQueue;
        private int m_emShipmentId;
        /// <summary>
        /// Null means the picture belongs to the whole shipment; QueueImage then leaves the detail
        /// id of the capture unset, and the same holds for the package id.
        /// </summary>
        private int? m_detailId;
        private int? m_packageId;
        /// <summary>
        /// Raw bytes of the last picture that decoded; it stays null until one does, and while it
        /// is null btnOK_Click refuses to send.
        /// </summary>
        private byte[] m_image;

        public Imaging(MessageQueue mq, int emShipmentId)
            : this(mq, emShipmentId, null, null)
        {
        }

        protected Imaging(MessageQueue mq)
        {
            InitializeComponent();
            m_MessageQueue = mq;
        }

        public Imaging(MessageQueue mq, int emShipmentId, int? detailId, int? packageId)
            : this(mq)
        {
            m_emShipmentId = emShipmentId;
            m_detailId = detailId;
            m_packageId = packageId;
        }

        private void Imaging_Load(object sender, EventArgs e)
        {
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
            LoadValues();
        }

        protected virtual void LoadValues()
        {
            lblShipment.Text = MatrixMobile.GetShipmentIdentifier(m_emShipmentId);
        }

        /// <summary>
        /// Queues the picture; returns the message telling why it cannot be sent, or null.
        /// </summary>
        protected virtual string Send(byte[] image)
        {
            QueueImage(image);
            return null;
        }

        /// <summary>
        /// Queues the picture for the server; the detail and package ids go only when given.
        /// </summary>
        public void QueueImage(byte[] image)
        {
            ShipmentImageCapture capture = new ShipmentImageCapture();
            capture.EM_SHIPMENT_ID = m_emShipmentId;
            if (m_detailId.HasValue)
                capture.EM_SHIPMENT_DETAIL_ID = m_detailId.Value;
            if (m_packageId.HasValue)
                capture.EM_SHIPMENT_PACKAGE_ID = m_packageId.Value;
            capture.IMAGE = image;
            capture.CAPTURED_DATETIME = DateTime.Now;
            capture.AUTHOR = MatrixMobile.GetTripDriverId();
            capture.HANDHELD_DEVICE_ID = Utilities.GetDeviceId();
            m_MessageQueue.QueueMessage(MatrixMobile.QUEUENAME_IMAGE_CAPTURE, SerializationUtility.Serialize(capture));
        }

        /// <summary>
        /// Takes the picture with the camera and shows it; a file that is no picture is refused.
        /// </summary>
        private void btnCapture_Click(object sender, EventArgs e)
        {
            using (CameraCaptureDialog camera = new CameraCaptureDialog())
            {
                camera.Title = this.Text;
                if (camera.ShowDialog(this) != DialogResult.OK)
                    return;
                // The file bytes themselves are kept and sent, not the bitmap shown, so the
                // picture is queued as the camera wrote it.
                byte[] image = File.ReadAllBytes(camera.FileName);
                try
                {
                    // The previous picture is disposed only after the new one is shown and only
                    // when decoding succeeded; a failed decode leaves both the old picture and
                    // m_image as they were.
                    Image old = pbImage.Image;
                    using (Image taken = Image.FromStream(new MemoryStream(image)))
                        pbImage.Image = new Bitmap(taken);
                    if (old != null)
                        old.Dispose();
                }
                catch (ArgumentException)
                {
                    MessageBox.Show("The file is not a picture.", "Camera", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                m_image = image;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Without a picture the error is set directly and Send is never called; a null from
            // Send means success and closes the dialog with OK.
            string error = m_image == null ? "Please take a picture first." : Send(m_image);
            if (error != null)
            {
                MessageBox.Show(error, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Each capture creates the shown bitmap, so the form disposes it here along with
            // itself.
            if (disposing && pbImage.Image != null)
                pbImage.Image.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblShipment = new Label();
            this.pbImage = new PictureBox();
            this.btnCapture = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblShipment.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.lblShipment.Location = new Point(4, 4);
            this.lblShipment.Name = "lblShipment";
            this.lblShipment.Size = new Size(233, 20);
            this.pbImage.BorderStyle = BorderStyle.FixedSingle;
            this.pbImage.Location = new Point(4, 28);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new Size(233, 208);
            this.pbImage.SizeMode = PictureBoxSizeMode.Zoom;
            this.btnCapture.Location = new Point(4, 242);
            this.btnCapture.Name = "btnCapture";
            this.btnCapture.Size = new Size(233, 22);
            this.btnCapture.TabIndex = 0;
            this.btnCapture.Text = "Take Picture";
            this.btnCapture.Click += new EventHandler(this.btnCapture_Click);
            this.btnOK.Location = new Point(4, 269);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(72, 22);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "Send";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(165, 269);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(72, 22);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 294);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCapture);
            this.Controls.Add(this.pbImage);
            this.Controls.Add(this.lblShipment);
            this.Name = "Imaging";
            this.Text = "Capture Image";
            this.Load += new EventHandler(this.Imaging_Load);
            this.ResumeLayout(false);
        }
    }
}
