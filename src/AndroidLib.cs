/*
 * Shares an image with a message and link on Android by calling a share method on a Java activity
 * object, and reports the external files directory used for shared images.
 */
using UnityEngine;

public class AndroidLib
{
   const string PKG_NAME = "example.app.jcollection";
   const string SAVE_DIR_SD  = "/sdcard/Android/data/example.app.jcollection/files";
   const string SAVE_DIR     = "/data/data/example.app.jcollection/files";

   	public AndroidLib()
	{
	}

	public static string getShareImageDir()
	{
		return SAVE_DIR_SD;
	}

	public static void shareImage( string msg, string link, string filepath )
	{
		var mImagePath = "file://" + filepath;
		AndroidJavaClass jc = new AndroidJavaClass( "example.app.jcollection.MainActivity" );
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>( "m" );
		jo.Call( "share", msg, link, mImagePath );
		jc.Dispose();
		jo.Dispose();
	}
}
