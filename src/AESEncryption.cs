/*
 * Encrypts strings or byte arrays with Rijndael under the UTF-8 bytes of a key string and the
 * shared IV held in _key1, and decrypts back to bytes. Before encryption, each input gets its own
 * trailer: zero filler plus one final byte holding the filler count, which brings the length to a
 * multiple of 16. The cipher then adds PKCS7 padding on top. AESDecrypt lets the cipher remove the
 * PKCS7 padding and then strips the trailer using that last byte, so it reverses AESEncrypt output
 * made with the same key.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class AESEncryption
{
    /// <summary>
    /// Used as the IV by every method; encryption and decryption must use the same IV for a round
    /// trip to give back the input.
    /// </summary>
    private static byte[] _key1 = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

    public static byte[] AESEncrypt(string plainText, string strKey)
    {
        SymmetricAlgorithm se = Rijndael.Create();
        se.Padding = PaddingMode.PKCS7;

        byte[] toEncrypt = Encoding.UTF8.GetBytes(plainText);
        // Filler makes the data length plus the count byte a multiple of 16. For 5 bytes, (5+1)%16
        // = 6, so 10 filler bytes are added and the 16-byte buffer ends in 10. For 15 bytes the
        // result is 0, so there is no filler and the final byte is 0.
        int paddingValue = (toEncrypt.Length + 1) % 16;
        int paddingCounter = 0;
        if (paddingValue != 0)
            paddingCounter = (16 - paddingValue);

        byte[] newstr = new byte[toEncrypt.Length + 1 + paddingCounter];

        Buffer.BlockCopy(toEncrypt, 0, newstr, 0, toEncrypt.Length);
        newstr[newstr.Length - 1] = Convert.ToByte(paddingCounter);

        // The UTF-8 key must come to 16, 24 or 32 bytes, or the Key setter throws.
        se.Key = Encoding.UTF8.GetBytes(strKey);
        se.IV = _key1;
        se.Mode = CipherMode.CBC;

        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, se.CreateEncryptor(), CryptoStreamMode.Write);

        cs.Write(newstr, 0, newstr.Length);
        // Writes the PKCS7 final block; without this call ms.ToArray would miss the last block.
        cs.FlushFinalBlock();
        byte[] cipherBytes = ms.ToArray();

        cs.Close();
        ms.Close();

        return cipherBytes;
    }

    // AES加密--CBC模式--补位--PaddingMode.PKCS7--IV偏移量_key1
    public static byte[] AESEncrypt(byte[] inputByteArray, string strKey)
    {
        SymmetricAlgorithm se = Rijndael.Create();
        se.Padding = PaddingMode.PKCS7;

        int paddingValue = (inputByteArray.Length + 1) % 16;
        int paddingCounter = 0;
        if (paddingValue != 0)
            paddingCounter = (16 - paddingValue);

        byte[] newstr = new byte[inputByteArray.Length + 1 + paddingCounter];

        Buffer.BlockCopy(inputByteArray, 0, newstr, 0, inputByteArray.Length);
        newstr[newstr.Length - 1] = Convert.ToByte(paddingCounter);

        se.Key = Encoding.UTF8.GetBytes(strKey);
        se.IV = _key1;

        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, se.CreateEncryptor(), CryptoStreamMode.Write);

        cs.Write(newstr, 0, newstr.Length);
        cs.FlushFinalBlock();
        byte[] cipherBytes = ms.ToArray();

        cs.Close();
        ms.Close();

        return cipherBytes;
    }

    // AES解密--CBC模式--补位--PaddingMode.PKCS7--IV偏移量_key1
    public static byte[] AESDecrypt(byte[] cipherText, string strKey)
    {
        SymmetricAlgorithm se = Rijndael.Create();

        se.Key = Encoding.UTF8.GetBytes(strKey);
        se.IV = _key1;
        se.Padding = PaddingMode.PKCS7;

        byte[] toDecryptBytes = new byte[cipherText.Length]; // 解密明文需要空间
        MemoryStream ms = new MemoryStream(cipherText);
        CryptoStream cs =
            new CryptoStream(ms, se.CreateDecryptor(), CryptoStreamMode.Read);

        int readCount = cs.Read(toDecryptBytes, 0, toDecryptBytes.Length);

        // The last plaintext byte is the filler count: 16 bytes ending in 10 keep 16-1-10 = 5
        // bytes, and Math.Max stops a count that is too large from giving a negative length.
        int paddingCounter = readCount > 0 ? toDecryptBytes[readCount - 1] : 0;
        byte[] unPaddingResult = new byte[Math.Max(readCount - 1 - paddingCounter, 0)];
        Buffer.BlockCopy(toDecryptBytes, 0, unPaddingResult, 0, unPaddingResult.Length);
        cs.Close();
        ms.Close();

        return unPaddingResult;
    }

}
