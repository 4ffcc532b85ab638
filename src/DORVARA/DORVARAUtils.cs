/*
 * Static helpers with no state of their own: they shorten large amounts with letter suffixes,
 * handle Unix-second timestamps, fit or fill a size keeping its aspect, produce MD5 hex digests,
 * DES-encrypt to hex or Base64 and back, read screen metrics, build URL queries and deep-copy
 * objects by serialization. The screenshot path builds a file path and hands the capture to the
 * DORVARAUtilManager component, which runs it as a coroutine and reports the saved file through
 * the callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using UnityEngine;

namespace DORVARA{
	public static class DORVARAUtils {

		#region money

		public static string MoneyForDisplay(decimal money){
			return MoneyForDisplay (money, -1, false);
		}

		public static string MoneyForDisplay(decimal money, int dot){
			return MoneyForDisplay (money, dot, false);
		}

		public static string MoneyForDisplay(decimal money, int dot, bool addLine){
			string suffix = string.Empty;
			int level = 0;

			// Counts the digits of the integer part. Format "#" rounds to a whole number and
			// prints nothing for zero, so 0 gives a count of 0 and no suffix.
			int count = money.ToString("#").Length;

			// Each step of three digits picks the next suffix and divides by 10^level. For
			// example, 1234567 has 7 digits, passes count > 6, gets M with level 6, and shows as
			// 1.23M in the default format.
			if (count > 27) {
				suffix = "BBB";
				level = 27;
			} else if (count > 24) {
				suffix = "MBB";
				level = 24;
			} else if (count > 21) {
				suffix = "KBB";
				level = 21;
			} else if (count > 18) {
				suffix = "BB";
				level = 18;
			} else if (count > 15) {
				suffix = "MB";
				level = 15;
			} else if (count > 12) {
				suffix = "KB";
				level = 12;
			} else if (count > 9) {
				suffix = "B";
				level = 9;
			} else if (count > 6) {
				suffix = "M";
				level = 6;
			} else if (count > 3) {
				suffix = "K";
				level = 3;
			} 

			// level stays 0 below 1000, so displayValue is then just the amount as a double.
			double displayValue =(double) money / Math.Pow(10, level);
			if (addLine && !suffix.Equals(string.Empty)) {
				suffix = "\n" + suffix;
			}
			// A dot of -1 means no fixed decimals: "#.##" drops trailing zeros, so 2,000,000 shows
			// as 2M, while a dot of 1 gives 2.0M.
			if (level > 0) {
				if (dot == -1) {
					return (displayValue).ToString("#.##") + suffix;

				} else
					return (displayValue).ToString("F" + dot + string.Empty) + suffix;
			} else {
				// Zero prints as 0 here whatever dot asks for, while a nonzero 5 with a dot of 2
				// prints as 5.00.
				if (displayValue == 0) {
					return "0" + suffix;

				} else {
					if (dot == -1) {
						return (displayValue).ToString() + suffix;
					}
					return (displayValue).ToString("F" + dot + string.Empty) + suffix;
				}
			}
		}

		#endregion
		
		#region DateTime

		private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		
		public static long ConvertToTimestamp(DateTime value) {
			// Converts through UTC first so a local DateTime counts seconds from the Unix epoch.
			// The cast to long drops fractional seconds.
			return (long)(value.ToUniversalTime() - Epoch).TotalSeconds;
		}
		
		public static DateTime ConvertTimestamp(long timestamp) {
			// Inverse of ConvertToTimestamp, returned in local time, so a round trip loses any
			// sub-second part.
			return Epoch.AddSeconds(timestamp).ToLocalTime();
		}
		
		#endregion
		
		#region Vector/Aspect

		public static Vector2 GetAspectSizeFit(Vector2 originSize, Vector2 targetSize) {
			// A size that already fits inside the target is returned as is, so neither helper
			// scales up.
			if (originSize.x <= targetSize.x && originSize.y <= targetSize.y) {
				return originSize;
			}

			float ratio_x = targetSize.x / originSize.x;
			float ratio_y = targetSize.y / originSize.y;
			// Fit takes the smaller ratio so both sides stay within the target: 400x200 into
			// 200x200 gives ratios 0.5 and 1 and scales to 200x100.
			float ratio = ratio_x < ratio_y ? ratio_x : ratio_y;
			return new Vector2 (originSize.x * ratio, originSize.y * ratio);
		}

		public static Vector2 GetAspectSizeFill(Vector2 originSize, Vector2 targetSize) {
			if (originSize.x <= targetSize.x && originSize.y <= targetSize.y) {
				return originSize;
			}
			
			float ratio_x = targetSize.x / originSize.x;
			float ratio_y = targetSize.y / originSize.y;
			// Fill takes the larger ratio so the result covers the target and may overflow one
			// side: 400x300 into 200x200 gives ratios 0.5 and 0.67 and scales to about 267x200.
			float ratio = ratio_x > ratio_y ? ratio_x : ratio_y;
			return new Vector2 (originSize.x * ratio, originSize.y * ratio);	
		}
		
		#endregion
		
		#region MD5

		public static string GetMD5 (MD5 md5Hash, string input)
		{
			// Convert the input string to a byte array and compute the hash. 
			byte[] data = md5Hash.ComputeHash (Encoding.UTF8.GetBytes (input)) ; 
			
			// Create a new Stringbuilder to collect the bytes 
			// and create a string.
			StringBuilder sBuilder = new StringBuilder();
			
			// Loop through each byte of the hashed data  
			// and format each one as a hexadecimal string. 
			for (int i = 0; i < data.Length; i++) {
				// "x2" writes each byte as two lowercase hex digits, so the 16-byte MD5 digest
				// becomes a 32-character string.
				sBuilder.Append(data[i].ToString("x2"));
			}
			// Return the hexadecimal string. 
			return sBuilder.ToString(); 
		}

		public static string GetMD5 (string input) {
			// Creates and disposes its own hash object on every call.
			using (MD5 md5Hash = MD5.Create()) {
				return GetMD5(md5Hash, input);
			}
		}

		#endregion
		
		#region Sign

		public static string GetCurrenceSymbol () {
			return CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
		}
	
		#endregion

		#region encrypt/decryptor

		public static string  Encrypt (string pToEncrypt, string sKey)
		{
			MemoryStream ms =  InitEncrypt(pToEncrypt, sKey);
			StringBuilder ret = new StringBuilder();
			
			foreach (byte b in ms.ToArray())
			{
				// Writes two uppercase hex digits per byte, the form Decrypt reads back two
				// characters at a time.
				ret.AppendFormat("{0:X2}" ,b);
			}
			
			return ret.ToString();
		}

		public static byte[] Encrypt (byte[] byteToEncrypt, string sKey){

			MemoryStream ms = InitEncrypt(byteToEncrypt, sKey);

			return ms.ToArray();
		}
		
		public static string Decrypt(string pToDecrypt, string sKey) {
			// Expects hex text; with an odd length, the integer halving ignores the last
			// character.
			byte[] inputByteArray = new byte[pToDecrypt.Length / 2];
			for (int x = 0; x < pToDecrypt.Length / 2; x++) {
				int i = (Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16));
				inputByteArray[x] = (byte)i;
			}
			return InitDecrypt(inputByteArray, sKey);
		}
	
		public static string EncryptToBase64 (string pToEncrypt, string sKey)
		{
			MemoryStream ms =  InitEncrypt(pToEncrypt, sKey);
			return Convert.ToBase64String(ms.ToArray());
		}

		public static string DecryptFromBase64(string pToDecrypt, string sKey) {
			byte[] inputByteArray =Convert.FromBase64String(pToDecrypt);
			return InitDecrypt(inputByteArray, sKey);
		}

		public static MemoryStream  InitEncrypt (string pToEncrypt, string sKey)
		{
			return InitEncrypt (Encoding.UTF8.GetBytes(pToEncrypt), sKey);
		}

		public static MemoryStream  InitEncrypt (byte[] byteToEncrypt, string sKey)
		{
			DESCryptoServiceProvider des = new DESCryptoServiceProvider();
			// The ASCII bytes of sKey serve as both key and IV, so sKey must be 8 ASCII characters
			// for DES, and decryption needs the same string.
			des.Key = System.Text.UTF8Encoding.ASCII.GetBytes(sKey);
			des.IV = System.Text.UTF8Encoding.ASCII.GetBytes(sKey);
			MemoryStream ms = new MemoryStream();
			CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), 
			                                   CryptoStreamMode.Write);
			cs.Write(byteToEncrypt, 0, byteToEncrypt.Length);
			// FlushFinalBlock writes the padded last block. Disposing the CryptoStream also closes
			// the MemoryStream, but ToArray still works on a closed MemoryStream, so callers can
			// read it.
			cs.FlushFinalBlock();
			cs.Dispose();
			return ms;
		}

		public static string InitDecrypt(byte[] inputByteArray, string sKey) {
			DESCryptoServiceProvider des = new DESCryptoServiceProvider();
			des.Key = System.Text.UTF8Encoding.ASCII.GetBytes(sKey);
			des.IV = System.Text.UTF8Encoding.ASCII.GetBytes(sKey);
			MemoryStream ms = new MemoryStream();
			CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
			cs.Write(inputByteArray, 0, inputByteArray.Length);
			cs.FlushFinalBlock();
			cs.Dispose();
			// Reads the decrypted bytes as UTF-8, matching the string overload of InitEncrypt.
			string ret = UTF8Encoding.UTF8.GetString(ms.ToArray());
			ms.Dispose();
			return ret;
		}
		#endregion

		#region screen
		public static int ActualScreenWidth(){
			return Screen.width;
		}
		
		public static int ActualScreenHeight(){
			return Screen.height;
		}
		
		public static int DP(){
			// Screen.dpi / 160, rounded by Convert: 440 dpi gives 3, and a reported dpi of 0 gives
			// 0.
			return Convert.ToInt32(DPI() / 160);
		}
		
		public static float DPI() {
			return Screen.dpi;
		}
		
		public static bool IsRetina() {
			return Screen.dpi >= 260;
		}
		
		public static int ScreenSizeWithInch() {
			var dpi = Screen.dpi;
			var w = Screen.width;
			var h = Screen.height;
			// Diagonal in inches; 1080x1920 at 440 dpi gives about 5. Screen.dpi can be 0, which
			// gives 0, as in DP.
			if (dpi == 0) {
				return 0;
			}
			var width = Math.Sqrt(w * w + h * h) / dpi;
			return Convert.ToInt32(width);
		}
		
		public static bool IsMobile() {
			// Screens under 6 inches diagonal count as mobile. So does a device reporting dpi 0,
			// because ScreenSizeWithInch then returns 0.
			if (ScreenSizeWithInch() < 6) {
				return true;
			}
			return false;
		}

		public static bool IsIphone4() {
			return false;
		}
		#endregion

		#region screen shot

		public static void ScreenShot(Action<string> saveAction){
			CaptureScreenshot (new Rect(0, 0, Screen.width, Screen.height), saveAction);
		}
		
		public static void CaptureScreenshot(Rect rect, Action<string> saveAction){
			// Defaults to the working directory. Mobile players use the persistent data folder,
			// Windows builds use the data folder, and the Windows editor uses the project root by
			// removing /Assets from the data path.
			string screenShotPath = ".";
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
				screenShotPath = Application.persistentDataPath;
			} else if (Application.platform == RuntimePlatform.WindowsPlayer) {
				screenShotPath = Application.dataPath;
			} else if (Application.platform == RuntimePlatform.WindowsEditor) {
				screenShotPath = Application.dataPath;
				screenShotPath = screenShotPath.Replace ("/Assets", null);
			}
			// Every capture writes the same file name, so each new shot replaces the previous one.
			string screenShotName = "rank.png";
			string fullPath = screenShotPath + "/" + screenShotName;
			DORVARAUtilManager.SharedInstance.ScreenTextureToSave (rect, fullPath, saveAction);
		}
		#endregion

		#region url encode

		public static string URLEncode (string value)
		{
			return WWW.EscapeURL(value);
		}

		public static string MakeURLByParams (string baseUrl, Dictionary<string, object> param) {	
			string pageAndQuery = string.Empty;
			foreach (KeyValuePair<string, object> item in param) {
				// Keys are appended as given; only values are escaped, after Convert.ToString. The
				// trailing & is cut just below.
				pageAndQuery += item.Key + "=" + URLEncode(Convert.ToString(item.Value)) + "&";			
			}
			if (pageAndQuery.Length > 0) {
				pageAndQuery = pageAndQuery.Substring(0, pageAndQuery.Length - 1);		
			}
			
			// Joins with & when baseUrl already has a query. With an empty dictionary, the result
			// ends in a bare ? or &.
			if (baseUrl.IndexOf ('?') >= 0) {
				return baseUrl + "&" + pageAndQuery;
			} else {
				return baseUrl + "?" + pageAndQuery;
			}	
		}
		#endregion

		#region unsafe 

		public static string GarbageFreeString(StringBuilder sb) {
			// Reads the non-public _str field by reflection and cuts it to sb.Length, so it relies
			// on the runtime's StringBuilder having that field.
			string value = (string)sb.GetType().GetField("_str", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sb);
			return value.Substring(0, sb.Length);
		}

		#endregion

		public static string StreamingAssetsPath(){
			// Builds a jar URL pointing into the assets folder of the application archive at
			// dataPath.
			return "jar:file://" + Application.dataPath + "!/assets/";
		}

		public static object CloneObject(object obj) {	        	
			using (MemoryStream memoryStream = new MemoryStream()) {
				// Deep copy by serializing to memory and reading back. obj and everything it
				// references must be serializable, or Serialize throws.
				BinaryFormatter binaryFormatter = 
					new BinaryFormatter(null, 
					                    new StreamingContext(StreamingContextStates.Clone));
				binaryFormatter.Serialize(memoryStream, obj);
				memoryStream.Seek(0, SeekOrigin.Begin);
				return binaryFormatter.Deserialize(memoryStream);
			}
		}

	}
}
