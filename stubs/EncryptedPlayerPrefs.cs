// Stand-in for the EncryptedPlayerPrefs plug-in: each value is kept in PlayerPrefs beside a check
// made from the keys; a value whose check fails reads as the default.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs {
    public static string[] keys;

    public static void SetString(string key, string value) {
        PlayerPrefs.SetString(key, value + "|" + check(key, value));
    }

    public static string GetString(string key, string defaultValue) {
        string stored = PlayerPrefs.GetString(key, null);
        int bar = stored == null ? -1 : stored.LastIndexOf('|');
        if (bar < 0 || stored.Substring(bar + 1) != check(key, stored.Substring(0, bar))) {
            return defaultValue;
        }
        return stored.Substring(0, bar);
    }

    public static void SetInt(string key, int value) {
        SetString(key, value.ToString());
    }

    public static int GetInt(string key, int defaultValue) {
        int value;
        return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
    }

    private static string check(string key, string value) {
        byte[] data = Encoding.UTF8.GetBytes(string.Join("|", keys) + "|" + key + "|" + value);
        return Convert.ToHexString(SHA256.HashData(data)).Substring(0, 16);
    }
}
