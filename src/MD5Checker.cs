/*
 * Computes MD5 digests of stream contents and compares them with a stored digest; the save-file
 * header code hashes its payload with GetHashBytes when writing and checks it with Verify when
 * reading.
 */
using UnityEngine;

public static class MD5Checker {
  public const int HashByteSize = 16; //128bit
  
  /**
   * @brief MD5のハッシュ値を求める
   * @return 128bit
   */
  public static byte[] GetHashBytes(System.IO.Stream input) {
    byte[] ret = null;
    using(System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create()) {
      // Hashing consumes the stream to its end, so the position is restored afterward for callers
      // that keep reading from it.
      long reset_pos = input.Position;
      ret = md5.ComputeHash(input);
      input.Position = reset_pos;
    }
    return ret;
  }

  /**
   * @brief データチェック
   * @param check_hash データと同時に保存したチェック用ハッシュ(128bit)
   * 指定ストリーム位置の以降からハッシュを作る。一致すればtrue
   */
  public static bool Verify(System.IO.Stream input, byte[] check_hash) {
    byte[] target_hash = GetHashBytes(input);
    // Either digest not exactly 16 bytes counts as a mismatch before any byte is compared.
    if(target_hash.Length != HashByteSize || check_hash.Length != HashByteSize) {
      return false;
    }
    
    var result = true;
    for(int i = 0; i < HashByteSize; ++i) {
      if(target_hash[i] != check_hash[i]) {
        result = false;
        break;
      }
    }
    return result;
  }
}
