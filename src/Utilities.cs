using System;
using System.IO;
using System.Media;
using System.Reflection;
using System.Windows.Forms;

namespace Elsazo.CF.MatrixMobileAdHocConsol
{
    /// <summary>
    /// Device, version, sound and barcode helpers shared by the forms and the Controller.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// The machine name stands for the handheld's equipment id.
        /// </summary>
        public static string GetDeviceId()
        {
            return Environment.MachineName;
        }

        public static string GetAssemblyVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// The time the program file was built.
        /// </summary>
        public static DateTime GetAssemblyDate()
        {
            return File.GetLastWriteTime(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
        }

        /// <summary>
        /// Plays a .wav file, relative to the program's folder; a missing file plays nothing.
        /// </summary>
        public static void PlaySound(string file)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
            if (File.Exists(path))
            {
                using (SoundPlayer player = new SoundPlayer(path))
                {
                    player.Play();
                }
            }
        }

        /// <summary>
        /// Returns the container number of a container barcode. When the container uses a check
        /// digit and it is to be ignored, the trailing check digit is dropped.
        /// </summary>
        public static string ProcessBarCode(string barcode, bool usesCheckDigit, bool ignoreCheckDigit)
        {
            if (usesCheckDigit && ignoreCheckDigit)
            {
                return barcode.Substring(0, barcode.Length - 1);
            }
            return barcode;
        }

        public static void ShowDiagnostics()
        {
            ProxyConfiguration proxy = ConfigurationManager.SelectedProxyConfiguration;
            string text = "Device Id: " + GetDeviceId() +
                "\nScanner: " + MatrixMobileAdHocConsol.ScannerName +
                "\nVersion: " + GetAssemblyVersion() +
                "\nConnection Type: " + ConfigurationManager.ConnectionType;
            if (proxy != null)
            {
                text += "\nCommon: " + proxy.CommonProxyURL +
                    "\nDiagnostic: " + proxy.DiagnosticProxyURL +
                    "\nAdHoc Shipment: " + proxy.AdHocShipmentProxyURL +
                    "\nShipment Tracking: " + proxy.ShipmentTrackingProxyURL +
                    "\nAuthentication: " + proxy.AuthenticationProxyURL +
                    "\nConfiguration: " + proxy.ConfigurationProxyURL +
                    "\nFreight Staging: " + proxy.FreightStagingProxyURL;
            }
            text += "\nServer: " + (Controller.ServerStatus(true) ? "Online" : "Offline");
            MessageBox.Show(text, "Diagnostics", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }
    }
}
