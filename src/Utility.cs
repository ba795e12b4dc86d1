/*
 * Wraps device and locale facts from UserData in static properties and keeps the server-issued
 * user id in a text file under the save directory. GenerateId reads that file on every get and
 * rewrites it on every set. DeviceId falls back from the device id to the MAC address and then to
 * a PlayerPrefs value.
 */
using System;
using System.IO;
using Cross;
using Cross.Android;
using UnityEngine;

/// <summary>
/// ユーティリティ
/// </summary>
public class Utility : Singleton<Utility>
{
    private const string DeviceIdKey = "Utility.DeviceIdKey";
    private const string GenerateIdFile = "GenerateId.txt";

    #region Property

    /// <summary>
    /// 日本か
    /// </summary>
    public static bool Japanese
    {
        get
        {
            // Compares case-insensitively, so both "JP" and "jp" count as Japan.
            return CountryCode.ToLower() == "jp";
        }
    }

    /// <summary>
    /// 広告識別子
    /// </summary>
    public static string AdvertisingId
    {
        get
        {
            return UserData.DeviceModel;
        }
    }

    private static string generateId = string.Empty;
    /// <summary>
    /// 自動生成ID
    /// </summary>
    public static string GenerateId
    {
        get
        {
            // The file name is joined to the directory by plain concatenation, with no separator
            // added.
            string path = SaveStorageDirectory + GenerateIdFile;
            Debug.Log("GenerateId Read : " + path);
            if (File.Exists(path))
            {
                using (var sr = new StreamReader(path))
                {
                    generateId = sr.ReadToEnd();
                    sr.Close();
                }
                return generateId;
            }
            // A missing file gives null, while an empty file gives an empty string; MainManagerC
            // treats both as having no id and registers.
            return null;
        }
        set
        {
            // A null value is stored as an empty file, which later reads back as an empty string.
            if (value == null)
            {
                value = string.Empty;
            }

            string path = SaveStorageDirectory + GenerateIdFile;
            Debug.Log("GenerateId Write : " + path);

            // The file is created before the writer opens it, and the writer overwrites rather
            // than appends, so only the new id remains.
            using (var fs = FileCustom.Create(path))
            {
                fs.Close();
            }

            using (var sw = new StreamWriter(path, false))
            {
                for (int i = 0, len = value.Length; i < len; i++)
                {
                    sw.Write(value[i]);
                }
                sw.Close();
            }
        }
    }

    /// <summary>
    /// Device識別子
    /// </summary>
    public static string DeviceId
    {
        get
        {
            string result = string.Empty;

            result = UserData.DeviceId;
            if (!string.IsNullOrEmpty(result)) return result;

            result = UserData.MacAddress;
            if (!string.IsNullOrEmpty(result)) return result;

            // Reached only when both hardware ids are empty, so a value stored through the setter
            // is returned only in that case; the result is an empty string if nothing was ever
            // set.
            result = PlayerPrefs.GetString(DeviceIdKey, string.Empty);

            return result;
        }
        set
        {
            PlayerPrefs.SetString(DeviceIdKey, value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// デバイスモデル
    /// </summary>
    public static string DeviceModel
    {
        get
        {
            return UserData.DeviceModel;
        }
    }

    /// <summary>
    /// 国コード
    /// </summary>
    public static string CountryCode
    {
        get
        {
            return UserData.CountryCode;
        }
    }

    /// <summary>
    /// SIMの国コード
    /// </summary>
    public static string CountryCodeSim
    {
        get
        {
            return UserData.CountryCodeSim;
        }
    }

    /// <summary>
    /// SIMと言語のどちらかの国コード
    /// </summary>
    public static string CountryCodeSimOrLanguage
    {
        get
        {
            return UserData.CountryCodeSimOrLanguage;
        }
    }

    /// <summary>
    /// Versionコード
    /// </summary>
    public static int VersionCode
    {
        get
        {
            return UserData.VersionCode;
        }
    }
    /// <summary>
    /// Version名
    /// </summary>
    public static string VersionName
    {
        get
        {
            return UserData.VersionName;
        }
    }

    public static string SaveStorageDirectory
    {
        get
        {
            return UserData.SaveStorageDirectory;
        }
    }

    #endregion
}
