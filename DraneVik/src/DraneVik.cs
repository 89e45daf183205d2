/*
 * Holds a license record and saves it to a file as Base64 text of the UTF-16 bytes of its indented
 * JSON; reading the file reverses those steps. FromFile fills the current instance from such a
 * file, and ToFile writes the current public fields, Version included. IsValid checks the loaded
 * date window, then compares LicCode with the first processor's ID read through WMI. File and
 * parsing errors are shown in an error message box and reported as false rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using System.IO;
using System.Management;
using System.Windows.Forms;
using System.Media;
using System.Reflection;

namespace DraneVik
{
    public class DraneVik
    {
        /// <summary>
        /// Read from the running assembly's file version info. ToFile serializes it, but FromFile
        /// does not copy it back.
        /// </summary>
        public string Version = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
        public string ProductCode = null;
        public List<string> SubProducts = new List<string>();
        public string Organisation = null;
        public string Contact = null;
        public string Country = null;
        public string EMail = null;
        public string LicCode = null;
        public string LicNumber = null;
        /// <summary>
        /// These defaults make an instance that was never loaded fail IsValid, because any current
        /// time is earlier than DateTime.MaxValue.
        /// </summary>
        public DateTime StartDate = DateTime.MaxValue;
        public DateTime EndDate = DateTime.MinValue;

        private string Encriptar(string _cadenaAencriptar)
        {
            // Reverse of DesEncriptar. For example, "A" becomes the UTF-16 bytes 41 00 and then
            // the text "QQA=".
            byte[] encode = System.Text.Encoding.Unicode.GetBytes(_cadenaAencriptar);
            string encriptar = Convert.ToBase64String(encode);
            return encriptar;
        }
        private string DesEncriptar(string _cadenaAdesencriptar)
        {
            // Text that isn't valid Base64 throws a FormatException here, which FromFile catches.
            byte[] decode = Convert.FromBase64String(_cadenaAdesencriptar);
            string desencriptar = System.Text.Encoding.Unicode.GetString(decode);
            return desencriptar;
        }
            
        public bool FromFile(string FilePath)
        {
            try
            {
                string encryptedFromJson = File.ReadAllText(FilePath);

                string fromJson = DesEncriptar(encryptedFromJson);
                
                DraneVik deserialized = JsonConvert.DeserializeObject<DraneVik>(fromJson);

                // A file holding the JSON literal null deserializes to null, so no field is
                // changed.
                if (deserialized != null)
                {
                    this.Contact = deserialized.Contact;
                    this.Country = deserialized.Country;
                    this.EMail = deserialized.EMail;
                    this.EndDate = deserialized.EndDate;
                    this.LicCode = deserialized.LicCode;
                    this.LicNumber = deserialized.LicNumber;
                    this.Organisation = deserialized.Organisation;
                    this.ProductCode = deserialized.ProductCode;
                    this.StartDate = deserialized.StartDate;
                    // The list reference from the deserialized object is taken over as it is, not
                    // copied element by element.
                    this.SubProducts = deserialized.SubProducts;

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            
        }
        public bool ToFile(string FilePath)
        {
            try
            {
                string serialized = JsonConvert.SerializeObject(this, Formatting.Indented);
                string encryptedJson = Encriptar(serialized);

                // An existing file is removed first, so only the new content remains at the path.
                if (File.Exists(FilePath)) { File.Delete(FilePath); }
                File.WriteAllText(FilePath, encryptedJson);
                return true;
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private string GetHardwareKey()
        {
            string HwKey = string.Empty;

            ManagementClass mc = new ManagementClass("win32_processor");
            ManagementObjectCollection moc = mc.GetInstances();
            // Only the first processor instance is read, because the loop breaks after it; with no
            // instances the key stays empty.
            foreach (ManagementObject mo in moc.Cast<ManagementObject>())
            {
                if (HwKey == "")
                {
                    HwKey = mo.Properties["processorID"].Value.ToString();
                    break;
                }
            }

            return HwKey;
        }
        public bool IsValid(out string InvalidCause)
        {
            InvalidCause = null;
            // Local time is compared with the stored dates.
            DateTime now = System.DateTime.Now;

            // Both ends of the window are inclusive, so a time equal to StartDate or EndDate
            // passes.
            if (now < this.StartDate)
            {
                InvalidCause = "LICENSE_PERIOD_EXPIRED"; return false;
            }
            else if (now > this.EndDate)
            {
                InvalidCause = "LICENSE_PERIOD_EXPIRED"; return false;
            }
            else if (this.LicCode != GetHardwareKey())
            {
                // Reached only inside the date window when LicCode differs, by ordinal
                // case-sensitive comparison, from the processor ID.
                InvalidCause = "INVALID_HARDWARE_KEY"; return false;
            }

            return true;
        }

    }
}
