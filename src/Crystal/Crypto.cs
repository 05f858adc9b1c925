/*
 * Wraps AES with a fixed Key and IV to turn ints, floats, strings and bit arrays into encrypted
 * strings and back. Each Encrypt method converts its value to bytes, passes them through Encrypt
 * and Util.BytesToString, and logs the steps when LogWrap.DbgCrystal is set. Each Decrypt method
 * reverses this and returns a default value when decryption fails or the byte count does not fit
 * the type. Encrypt and Decrypt share Crypt, which streams data through the given transform.
 */
namespace Crystal {
  using System;
  using System.Collections;
  using System.IO;
  using System.Security.Cryptography;
  using UnityEngine;
  using Debug = UnityEngine.Debug;

  public static class Crypto {
    // varying the IV will result in different encryption of the same data
    private static readonly byte[] Key = new byte[32]; // placeholder: supply the real key
    private static readonly byte[] IV = new byte[16]; // placeholder: supply the real IV

    // generate new keys and print to log
    public static void GenerateKeys() {
      // The 32- and 16-byte sizes match Key and IV: a 256-bit AES key and one 128-bit AES block.
      byte[] keys = new byte[32];
      byte[] iv = new byte[16];
      using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) {
        rng.GetBytes(keys);
        rng.GetBytes(iv);
      }
      LogWrap.Log(LogCat.Crystal, "Key: " + Util.BytesToIntsString(keys) + "\nIV: " + Util.BytesToIntsString(iv));
    }

    public static byte[] Encrypt(byte[] data) {
      if (data == null) {
        // Null is encrypted as empty input; with the default AES padding that still yields one
        // 16-byte block, so the result is never empty.
        data = new byte[0];
      }
      using (Aes aes = Aes.Create()) {
        using (ICryptoTransform encryptor = aes.CreateEncryptor(Key, IV)) {
          return Crypt(data, encryptor);
        }
      }
    }
    public static byte[] Decrypt(byte[] data) {
      // Empty input returns an empty array at once, the same result a round trip of empty data
      // gives.
      if (data == null || data.Length == 0) {
        return new byte[0];
      }
      using (Aes aes = Aes.Create()) {
        using (ICryptoTransform decryptor = aes.CreateDecryptor(Key, IV)) {
          try {
            return Crypt(data, decryptor);
          }
          catch (CryptographicException) {
            // Bad padding or an invalid ciphertext length raises this; callers treat null as
            // failure and fall back to their defaults.
            return null;
          }
        }
      }
    }
    private static byte[] Crypt(byte[] data, ICryptoTransform cryptor) {
      MemoryStream mem = new MemoryStream();
      // Disposing the CryptoStream flushes the final padded block into mem, which is why ToArray
      // runs only after the using block.
      using (Stream stream = new CryptoStream(mem, cryptor, CryptoStreamMode.Write)) {
        stream.Write(data, 0, data.Length);
      }
      return mem.ToArray();
    }

    private static string EncryptToString(byte[] bytes, string input, Type inputType) {
      byte[] encBytes = Encrypt(bytes);
      string encStr = Util.BytesToString(encBytes);
      if (LogWrap.DbgCrystal) {
        LogEncrypt(input, inputType, bytes, encBytes, encStr);
      }
      return encStr;
    }

    public static string EncryptBitArray(BitArray input) {
      string result = string.Empty;
      // Bytes must be whole: 12 bits is rejected with an empty result, while 16 bits becomes 2
      // bytes; a 0-length array passes and is encrypted as empty input.
      if (input == null || input.Length % 8 != 0) {
        LogWrap.LogErrorFormat("Input BitArray length is not a multiple of 8. Its length is {0}.", input == null ? 0 : input.Length);
      }
      else {
        byte[] inputBytes = new byte[input.Length / 8];
        // CopyTo packs bit 0 into the lowest bit of byte 0.
        input.CopyTo(inputBytes, 0);
        result = EncryptToString(inputBytes, Util.BitArrayToString(input), input.GetType());
      }
      return result;
    }
    public static string EncryptInt32(int input) {
      // BitConverter uses the machine's byte order, which DecryptInt32 must share to read the
      // value back.
      return EncryptToString(BitConverter.GetBytes(input), input.ToString(), input.GetType());
    }
    public static string EncryptFloat(float input) {
      return EncryptToString(BitConverter.GetBytes(input), input.ToString(), input.GetType());
    }
    public static string EncryptString(string input) {
      input = input ?? string.Empty;
      return EncryptToString(System.Text.Encoding.UTF8.GetBytes(input), input, input.GetType());
    }

