using System;
using System.Drawing;
using System.IO;
using System.Media;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using log4net;

namespace Elsazo.CF.MatrixMobile
{
    public static class Utilities
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Utilities));
        private static readonly ConditionalWeakTable<Control, Color[]> m_DayColors = new ConditionalWeakTable<Control, Color[]>();

        /// <summary>
        /// Night mode draws the form and its controls light on black; day mode puts back the
        /// colours each control had before it was first switched.
        /// </summary>
        public static void SetNightMode(Control control, bool nightMode)
        {
            // Children first: until their parent changes, they still show their own day colours.
            foreach (Control child in control.Controls)
            {
                SetNightMode(child, nightMode);
            }
            Color[] day = m_DayColors.GetValue(control, c => new Color[] { c.BackColor, c.ForeColor });
            control.BackColor = nightMode ? Color.Black : day[0];
            control.ForeColor = nightMode ? Color.Gainsboro : day[1];
        }

        /// <summary>
        /// Plays the wave file on a pool thread; a missing file or sound device is only logged.
        /// </summary>
        public static void PlaySound(string waveFile)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    new SoundPlayer(waveFile).PlaySync();
                }
                catch (Exception ex)
                {
                    log.Warn("Cannot play " + waveFile + ": " + ex.Message);
                }
            });
        }

        /// <summary>
        /// The machine id of this system (Linux machine-id, else the Windows MachineGuid), or null.
        /// </summary>
        public static string GetDeviceId()
        {
            try
            {
                foreach (string file in new string[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
                {
                    string id = File.Exists(file) ? File.ReadAllText(file).Trim() : "";
                    if (id.Length > 0) return id;
                }
                return Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Cryptography", "MachineGuid", null) as string;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Closes the open message boxes with this caption (a shown message box is a form of its
        /// own in Mono's Windows Forms).
        /// </summary>
        public static void CloseMessageBox(string caption)
        {
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                Form form = Application.OpenForms[i];
                if (form.Text == caption && form.GetType().DeclaringType == typeof(MessageBox)) form.Close();
            }
        }

        public static string FormatDateTime(DateTime dateTime)
        {
            return dateTime.ToString("MM/dd/yy hh:mm");
        }

        /// <summary>
        /// A label scanned with a check digit carries it as its last character. When the check
        /// digit is to be ignored it is cut off, so the label matches the one on file.
        /// </summary>
        public static string ProcessBarCode(string barCode, bool checkDigit, bool ignoreCheckDigit)
        {
            if (checkDigit && ignoreCheckDigit && barCode.Length > 1)
            {
                return barCode.Substring(0, barCode.Length - 1);
            }
            return barCode;
        }
    }
}
