/*
 * Static helpers for the server code: UTF-8 JSON files under Application.persistentDataPath, MD5
 * hashing, a hashed Android device id, gzip and Base64 conversion, and a reference-only null test.
 * Read helpers return null instead of throwing when a file is missing, empty or unparseable. Save
 * helpers delete the file when handed null, so a saved null reads back as null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System.IO.Compression;

namespace RensaVo{
	public class STEUtilities 
	{

		private static bool mIsRootedDevice;
		private static bool mJBDevice;
		private static bool mCheckForJBDevice=true;
		private static List<String> mToolConfig; 
		private static List<String> mPackageList;
		#region  plist
		/// <summary>
		/// Returns null for a missing or empty file, for a parse exception, and for JSON whose top
		/// level is not an object.
		/// </summary>
		public static Dictionary<string,object> ReadDictionaryFromFile(string filename)
		{
			Dictionary<string,object> dict = null;
			string data = ReadStringFromFile (filename);
			if (!String.IsNullOrEmpty (data)) {
				try {
					dict = RensaVoJSON.Json.Deserialize (data) as Dictionary<string,object>;
				} catch {
					return null;
				}
			}
			return dict;
		}

		/// <summary>
		/// A null dictionary deletes the file, while an empty serialization writes nothing and
		/// leaves the old file in place.
		/// </summary>
		public static void SaveDictionaryToFile(Dictionary<string, object> inDictionary, string filename)
		{
			if (inDictionary != null) {
				String inData = RensaVoJSON.Json.Serialize (inDictionary).ToString ();
				if (!String.IsNullOrEmpty (inData)) {
					WriteStringToFile (inData, filename);
				}
			}else{
				DeleteFile (filename);
			}
		}

		/// <summary>
		/// Same contract as ReadDictionaryFromFile, except the top level must be a JSON array.
		/// </summary>
		public static List<object> ReadObjectListFromFile(string filename)
		{
			List<object> dict = null;
			string data = ReadStringFromFile (filename);
			if (!String.IsNullOrEmpty (data)) {
				try {
					dict = RensaVoJSON.Json.Deserialize (data) as List<object>;
				} catch {
					return null;
				}
			}
			return dict;
		}

		public static void SaveListToFile(List<object> inList, string filename)
		{
			if (inList != null) {
				String inData = RensaVoJSON.Json.Serialize (inList).ToString ();
				if (!String.IsNullOrEmpty (inData)) {
					WriteStringToFile (inData, filename);
				}
			}else{
				DeleteFile (filename);
			}
		}


		/// <summary>
		/// A zero-byte file is treated like a missing one, and read errors are logged and also give
		/// null.
		/// </summary>
		public static string ReadStringFromFile(string fileName)
		{
			string fileContent = null;
			string filePath = (Application.persistentDataPath + "/" + fileName);
			if (File.Exists (filePath)) {
				byte[] data = null;
				try {
					data = File.ReadAllBytes (filePath);
					if (null != data && data.Length > 0) {
						fileContent = System.Text.Encoding.UTF8.GetString (data);
					}
				} catch (System.Exception e) {
					Debug.Log (e.Message);
					return null;
				}
			}
			return fileContent;
		}

		/// <summary>
		/// An empty string writes nothing, so it cannot blank a file. File.Create truncates an
		/// existing file, and failures are logged or swallowed rather than thrown.
		/// </summary>
		public static void WriteStringToFile(string writeData,string filename)
		{
			if (!string.IsNullOrEmpty (writeData)) {
				try{
					string path = (Application.persistentDataPath + "/" +filename);
					byte[] data = System.Text.Encoding.UTF8.GetBytes (writeData);
					FileStream file = null;
					try{
						file = File.Create (path);
					}catch(System.Exception e){
						Debug.Log (e.Message);
						return;
					}

					file.Write (data, 0, data.Length);
					file.Close ();
				}catch{

				}
			}
		}

		public static void DeleteFile(string filename){
			string filePath = (Application.persistentDataPath + "/" + filename);
			if (File.Exists (filePath)) {
				File.Delete (filePath);
			}
		}
		#endregion

		#region Server Support
		/// <summary>
		/// Returns two lowercase hex digits per hash byte, which gives 32 characters for the
		/// 16-byte MD5; an empty input returns an empty string without hashing.
		/// </summary>
		public static string GetMd5Hash(string input)
		{
			if (input == string.Empty) {
				return string.Empty;
			}
			MD5CryptoServiceProvider x = new MD5CryptoServiceProvider();
			byte[] bs = System.Text.Encoding.Default.GetBytes(input);
			bs = x.ComputeHash(bs);
			System.Text.StringBuilder s = new System.Text.StringBuilder();
			foreach (byte b in bs)
			{
				s.Append(b.ToString("x2").ToLower());
			}
			string password = s.ToString();
			return password;
		}


		/// <summary>
		/// Tries the telephony device id first, then the secure ANDROID_ID setting, then (outside
		/// the editor) that setting queried again, then the wlan0 MAC address without colons. It
		/// returns the MD5 of the first non-empty result.
		/// </summary>
		public static string GenerateDeviceUniqueIdentifier(bool oldBehavior)
		{
			string deviceId = string.Empty;
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject car = unity.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaClass context=new AndroidJavaClass("android.content.Context");
			String service =  context.GetStatic<string>("TELEPHONY_SERVICE");
			AndroidJavaObject tm= car.Call<AndroidJavaObject>("getSystemService",service);
			bool getDeviceIdFailed = false;
			try{
				deviceId = tm.Call<string>("getDeviceId");
			}catch{
				getDeviceIdFailed = true;
			}
			if (deviceId==null) {
				deviceId=string.Empty;
			}

			// The ANDROID_ID step runs when getDeviceId threw and oldBehavior is false, or when it
			// returned null or empty and oldBehavior is true. With oldBehavior true and a throw,
			// this step is skipped and the fallbacks below take over.
			if( (getDeviceIdFailed && !oldBehavior) || ((!getDeviceIdFailed && deviceId == string.Empty) && (oldBehavior != false)) ){
				AndroidJavaClass secure=new  AndroidJavaClass("android.provider.Settings$Secure");
				String android_id = secure.GetStatic<string>("ANDROID_ID");
				AndroidJavaObject car2 = car.Call<AndroidJavaObject>("getContentResolver");
				deviceId=secure.CallStatic <string>("getString", car2, android_id);
				if (deviceId==null) {
					deviceId=string.Empty;
				}
			}
				
			if (deviceId == string.Empty) {
				if (!Application.isEditor) {
					try {
						AndroidJavaClass unity1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
						AndroidJavaObject car1 = unity1.GetStatic<AndroidJavaObject>("currentActivity");
						AndroidJavaObject car2 = car1.Call<AndroidJavaObject>("getContentResolver");
						AndroidJavaClass secure=new  AndroidJavaClass("android.provider.Settings$Secure");
						deviceId=secure.CallStatic <string>("getString", car2, "android_id");	
					} catch (System.Exception e) {
						Debug.Log(e.ToString());
						deviceId=string.Empty;
					}

				}
				// A missing or unreadable address file leaves mac empty rather than null, so
				// Replace still works. If this is empty too, a fixed constant is hashed, so the
				// result is never empty.
				if(deviceId == string.Empty)
				{
					string mac = string.Empty;
					try {
						StreamReader set = new StreamReader ("/sys/class/net/wlan0/address");
						mac = set.ReadLine ();
						set.Close ();
					} catch {
					}
					deviceId=mac.Replace (":", string.Empty);
					if(deviceId == string.Empty)
					{
						deviceId = "00000000000000000000000000000000";
					}
				}
			}
			return GetMd5Hash (deviceId);
		}

		#endregion

		#region GZip 

		/// <summary>
		/// ToArray runs after the inner using has disposed the GZipStream, and that disposal writes
		/// the last block and the gzip trailer; MemoryStream.ToArray still works on a closed
		/// stream.
		/// </summary>
		public static byte[] compress(byte[] data)
		{
			using (MemoryStream outputStream = new MemoryStream())
			{
				using (GZipStream compressionStream = new GZipStream(outputStream, CompressionMode.Compress))
				{
					using (MemoryStream inputStream = new MemoryStream(data))
					{
						CopyTo(inputStream, compressionStream);
					}
				}
				return outputStream.ToArray();
			}
		}
		/// <summary>
		/// Input that is not gzip makes GZipStream throw, and the exception reaches the caller.
		/// </summary>
		public static byte[] decompress(byte[] compressed)
		{

			using (MemoryStream inputStream = new MemoryStream(compressed))
			{
				using (GZipStream gzip = new GZipStream(inputStream,CompressionMode.Decompress))
				{
					using (MemoryStream outputStream = new MemoryStream())
					{
						CopyTo (gzip, outputStream);
						return outputStream.ToArray ();
					}
				}
			}
		}
			
		/// <summary>
		/// Copies in 16 KB chunks until Read returns 0, leaving both streams open.
		/// </summary>
		public static void CopyTo(Stream input, Stream output)
		{
			byte[] buffer = new byte[16 * 1024];
			int read;
			while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
			{
				output.Write(buffer, 0, read);
			}
		}

		/// <summary>
		/// The result is Base64 of a 4-byte prefix, holding the UTF-8 byte count in BitConverter
		/// byte order, followed by the gzip data. For "hello" the prefix holds 5, and
		/// DecompressString uses that value to size its buffer.
		/// </summary>
		public static string CompressString(string text)
		{
			byte[] uncompressedBytes = System.Text.Encoding.UTF8.GetBytes (text);

			MemoryStream outputStream = new MemoryStream ();
			// leaveOpen keeps outputStream usable after disposal flushes the gzip trailer, so the
			// stream can be rewound and read.
			using (GZipStream gzipOutput = new GZipStream (outputStream, CompressionMode.Compress, true)) {
				gzipOutput.Write (uncompressedBytes, 0, uncompressedBytes.Length);
			}

			outputStream.Position = 0L;
			byte[] outputBytes = new byte[outputStream.Length];
			outputStream.Read (outputBytes, 0, outputBytes.Length);

			byte[] result = new byte[outputBytes.Length + 4];
			System.Buffer.BlockCopy(outputBytes, 0, result, 4, outputBytes.Length);
			System.Buffer.BlockCopy(System.BitConverter.GetBytes(uncompressedBytes.Length), 0, result, 0, 4);
			return System.Convert.ToBase64String (result);
		}

		public static string DecompressString(string compressedText)
		{
			byte[] inputBytes = System.Convert.FromBase64String (compressedText);
			using (MemoryStream inputStream = new MemoryStream())
			{
				// The buffer size comes from the 4-byte prefix; Read is repeated until the buffer
				// is full or the stream ends.
				int uncompressedSize = System.BitConverter.ToInt32(inputBytes, 0);
				// Only the bytes after the prefix are gzip data, and the stream is rewound next so
				// GZipStream reads from the start.
				inputStream.Write (inputBytes, 4, inputBytes.Length -4);
				byte[] uncompressedBytes =new byte[uncompressedSize];
				inputStream.Position = 0L;
				using (var gzip = new GZipStream(inputStream, CompressionMode.Decompress)) {
					int total = 0, n;
					while (total < uncompressedBytes.Length && (n = gzip.Read (uncompressedBytes, total, uncompressedBytes.Length - total)) > 0) {
						total += n;
					}
				}
				return System.Text.Encoding.UTF8.GetString(uncompressedBytes);
			}
		}




		/// <summary>
		/// Both overloads hand bytes to decompress and decode the result as UTF-8. Errors from
		/// decompress are not caught here; the request coroutine catches them around its call.
		/// </summary>
		public static bool GzipInflate(string compressedBytes, out string uncompressedBytes, bool useZip = false){
			
			byte[] rawBytes = System.Text.Encoding.UTF8.GetBytes (compressedBytes);
			bool success = false;
			uncompressedBytes = System.Text.Encoding.UTF8.GetString(decompress(rawBytes));
			return success;
		}

		public static bool GzipInflate(byte[] rawBytes,out string uncompressedBytes, bool useZip = false){
			
			bool success = true;
			uncompressedBytes = System.Text.Encoding.UTF8.GetString(decompress(rawBytes));
			return success;
		}

		#endregion

		#region Base64 Encode or Decode

		public static string Base64Encode(string plainStr)
		{
			if (plainStr == null) {
				plainStr = string.Empty;
			}
			byte[] data = System.Text.Encoding.UTF8.GetBytes (plainStr);
			return System.Convert.ToBase64String (data);
		}

		/// <summary>
		/// Appends '=' up to a multiple of four so unpadded input decodes: length 6 gets (4 - 2) %
		/// 4 = 2 characters, and length 8 gets none.
		/// </summary>
		public static string Base64Decode(string base64EncodedData)
		{
			base64EncodedData += new string ('=', (4 - base64EncodedData.Length % 4) % 4);
			var data = System.Convert.FromBase64String (base64EncodedData);
			return System.Text.Encoding.UTF8.GetString (data);
		}

		/// <summary>
		/// Same padding rule as Base64Decode, but returns the raw bytes.
		/// </summary>
		public static byte[] Base64DecodeToByte(string base64EncodedData)
		{
			base64EncodedData += new string ('=', (4 - base64EncodedData.Length % 4) % 4);
			var data = System.Convert.FromBase64String (base64EncodedData);
			return data;
		}

		#endregion

		#region Null Check
		/// <summary>
		/// ReferenceEquals skips Unity's overloaded equality, so a destroyed UnityEngine.Object
		/// that is still held by a reference counts as not null.
		/// </summary>
		public static bool isGameObjectNull<T>(T inGO){
			return object.ReferenceEquals (inGO, null);
		}
		#endregion

		/// <summary>
		/// Returns false on every call.
		/// </summary>
		public static bool isJailBroken()
		{
			return false;
		}
	}
}