    public static BitArray DecryptBitArray(string strBase64, int defaultBits) {
      BitArray result = new BitArray(defaultBits);
      byte[] encBytes = Util.StringToBytes(strBase64);
      byte[] bytes = Decrypt(encBytes);
      if (bytes != null && bytes.Length > 0) {
        // The decoded length comes from the data, not defaultBits: 2 decrypted bytes give 16 bits
        // even when defaultBits is 8.
        result = new BitArray(bytes);
      }
      if (LogWrap.DbgCrystal) {
        LogDecrypt(strBase64, encBytes, bytes, Util.BitArrayToString(result), result.GetType());
      }
      return result;
    }
    public static int DecryptInt32(string strBase64) {
      int result = 0;
      byte[] encBytes = Util.StringToBytes(strBase64);
      byte[] bytes = Decrypt(encBytes);
      // Anything other than exactly 4 decrypted bytes leaves 0, so a stored 0 and a failed decrypt
      // look the same to callers.
      if (bytes != null && bytes.Length == sizeof(int)) {
        result = BitConverter.ToInt32(bytes, 0);
      }
      if (LogWrap.DbgCrystal) {
        LogDecrypt(strBase64, encBytes, bytes, result.ToString(), result.GetType());
      }
      return result;
    }
    public static float DecryptFloat(string strBase64) {
      float result = 0;
      byte[] encBytes = Util.StringToBytes(strBase64);
      byte[] bytes = Decrypt(encBytes);
      // Same length rule as DecryptInt32, with 0 as the fallback.
      if (bytes != null && bytes.Length == sizeof(float)) {
        result = BitConverter.ToSingle(bytes, 0);
      }
      if (LogWrap.DbgCrystal) {
        LogDecrypt(strBase64, encBytes, bytes, result.ToString(), result.GetType());
      }
      return result;
    }
    public static string DecryptString(string strBase64) {
      string result = string.Empty;
      byte[] encBytes = Util.StringToBytes(strBase64);
      byte[] bytes = Decrypt(encBytes);
      // Null from a failed decrypt keeps the empty default; a successful decrypt of empty input
      // also gives an empty string.
      if (bytes != null) {
        result = System.Text.Encoding.UTF8.GetString(bytes);
      }
      if (LogWrap.DbgCrystal) {
        LogDecrypt(strBase64, encBytes, bytes, result, result.GetType());
      }
      return result;
    }

    private static void LogEncrypt(string input, Type t, byte[] bytes, byte[] encBytes, string encStr) {
      LogWrap log = new LogWrap(LogCat.Crystal);
      log.AppendFormat("Running encryption on {0}:", t.ToString());
      log.AppendFormat("\nInput data as {0}: {1}", t.ToString(), input);
      log.AppendFormat("\nInput data as bytes: {0}", Util.BytesToIntsString(bytes));
      log.AppendFormat("\nEncrypted data as bytes: {0}", Util.BytesToIntsString(encBytes));
      log.AppendFormat("\nEncrypted data as Base64 string (ready for disk storage): {0}", encStr);
      log.Output();
    }
    private static void LogDecrypt(string encStr, byte[] encBytes, byte[] decBytes, string output, Type t) {
      LogWrap log = new LogWrap(LogCat.Crystal);
      log.AppendFormat("Running decryption on {0}:", t.ToString());
      log.AppendFormat("\nEncrypted data as Base64 string (from disk storage): {0}", encStr);
      log.AppendFormat("\nEncrypted data as bytes: {0}", Util.BytesToIntsString(encBytes));
      log.AppendFormat("\nDecrypted data as bytes: {0}", Util.BytesToIntsString(decBytes));
      log.AppendFormat("\nDecrypted data as {0}: {1}", t.ToString(), output);
      log.Output();
    }

    /// <summary>
    /// Runs edge cases through every public conversion and discards the results, which show only in
    /// the debug logs; the final byte round trip is the exception, as it calls LogEncrypt and
    /// LogDecrypt directly.
    /// </summary>
    public static void Test() {
      LogWrap.Log(LogCat.Crystal, "<color=cyan><b>=============== RUNNING CRYPTO TESTS ===============</b></color>");

      EncryptBitArray(new BitArray(new bool[] { false, true, false, false }));
      EncryptBitArray(new BitArray(0));
      EncryptBitArray(new BitArray(new bool[] { true, true, true, false, false, false, false, false }));
      // Four ints give 128 bits, or 16 bytes, which padding turns into 32 encrypted bytes.
      EncryptBitArray(new BitArray(new int[] { 1, 7, 0, int.MaxValue }));

      DecryptBitArray(null, 8);
      DecryptBitArray("", 8);
      DecryptBitArray("", 8);
      DecryptBitArray("", 8);
      DecryptBitArray("", 8);

      EncryptInt32(0);
      EncryptInt32(13);
      EncryptInt32(int.MinValue);
      EncryptInt32(int.MaxValue);

      DecryptInt32(string.Empty);
      DecryptInt32(null);
      DecryptInt32("NotBase64");
      DecryptInt32("");

      EncryptFloat(0);
      EncryptFloat(13.333f);
      EncryptFloat(float.MinValue);
      EncryptFloat(float.MaxValue);

      DecryptFloat("Ih8C5IjX0M+p1LBLBOgPNA==");
      DecryptFloat("");
      DecryptFloat("WZM /k9GNp/C3PUqe4d9SOA==");
      DecryptFloat("a9/Ry8c2BUu+aQjJA4EKYA==");

      EncryptString(string.Empty);
      EncryptString(null);
      EncryptString("Standard");
      EncryptString("Special Potion++");

      DecryptString("");
      DecryptString("");
      DecryptString("");

      byte[] bytes = new byte[] { 1, 2, 3, 4 };
      byte[] encBytes = Crypto.Encrypt(bytes);
      string encStr = Util.BytesToString(encBytes);
      byte[] fromStr = Util.StringToBytes(encStr);
      byte[] decBytes = Crypto.Decrypt(fromStr);
      LogEncrypt(Util.BytesToIntsString(bytes), typeof(byte[]), bytes, encBytes, encStr);
      LogDecrypt(encStr, fromStr, decBytes, Util.BytesToIntsString(decBytes), typeof(byte[]));

      LogWrap.Log(LogCat.Crystal, "<color=cyan><b>=============== FINISHED CRYPTO TESTS ===============</b></color>");
    }
  }
}
