// Stand-in for the encrypted player prefs used by PlayerPrefsManager.cs (premium status, unlock
// indices, next rate-us time): keys and values are encrypted (AES, key from PBKDF2 of the password
// and salt given to Initialize) and kept as Base64 text in PlayerPrefs; reads decrypt.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class ZPlayerPrefs
{
    private static byte[] aesKey;
    private static byte[] keyIV;

    public static void Initialize(string password, string salt)
    {
        byte[] derived = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password ?? ""), Encoding.UTF8.GetBytes("ZPlayerPrefs:" + salt),
            10000, HashAlgorithmName.SHA256, 48);
        aesKey = derived[..32];
        keyIV = derived[32..];
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetString(EncryptKey(key), EncryptValue(value.ToString(CultureInfo.InvariantCulture)));
    }

    /// <summary>With isDecrypt the encrypted entry is read, else the plain one; a missing or unreadable
    /// entry gives defaultValue.</summary>
    public static int GetInt(string key, int defaultValue, bool isDecrypt)
    {
        if (!isDecrypt)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }
        string stored = PlayerPrefs.GetString(EncryptKey(key), string.Empty);
        int value;
        string plain = stored.Length == 0 ? null : DecryptValue(stored);
        return plain != null && int.TryParse(plain, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }

    private static Aes NewAes()
    {
        if (aesKey == null)
        {
            throw new InvalidOperationException("ZPlayerPrefs.Initialize must be called before use");
        }
        Aes aes = Aes.Create();
        aes.Key = aesKey;
        return aes;
    }

    /// <summary>The same key always gives the same text, so the entry can be found again.</summary>
    private static string EncryptKey(string key)
    {
        using (Aes aes = NewAes())
        {
            return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(key), keyIV));
        }
    }

    /// <summary>A fresh IV each time, stored in front of the cipher text.</summary>
    private static string EncryptValue(string value)
    {
        using (Aes aes = NewAes())
        {
            byte[] iv = RandomNumberGenerator.GetBytes(16);
            byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(value), iv);
            byte[] stored = new byte[iv.Length + cipher.Length];
            iv.CopyTo(stored, 0);
            cipher.CopyTo(stored, iv.Length);
            return Convert.ToBase64String(stored);
        }
    }

    private static string DecryptValue(string stored)
    {
        try
        {
            byte[] bytes = Convert.FromBase64String(stored);
            using (Aes aes = NewAes())
            {
                return Encoding.UTF8.GetString(aes.DecryptCbc(bytes.AsSpan(16), bytes.AsSpan(0, 16)));
            }
        }
        catch (Exception e) when (e is FormatException || e is CryptographicException || e is ArgumentException)
        {
            return null;
        }
    }
}
