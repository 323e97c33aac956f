/*
 * Exposes static wrappers around native iOS functions that save an image to the photo album, post
 * it with text to Twitter or Facebook, or hide the status bar. Each image action has a variant
 * taking a file path and a variant taking raw bytes, which also passes the array length. Constants
 * name the six actions, and STATE holds a shared value that starts at -1.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class iOS_Share : MonoBehaviour
{
	/// <summary>
	/// The __Internal library name binds these to functions linked into the app binary itself, so
	/// they resolve only where such functions are linked in, as in an iOS player build.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _SaveToAlbum(string path);
	
	[DllImport ("__Internal")]
	private static extern void _SaveToAlbumFromBinary(byte[] a_ImageBuffer, uint a_BufferLength);
	 
	[DllImport ("__Internal")]
	private static extern void _PostToTwitter(string text, string path);

	[DllImport ("__Internal")]
	private static extern void _PostToTwitterFromBinary(byte[] a_ImageBuffer, uint a_BufferLength);	

	[DllImport ("__Internal")]
	private static extern void _PostToFacebook(string text, string path);	

	[DllImport ("__Internal")]
	private static extern void _PostToFacebookFromBinary(byte[] a_ImageBuffer, uint a_BufferLength);	

	[DllImport ("__Internal")]
	private static extern void _HideStatusBar();

	public const int SAVE = 1;
	public const int SAVEBINARY = 2;
	public const int FACEBOOK = 3;
	public const int FACEBOOKBINARY = 4;
	public const int TWITTER = 5;
	public const int TWITTERBINARY = 6;

	public static int STATE = -1;

	public static void SaveToAlbum( string path )
	{
		_SaveToAlbum(path);	
	}

	public static void SaveToAlbumFromBinary( byte[] bytes )
	{
		// A null array throws on Length before the native call. The uint count is passed because
		// the native side receives only a pointer to the bytes and cannot learn the size from it.
		_SaveToAlbumFromBinary(bytes, (uint)bytes.Length);	
	}

	public static void PostToTwitter( string text, string path )
	{
		_PostToTwitter(text, path);
	}

	public static void PostToTwitterFromBinary( byte[] bytes )
	{
		_PostToTwitterFromBinary(bytes, (uint)bytes.Length);
	}

	public static void PostToFacebook( string text, string path )
	{
		_PostToFacebook(text, path);
	}

	public static void PostToFacebookFromBinary( byte[] bytes )
	{
		_PostToFacebookFromBinary(bytes, (uint)bytes.Length);
	}

	public static void HideStatusBar()
	{
		_HideStatusBar();
    }
}
