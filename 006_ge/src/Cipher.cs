using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

#pragma warning disable 162, 164, 219, 414

/// <summary>
/// Encrypts what the front end stores (saved passwords) with AES, keyed by the key string the caller
/// passes (SHA-256 of it). a(text, key) encrypts to Base64 with a fresh IV in front; b and Decrypt
/// reverse it.
/// </summary>
internal sealed class Cipher
{
    public enum wc
    {
        a,
        b
    }

    public enum CipherMode
    {
        a,
        Standard
    }

    private int mode;

    public void a(wc mode) => this.mode = (int)mode;

    public void SetMode(CipherMode mode) => this.mode = (int)mode;

    private static Aes Create(string key)
    {
        Aes aes = Aes.Create();
        using (SHA256 sha = SHA256.Create())
            aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
        return aes;
    }

    public string a(string text, string key)
    {
        using (Aes aes = Create(key))
        using (MemoryStream output = new MemoryStream())
        {
            aes.GenerateIV();
            output.Write(aes.IV, 0, aes.IV.Length);
            using (CryptoStream stream = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
            {
                byte[] plain = Encoding.UTF8.GetBytes(text ?? "");
                stream.Write(plain, 0, plain.Length);
            }
            return Convert.ToBase64String(output.ToArray());
        }
    }

    public string b(string text, string key)
    {
        byte[] data = Convert.FromBase64String(text);
        using (Aes aes = Create(key))
        {
            byte[] iv = new byte[aes.BlockSize / 8];
            Array.Copy(data, iv, iv.Length);
            aes.IV = iv;
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length));
        }
    }

    public string Decrypt(string text, string key) => b(text, key);
}
