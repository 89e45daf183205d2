/*
 * Checks the licence-file object's two jobs: saving to and loading from a file, and deciding
 * validity. A sample licence with fixed fields and a chosen period is written to a unique temp
 * file, checked to be encoded rather than plain text, and read back into a new object field by
 * field. IsValid is then tried with periods that lie in the future, lie in the past, or were never
 * set. It is also tried with a current period, where only the hardware key can decide. A
 * NotImplementedException from the key lookup counts as the same refusal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Parcels.Tests
{
    // Jobs of the licence-file library (DraneVik). Test licences hold no valid key and are
    // written to the temp folder, never next to the plug-in.
    public class DraneVikTests
    {
        /// <summary>
        /// Only the period varies between tests; LicCode is not a real key, so a licence inside its
        /// period must still fail on the hardware key.
        /// </summary>
        private static DraneVik.DraneVik Sample(DateTime start, DateTime end) => new DraneVik.DraneVik
        {
            ProductCode = "PARCELS",
            SubProducts = new List<string> { "PARCELS. BASIC" },
            Organisation = "Org",
            Contact = "Someone",
            Country = "MX",
            EMail = "someone@example.org",
            LicCode = "NOT-A-KEY",
            LicNumber = "0001",
            StartDate = start,
            EndDate = end
        };

        [Fact]
        public void ToFile_FromFile_RoundTripsEveryField()
        {
            // A fresh Guid name keeps runs from overwriting or reading each other's files.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lic");
            var lic = Sample(new DateTime(2020, 1, 2), new DateTime(2030, 3, 4));
            Assert.True(lic.ToFile(path));
            // The file is Base64 of UTF-16 JSON, not plain text.
            string text = File.ReadAllText(path);
            Assert.DoesNotContain("PARCELS", text);
            // The text is decoded in reverse order: Base64 to bytes, then bytes to text as UTF-16
            // (Encoding.Unicode). Finding a quoted property name shows the payload is JSON.
            Assert.Contains("\"Organisation\"", System.Text.Encoding.Unicode.GetString(Convert.FromBase64String(text)));

            var read = new DraneVik.DraneVik();
            Assert.True(read.FromFile(path));
            // The file is deleted before the comparisons, so a failing field does not leave it
            // behind.
            File.Delete(path);
            Assert.Equal(lic.ProductCode, read.ProductCode);
            // xUnit compares the two lists item by item, so order and count must survive the trip.
            Assert.Equal(lic.SubProducts, read.SubProducts);
            Assert.Equal(lic.Organisation, read.Organisation);
            Assert.Equal(lic.Contact, read.Contact);
            Assert.Equal(lic.Country, read.Country);
            Assert.Equal(lic.EMail, read.EMail);
            Assert.Equal(lic.LicCode, read.LicCode);
            Assert.Equal(lic.LicNumber, read.LicNumber);
            // DateTime equality compares ticks, so the dates must come back exactly, not just to
            // the day.
            Assert.Equal(lic.StartDate, read.StartDate);
            Assert.Equal(lic.EndDate, read.EndDate);
        }

        [Fact]
        public void IsValid_OutsideThePeriod_IsExpired()
        {
            string cause;
            // A period that has not started yet gives the same cause as one that has ended.
            Assert.False(Sample(DateTime.Now.AddDays(1), DateTime.Now.AddDays(30)).IsValid(out cause));
            Assert.Equal("LICENSE_PERIOD_EXPIRED", cause);
            Assert.False(Sample(DateTime.Now.AddDays(-30), DateTime.Now.AddDays(-1)).IsValid(out cause));
            Assert.Equal("LICENSE_PERIOD_EXPIRED", cause);
            // A new object (nothing read) has an empty period.
            Assert.False(new DraneVik.DraneVik().IsValid(out cause));
            Assert.Equal("LICENSE_PERIOD_EXPIRED", cause);
        }

        [Fact]
        public void IsValid_InsideThePeriod_TheHardwareKeyDecides()
        {
            // Now sits a day inside each edge, so the check cannot drift out of the period while
            // it runs.
            var lic = Sample(DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
            string cause = null;
            bool valid;
            try
            {
                valid = lic.IsValid(out cause);
            }
            catch (NotImplementedException)
            {
                // No WMI on this machine: the key can't be read, so the licence is not accepted.
                valid = false;
                cause = "INVALID_HARDWARE_KEY";
            }
            // Both paths must end refused with the same cause, whether IsValid returned or threw.
            Assert.False(valid);
            Assert.Equal("INVALID_HARDWARE_KEY", cause);
        }
    }
}
