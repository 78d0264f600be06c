/*
 * Static helpers used across the game: number conversion and random ranges, epoch and formatted
 * time, child and sibling lookup by name, clipboard copy, MD5 hex digests, file reading and
 * writing, platform asset paths, reflective component creation, bit flags held in a long, and a
 * DOTween counter animation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Net;
using System.Net.NetworkInformation;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using DG.Tweening;

public class Util
{
    public static readonly string IOS_STREAM_ASSETS = Application.streamingAssetsPath;
	/// <summary>
	/// jar:file URL of the assets folder inside the Android APK; it is read through WWW or
	/// UnityWebRequest, not System.IO.
	/// </summary>
	public static readonly string ANDROID_ASSETS = "jar:file://" + Application.dataPath + "!/assets/";

    public static int Int(object o){
		// A null argument gives 0; a non-numeric string throws FormatException.
		return Convert.ToInt32(o);
	}
	
	public static float Float(object o){
		// Rounds to two decimals, e.g. 3.14159 becomes 3.14.
		return (float) Math.Round(System.Convert.ToSingle(o),2);
	}
	
	public static long Long(object o){
		return System.Convert.ToInt64(o);
	}
	
	public static int Random(int min, int max) {
		// The integer Range excludes max: Random(0, 3) gives 0, 1 or 2.
		return UnityEngine.Random.Range(min,max);
	}
	
	public static int RandomInt(int min, int max) {
		return UnityEngine.Random.Range(min,max);
	}
	
	public static float Random(float min, float max) {
		// The float overload includes max.
		return UnityEngine.Random.Range(min,max);
	}
	
	public static string Uid(string uid) 
	{
		// Keeps the text after the last underscore: "a_b_42" gives "42"; with none, position is -1
		// and the whole string comes back.
		int position = uid.LastIndexOf('_');
		return uid.Remove(0, position + 1);
	}
    
	
	//获得1970纪元的绝对毫秒
	public static long GetTime() 
	{
		// Milliseconds since the Unix epoch, taken from UTC ticks.
		TimeSpan ts = new TimeSpan(DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks);
		return (long)ts.TotalMilliseconds;
    }
	
	public static string GetNowTimeString()
	{
		return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
	}
    
	
    public static T Get<T>(GameObject go, string subnode) where T : Component
    {
        // Transform.Find accepts a slash-separated path; a null object or missing child gives
        // null.
        if (go != null)
        {
	    	Transform sub = go.transform.Find(subnode);
	    	if (sub != null) 
	    	{
	    		return sub.GetComponent<T>();
	    	}
        }
    	return null;
    }
    
    public static T Get<T>(Transform go, string subnode) where T : Component
    {
        if (go != null)
        {
	    	Transform sub = go.Find(subnode);
	    	if (sub != null) 
	    	{
	    		return sub.GetComponent<T>();
	    	}
        }
    	return null;
    }
    
    public static T Get<T>(Component go, string subnode) where T : Component
    {
    	// Unlike the overloads above, go and the child must exist; otherwise this throws
    	// NullReferenceException.
    	return go.transform.Find(subnode).GetComponent<T>();
    }
    
    /// <summary>
    /// 防止重复添加
    /// </summary>
    public static T Add<T>(GameObject go) where T : Component
    {
        if (go != null)
        {
            // Existing T components are destroyed first; Destroy takes effect at the end of the
            // frame, so old and new coexist until then.
            T[] ts = go.GetComponents<T>();
            for (int i = 0; i < ts.Length; i++)
            {
                if (ts[i] != null) 
                {
                    GameObject.Destroy(ts[i]);
                }
            }
            return go.gameObject.AddComponent<T>();
        }
        return null;
    }
    
    public static T Add<T>(Transform go) where T : Component
    {
        return Add<T>(go.gameObject);
    }
    
    /// <summary>
    /// 一级子节点
    /// </summary>
    public static GameObject Child(GameObject go, string subnode)
    {
    	return Child(go.transform, subnode);
    }
    
    /// <summary>
    /// 一级子节点
    /// </summary>
    public static GameObject Child(Transform go, string subnode)
    {
    	Transform tran = go.Find(subnode);
    	if (tran == null) return null;
        return tran.gameObject;
    }
    
    /// <summary>
    /// 一级兄弟节点
    /// </summary>
    public static GameObject Peer(GameObject go, string subnode)
    {
    	return Peer(go.transform, subnode);
    }
    
    /// <summary>
    /// 一级兄弟节点
    /// </summary>
    public static GameObject Peer(Transform go, string subnode)
    {
    	// go must have a parent; for a root object the null parent throws here.
    	Transform tran = go.parent.Find(subnode);
    	if (tran == null) return null;
        return tran.gameObject;
    }
	
	
	public static string copyText(string source) 
	{
		// Returns source unchanged; it copies on Android through a Java clipboard helper given the
		// current activity, and in the Windows or macOS editor and the Windows player through
		// TextEditor.
		if (Application.platform == RuntimePlatform.Android) 
		{
			AndroidJavaObject m_javaObject = new AndroidJavaObject("com.money.dwc.library.ClipboardTools");
			AndroidJavaClass m_javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject m_javaObject2 = m_javaClass.GetStatic<AndroidJavaObject>("currentActivity");
			if (m_javaObject2 != null) 
			{
				m_javaObject.Call("copyTextToClipboard", m_javaObject2, source);
			}
		} 
		else if (Application.platform == RuntimePlatform.IPhonePlayer) 
		{
		} 
		else if (Application.platform == RuntimePlatform.WindowsEditor || 
			Application.platform == RuntimePlatform.OSXEditor || 
			Application.platform == RuntimePlatform.WindowsPlayer) 
		{
			TextEditor textEditor = new TextEditor();
			textEditor.content = new GUIContent(source);
			textEditor.OnFocus();
			textEditor.Copy();
		}
		return source;
	}
	
	
	public static string fWPayPay(string amount, string goodsName, string payId, string appId, string playerId, int type) {
		return null;
	}
	
	/// <summary>
	/// 支付宝支付
	/// </summary>
	public static string AliPay(string orderInfo) {
		return null;
	}
	
	/// <summary>
	/// 微信支付
	/// </summary>
	public static string WechatPay(string appId, string partnerId, string prepayId, string nonceStr, string timeStamp, string packageValue, string sign) {
		return null;
	}

	/// <summary>
	/// Apple支付
	/// </summary>
	public static void ApplePay(string fee, string orderId, int type) 
	{
		

    }
	
	public static string getMac()
	{
		// Returns the first interface whose address has a non-empty string form (hex digits
		// without separators), or "Mac" when none has one or the lookup throws.
		string mac = "Mac";
		try 
		{
			NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();
			if (nis == null) return mac;
			foreach (NetworkInterface ni in nis)
			{
				if (ni.GetPhysicalAddress().ToString() != null && !ni.GetPhysicalAddress().ToString().Equals("")) {
					mac = ni.GetPhysicalAddress().ToString();
					break;
                }
		    }
        } 
		catch (Exception)
		{
        }
		return mac;
		
	}
	
	static MD5CryptoServiceProvider md5Cache = new MD5CryptoServiceProvider();
	/// <summary>
	/// MD5摘要算法
	/// </summary>
	public static string md5(string source) 
	{
		// A null or empty input gives an empty string.
		if (source == null || source == "") return "";
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider ();
		byte[] bytes = Encoding.UTF8.GetBytes (source);
		byte[] codes = md5.ComputeHash (bytes, 0, bytes.Length);
		md5.Clear ();
		string encode = "";
		for (int i = 0; i < codes.Length; ++i) {
			// Each of the 16 bytes becomes two lowercase hex digits, PadLeft keeping a leading
			// zero (0x0a gives "0a"); the result is already 32 characters, so the final PadLeft
			// changes nothing.
			encode += Convert.ToString (codes [i], 16).PadLeft (2, '0');
		}
		encode = encode.PadLeft (32, '0');
		return encode;
	}
	
	/// <summary>
	/// 读取file文件摘要
	/// </summary>
	public static string md5file(string file) {
		try {
			FileStream fs = new FileStream (file, FileMode.Open);
			// Hashes the whole file; "x2" gives the same lowercase hex form as md5, and any
			// failure is rethrown as a plain Exception carrying the original message.
			byte[] retVal = new MD5CryptoServiceProvider ().ComputeHash (fs);
			fs.Close ();
			StringBuilder sb = new StringBuilder ();
			for (int i = 0; i < retVal.Length; i++) {
				sb.Append (retVal [i].ToString ("x2"));
			}
			return sb.ToString ();
		} catch (Exception ex) {
			throw new Exception ("md5file() fail, error:" + ex.Message);
		}
    }
	
	/// <summary>
	/// 清理所有子节点
	/// </summary>
	public static void ClearChild(Transform go) {
		if (go == null) {
			return;
		}
		// Walks backwards; Destroy is deferred to the end of the frame, so childCount does not
		// drop during the loop and the children remain until then.
		for (int i = go.childCount - 1; i >= 0; i--) {
			GameObject.Destroy(go.GetChild(i).gameObject);
		}
    }
	
	/// <summary>
	/// 清空内存
	/// </summary>
	public static void ClearMemory() {
		GC.Collect();
		// UnloadUnusedAssets runs asynchronously; its AsyncOperation is not waited on here.
		Resources.UnloadUnusedAssets();
	}
	
	public static string StreamAssets() {
		// Returns the Android APK path on every platform; AppContentPath is the property that
		// picks by platform.
		return Util.ANDROID_ASSETS;
	}
	
	public static byte[] ReadFile(string path) {
		// A missing file logs an error and returns null instead of throwing.
		if (!File.Exists(path)) {
			Debug.LogError("读取文件失败！ path ; "+path);
			return null;
		}
		FileStream fs = File.Open(path, FileMode.Open);
		byte[] bytes = new byte[fs.Length];
		fs.Read(bytes, 0, bytes.Length);
		fs.Close();
		return bytes;
	}
	
	public static bool WriteFile(string path, string content) {
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(content);
		return WriteFile(path, bytes);
	}
	
	public static bool WriteFile(string path, byte[] bytes) {
		// path needs a directory part: for a bare file name GetDirectoryName returns an empty
		// string, which CreateDirectory rejects with ArgumentException.
		string dir = Path.GetDirectoryName(path);
		if (!Directory.Exists(dir)) {
			Directory.CreateDirectory(dir);
		}
		// FileMode.Create overwrites an existing file; the method returns true whenever nothing
		// throws.
		FileStream fs = File.Open(path, FileMode.Create);
		fs.Write(bytes, 0, bytes.Length);
		fs.Flush();
		fs.Close();
		return true;
	}
	
	public static void CreatPath(string path) {
		if (!Directory.Exists(path)) {
			Directory.CreateDirectory(path);
		}
	}
	
	public static void DeleteFile(string path) {
		if (File.Exists(path)) {
			File.Delete(path);
		}
	}
	
	public static string AppContentPath {
		get {
			string path = string.Empty;
			switch (Application.platform) {
				case RuntimePlatform.Android:
					path = "jar:file://" + Application.dataPath + "!/assets/";
					break;
				case RuntimePlatform.IPhonePlayer:
					path = Application.dataPath + "/Raw/";
					break;
				default:
					path = Application.dataPath + "/StreamingAssets/";
					break;
			}
			return path;
		}
	}
	
	public static Component AddComponent(GameObject go, string assembly, string classname) {
		// The class must sit in a namespace named exactly like the assembly, since the type is
		// looked up as assembly.classname.
		Type t = System.Reflection.Assembly.Load(assembly).GetType(assembly +"."+ classname);
		return go.AddComponent(t);
	}
	
	public static string GetDeviceIdentifier() {
		return "";
	}
	
	public static void GCFunction() {
		System.GC.Collect();
	}
	
	public static void SimulateSwitchToBackground(bool isPause) {
		// FindObjectsOfType returns only active objects, each with one Transform, so every active
		// object gets OnApplicationPause(isPause) once, delivered to all its components; objects
		// without that method are passed over.
		Transform[] trans = GameObject.FindObjectsOfType<Transform>();
		foreach (Transform tran in trans) {
			tran.SendMessage("OnApplicationPause", isPause, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public static void OpenUrl(string url) {
		Application.OpenURL(url);
	}
	
	public static string SwitchToIPAddress(string domin)
	{
		// Resolves the name through DNS and returns the first address; the port 10000 does not
		// affect the result, and a failed lookup throws.
		IPEndPoint iep = new IPEndPoint(Dns.GetHostEntry(domin).AddressList[0], 10000);
		return iep.Address.ToString();
	}

	public static bool GetOperation(int operation, ref long status)
	{
		// Tests one bit of status: operation 3 uses mask 8, so status 13 (binary 1101) gives true.
		// The shift is done on int, so only operations 0 to 30 map to a single bit.
		return (status & (1 << operation)) != 0;
	}

	private static void RemoveOperation(int operation, ref long status)
	{
		// The inverted int mask sign-extends to long, keeping status's higher bits: clearing 3
		// from 13 gives 5.
		status = status & ~(1 << operation);
	}

	private static void AddOperation(int operation, ref long status)
	{
		// Setting operation 3 on status 5 gives 13.
		status = status | (1 << operation);
	}

	public static void SetOperation(int operation, bool flag, ref long status)
	{
		if (flag)
		{
			AddOperation(operation, ref status);
		}
		else
		{
			RemoveOperation(operation, ref status);
		}
	}
    public static void NumberRolling(int fromNum, int toNum, float duration, Action<int> onUpdate)
    {
        // Tweens a local int linearly from fromNum to toNum over duration and hands each updated
        // value to onUpdate.
        var curNumber = fromNum;
        DOTween.To(() => curNumber, (x) => curNumber = x, toNum, duration)
            .OnUpdate(() =>
            {
                onUpdate?.Invoke(curNumber);
            })
            .SetEase(Ease.Linear);
    }
}
