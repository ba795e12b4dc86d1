// Stand-in for the device's Android bridge (Cross.Android.UserData) and its native dialog (AlertDialog): this
// machine's values, with storage taken from the engine's paths. A host may set the values a test needs.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Cross.Android
{
    public static class UserData
    {
        static string Region()
        {
            string name = CultureInfo.CurrentCulture.Name;
            return name.Contains("-") ? new RegionInfo(name).TwoLetterISORegionName : "US";
        }

        static string MachineId()
        {
            return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : null;
        }

        static string Mac()
        {
            NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length == 6);
            return nic == null ? null : string.Join(":", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")));
        }

        public static string DeviceModel { get; set; } = RuntimeInformation.OSDescription;
        public static string DeviceId { get; set; } = MachineId();
        public static string MacAddress { get; set; } = Mac();
        public static string CountryCode { get; set; } = Region();
        public static string CountryCodeSim { get { return CountryCode; } }
        public static string CountryCodeSimOrLanguage { get { return CountryCode; } }
        public static int VersionCode { get; set; } = 1;
        public static string VersionName { get; set; } = "1.0";
        public static string SaveStorageDirectory { get { return Application.persistentDataPath + "/"; } }
        public static string ExternalStorageDirectory { get { return Application.ExternalStorageDirectory; } }
        public static string PackageName { get { return Application.identifier; } }
    }

    /// <summary>The native dialog: written to the log.</summary>
    public class AlertDialog
    {
        public class Paramater
        {
            public string title, message, leftText, centerText;
        }

        public static void Show(Paramater paramater)
        {
            Debug.Log("AlertDialog: " + paramater.title + " / " + paramater.message + " [" + paramater.leftText + "] [" + paramater.centerText + "]");
        }
    }
}
