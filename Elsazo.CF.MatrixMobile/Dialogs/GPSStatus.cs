/*
 * Shows the latest GPS fix held in MatrixMobile's static state and refreshes it on each tick of
 * the 5000 ms timer that the designer half wires up. Load applies night mode, sets each unit combo
 * to its first entry and only then starts the timer; Closing stops it. Each tick reads
 * LastGPSPosition, LastGPSStatus and LastGPSDeviceUpdateTime and writes formatted text into the
 * read-only boxes, using the combos to choose format and units.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


using Elsazo.CF.Location;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    public partial class GPSStatus 
        : Form
    {
        /// <summary>
        /// InitializeComponent creates the controls and hooks Load, Closing and Tick, so it must
        /// run before any of those handlers.
        /// </summary>
        public GPSStatus()
        {
            //This call is required by the Windows Form Designer
            InitializeComponent();
        }

		//========================================================================
		private void GPSStatus_Load(System.Object sender, System.EventArgs e)
		{
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);

			// Index 0 means decimal degrees, feet and mph. With SelectedIndex at -1 no switch case
			// in the tick would match and the boxes would stay unchanged.
			ComboLatLonFormat.SelectedIndex = 0;
			ComboAltUnits.SelectedIndex = 0;
			ComboSpeedUnits.SelectedIndex = 0;
			
			// The timer is started only after the combos have a selection.
			timerUpdateInfo.Enabled = true;
		}

		//=========================================================================
		//**************
		//Event Handlers
		//**************
		//=========================================================================
		//=========================================================================
		private void GPSStatus_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Stops further ticks from writing into a form that is closing.
			timerUpdateInfo.Enabled = false;
		}


		//=========================================================================
		protected void timerUpdateInfo_Tick(object sender, System.EventArgs e)
		{
			try
			{
                // Taking one local reference means every check in this tick reads the same
                // position object.
                Elsazo.CF.Location.GpsPosition LastGPSPosition = MatrixMobile.LastGPSPosition;
				// When the position is null or either coordinate is invalid, latitude, longitude
				// and altitude keep whatever text they already had.
				if (LastGPSPosition != null && LastGPSPosition.LatitudeValid && LastGPSPosition.LongitudeValid)
				{
					switch (ComboLatLonFormat.SelectedIndex)
					{
						case 0:
                            this.txtLat.Text = LastGPSPosition.Latitude.ToString();
                            this.txtLon.Text = LastGPSPosition.Longitude.ToString();

							break;
						case 1:

                            this.txtLat.Text = LastGPSPosition.LatitudeInDegreesMinutesSeconds.ToString();
                            this.txtLon.Text = LastGPSPosition.LongitudeInDegreesMinutesSeconds.ToString();

							break;
					}

                    if (LastGPSPosition.SeaLevelAltitudeValid)
                    {
					    switch (ComboAltUnits.SelectedIndex)
					    {
						    case 0:

                                // Multiplying by 3.28 turns meters into feet, so 100 m shows as
                                // "328.0 ft".
                                this.txtAlt.Text = (LastGPSPosition.SeaLevelAltitude * 3.28).ToString("0.0") + " ft";

							    break;
						    case 1:

                                this.txtAlt.Text = LastGPSPosition.SeaLevelAltitude.ToString("0.0") + " m";

							    break;
					    }
                    }
                    else
                    {
                        this.txtAlt.Text = "";
                    }
				}

                if (LastGPSPosition != null && LastGPSPosition.SpeedValid)
                {
				    switch (ComboSpeedUnits.SelectedIndex)
				    {
					    case 0:

                            // Speed is taken as knots, so 10 knots shows as "11.5 mph" or "18.5
                            // kph".
                            this.txtSpeed.Text = (LastGPSPosition.Speed * 1.15077945).ToString("0.0") + " mph";

						    break;
					    case 1:

						    this.txtSpeed.Text = (LastGPSPosition.Speed * 1.852).ToString("0.0") + " kph";

						    break;
					    case 2:

						    this.txtSpeed.Text = LastGPSPosition.Speed.ToString("0.0") + " knots";

						    break;
				    }
                }
                else
                {
                    this.txtSpeed.Text = "";
                }

				if (LastGPSPosition != null && LastGPSPosition.HeadingValid)
				{
					this.txtTrueCourse.Text = LastGPSPosition.Heading.ToString("0.0");
				}
                else
                {
                    this.txtTrueCourse.Text = "";
                }

                // The satellite boxes change only when all three flags are valid; otherwise they
                // keep their earlier values.
                if (LastGPSPosition != null &&
                    LastGPSPosition.SatellitesInSolutionValid &&
                    LastGPSPosition.SatellitesInViewValid &&
                    LastGPSPosition.SatelliteCountValid)
                {
                    this.txtSatCount.Text = LastGPSPosition.SatelliteCount.ToString();
                    this.txtSatInView.Text = LastGPSPosition.SatellitesInViewCount.ToString();
                }

				if (MatrixMobile.LastGPSStatus != null)
				{
					txtFixStatus.Text = MatrixMobile.LastGPSStatus;
				}

				// DateTime.MinValue means no device time has been recorded yet, so the box keeps
				// its previous text.
				if (MatrixMobile.LastGPSDeviceUpdateTime != DateTime.MinValue)
				{
					txtFixTime.Text = MatrixMobile.LastGPSDeviceUpdateTime.ToString();
				}


                // Red marks a time never set or more than one minute old, a fix gone stale.
                if (MatrixMobile.LastGPSDeviceUpdateTime == DateTime.MinValue ||
                    MatrixMobile.LastGPSDeviceUpdateTime < System.DateTime.Now.AddMinutes(-1))
                {
                    txtFixTime.BackColor = System.Drawing.Color.Red;
                }
                else
                {
                    txtFixTime.BackColor = System.Drawing.SystemColors.Control;
                }
			}
			catch (Exception excError)
			{
                // The timer stays enabled, so the next tick tries again and may show the same
                // message.
                System.Windows.Forms.MessageBox.Show(excError.Message);
			}

		}

	}
}
