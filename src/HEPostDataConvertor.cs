/*
 * Converts request objects to the framed wire format and back. Outgoing data is AMF3-encoded,
 * zlib-compressed and XORed byte by byte with one key. It is then prefixed by a two-byte version
 * and an MD5 taken over a fixed factor string followed by the XORed body. Incoming data drops the
 * 18-byte prefix, is XORed with a second key and decompressed, and the resulting AMF3 object is
 * re-encoded as JSON.
 */
using System;
using System.Text;
using System.Security;
using System.Security.Cryptography;

using Ionic.Zlib;

public static class HEPostDataConvertor
{
	private static int SHORT_MD5 = 16;
	private static int SHORT_VER = 2;
	private static int VERSION = 100;
	
	private static string CHECK_SUM_FACTOR = "CHECK_SUM_FACTOR_PLACEHOLDER";

	private static int XOR_SECRET_D = -61;
	private static int XOR_SECRET_U = 113;
	
	public static byte[] ConvertorD (object data)
	{
		var amfData = AmfData.CAmf3Helper.GetBytes (data);
		
		var zlibData = ZlibStream.CompressBuffer (amfData);
		
		for (int i = 0; i < zlibData.Length; i++) {
			// Only the low 8 bits of the key affect the result after the XOR and the byte cast.
			zlibData [i] = (byte)(zlibData [i] ^ XOR_SECRET_D);
		}
		
		var md5Byte = Encoding.Default.GetBytes (CHECK_SUM_FACTOR);
		
		var md5Temp = new byte[md5Byte.Length + zlibData.Length];

		md5Byte.CopyTo (md5Temp, 0);
		zlibData.CopyTo (md5Temp, md5Byte.Length);
		var md5 = MD5Bytes (md5Temp);
		
		// Big-endian version: VERSION 100 becomes the bytes 0 and 100, matching the check in
		// ValidateReponseData.
		var version = new byte[] { 0, (byte)VERSION };
		
		var posData = new byte[version.Length + md5.Length + zlibData.Length];
		version.CopyTo (posData, 0);
		md5.CopyTo (posData, version.Length);
		zlibData.CopyTo (posData, version.Length + md5.Length);
		
		return posData;
	}
	
	public static string ConvertorU (byte[] data)
	{
		// The prefix is SHORT_VER (2) plus SHORT_MD5 (16), so 18 bytes; the MD5 part is skipped,
		// not checked.
		var len = data.Length - (SHORT_VER + SHORT_MD5);
		
		var buffer = new byte[len];
		for (int i = 0; i < len; i++) {
			buffer [i] = data [SHORT_VER + SHORT_MD5 + i];
		}
		
		for (int i = 0; i < len; i++) {
			buffer [i] = (byte)(buffer [i] ^ XOR_SECRET_U);
		}
		
		var unzlibData = ZlibStream.UncompressBuffer (buffer);
		
		return HEJson.Encode (AmfData.CAmf3Helper.GetObject (unzlibData));
	}
	
	public static bool ValidateReponseData (byte[] data)
	{
		var len = data.Length;
		if (len < (SHORT_VER + SHORT_MD5)) {
			return false;
		}
		
		// Only the length and the two version bytes are checked; for VERSION 100 this means
		// data[0] is 0 and data[1] is 100.
		return (data [0] == ((VERSION >> 8) & 0xff)) && (data [1] == ((VERSION >> 0) & 0xff));
	}
	
	private static byte[] MD5Bytes (byte[] str)
	{
		var md5 = new MD5CryptoServiceProvider ();
		return md5.ComputeHash (str);
	}
}
