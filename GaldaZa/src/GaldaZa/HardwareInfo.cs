/*
 * Reads the BIOS serial number, processor ID, and baseboard serial and part numbers through WMI
 * once, when the class is first used, and derives a hardware hash from them. Static initializers
 * run in textual order, so all four queries finish before hardwareHash joins cpuId, part number,
 * baseboard serial and BIOS serial, hashes the UTF-8 bytes with MD5 and Base64-encodes the 16-byte
 * digest to 24 characters. The properties only return these cached values.
 */
using System;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace GaldaZa
{
    /// <summary>
    /// Compute a hash valued based on the CPU, MOTHERBOARD and BIOS
    /// </summary>
    public static class HardwareInfo
    {
        #region Local Constant Fields
        private const string BIOS = "Win32_BIOS";
        private const string MOTHERBOARD = "Win32_BaseBoard";
        private const string PROCESSOR = "Win32_Processor";
        private const string SERIAL_NUMBER = "SerialNumber";
        private const string PART_NUMBER = "PartNumber";
        private const string PROCESSOR_ID = "ProcessorId";
        #endregion

        #region Local Static Fields

        /// <summary>
        /// If any query throws, the type initializer fails and every later use of HardwareInfo
        /// raises TypeInitializationException for the rest of the process.
        /// </summary>
        private static string biosSerialNumber = QueryWmiValue(BIOS, SERIAL_NUMBER);
        private static string cpuId = QueryWmiValue(PROCESSOR, PROCESSOR_ID);
        private static string motherboardSerialNumber = QueryWmiValue(MOTHERBOARD, SERIAL_NUMBER);
        private static string motherboardPartNumber = QueryWmiValue(MOTHERBOARD, PART_NUMBER);

        /// <summary>
        /// Changing the concatenation order or adding a source changes every hash computed from now
        /// on.
        /// </summary>
        private static string hardwareHash = Convert.ToBase64String(new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(cpuId + motherboardPartNumber + motherboardSerialNumber + biosSerialNumber)));
        #endregion

        #region Public Static Properties

        /// <summary>
        /// Returns the BIOS serial number as string
        /// </summary>
        public static string BiosSerialNumber
        {
            get { return biosSerialNumber; }
        }

        /// <summary>
        /// Returns the CPU serial number as string
        /// </summary>
        public static string CpuId
        {
            get { return cpuId; }
        }


        /// <summary>
        /// Returns the hardware hash as string
        /// </summary>
        public static string HardwareHash
        {
            get { return hardwareHash; }
        }


        /// <summary>
        /// Returns the MOTHERBOARD serial number as string
        /// </summary>
        public static string MotherboardSerialNumber
        {
            get { return motherboardSerialNumber; }
        }


        /// <summary>
        /// Returns the MOTHERBOARD  part number as string
        /// </summary>
        public static string MotherboardPartNumber
        {
            get { return motherboardPartNumber; }
        }
        #endregion

        #region Private Static Methods

        private static string QueryWmiValue(string wmiClass, string propertyName)
        {
            // Selects all instances of the class; only the first instance exposing the property
            // supplies the value.
            ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT * FROM " + wmiClass);
            try
            {
                if (managementObjectSearcher == null)
                {
                    throw new ApplicationException("Unable to look up wmi object : " + wmiClass);
                }
                // Returning from inside the loop still runs the finally block, so the searcher is
                // disposed on every path.
                foreach (ManagementObject current in managementObjectSearcher.Get())
                {
                    if (current != null)
                    {
                        if (current.Properties != null)
                        {
                            PropertyData propertyData = current.Properties[propertyName];
                            if (propertyData != null)
                            {
                                return propertyData.Value.ToString();
                            }
                        }
                    }
                }
            }
            finally
            {
                if (managementObjectSearcher != null)
                {
                    managementObjectSearcher.Dispose();
                }
            }
            // Reached only when no instance yields the property, so callers get an
            // ApplicationException rather than a null or empty value.
            throw new ApplicationException(string.Format("Unable to missing value in query {0}.{1} Contact gardarel software to obtain n assistance.", wmiClass, propertyName));
        }
 
        #endregion
    }
}
