/*
 * Load fills two parallel lists from MatrixMobile.Trip.STOPS, the list box rows and m_Stops, and
 * preselects the current stop. Open Stop and a double-click share btnOpen_Click, which maps the
 * selected row back to its Stop. Close is the cancel button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// The stops of the trip in order (worked ones left out while Hide Worked Stops is on). Opening
    /// one makes it MatrixMobile.StopInstance and closes the list with OK.
    /// </summary>
    public class StopList : Form
    {
        private ListBox lstStops;
        private Button btnOpen;
        private Button btnClose;
        /// <summary>
        /// Entry i is the Stop shown in row i, so both lists are filled together, and a hidden stop
        /// goes into neither.
        /// </summary>
        private List<Stop> m_Stops = new List<Stop>();

        public StopList()
        {
            InitializeComponent();
        }

        private void StopList_Load(object sender, EventArgs e)
        {
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
            foreach (Stop stop in MatrixMobile.Trip.STOPS)
            {
                if (MatrixMobile.HideStops && MatrixMobile.IsStopWorked(stop))
                    continue;
                // A worked stop reads Departed. A stop with no actual arrival shows its scheduled
                // arrival as MM/dd HH:mm. Any other stop reads Arrived.
                string state = MatrixMobile.IsStopWorked(stop) ? "Departed" : stop.ACTUAL_ARRV_DATETIMEIsNull ? stop.SCHED_ARRV_DATETIME.ToString("MM/dd HH:mm") : "Arrived";
                m_Stops.Add(stop);
                lstStops.Items.Add(string.Format("{0} {1} ({2})", stop.LOCATION_ALIAS, stop.ENTITY_NAME, state));
                // Selects the current stop's row; when that stop is hidden or not on the trip, no
                // row is selected.
                if (stop.STOP_DETAIL_INSTANCE_ID == MatrixMobile.StopInstance)
                    lstStops.SelectedIndex = lstStops.Items.Count - 1;
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            // With no row selected, Open does nothing and the dialog stays open.
            if (lstStops.SelectedIndex < 0)
                return;
            MatrixMobile.StopInstance = m_Stops[lstStops.SelectedIndex].STOP_DETAIL_INSTANCE_ID;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lstStops = new ListBox();
            this.btnOpen = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.lstStops.Location = new Point(4, 4);
            this.lstStops.Size = new Size(232, 212);
            this.lstStops.TabIndex = 0;
            this.lstStops.DoubleClick += new EventHandler(this.btnOpen_Click);
            this.btnOpen.Location = new Point(4, 224);
            this.btnOpen.Size = new Size(110, 34);
            this.btnOpen.TabIndex = 1;
            this.btnOpen.Text = "Open Stop";
            this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(126, 224);
            this.btnClose.Size = new Size(110, 34);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.lstStops);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.btnClose);
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Trip Details";
            this.Load += new EventHandler(this.StopList_Load);
            this.ResumeLayout(false);
        }
    }
}
