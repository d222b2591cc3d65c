/*
 * Maps a key to a file under Unity's temporary cache folder and writes or reads whole byte arrays
 * there; the same key always gives the same path.
 */
using UnityEngine;
using System.IO;

public class WWWCache
{
	//---------------------------------------------------------
	public string MakeStringCachePath( string privateKey )
	{
		return Path.Combine( Application.temporaryCachePath, privateKey );
	}
	//---------------------------------------------------------
	public string MakeStringCacheWWWPath( string privateKey )
	{
		return "file://" + MakeStringCachePath( privateKey );
	}
	//---------------------------------------------------------
	public bool IsExistFile( string privateKey )
	{
		return File.Exists( MakeStringCachePath( privateKey ) );
	}
	//---------------------------------------------------------
	public void SaveCache( string privateKey, byte[] bytes, bool isOverwrite )
	{
		// Without isOverwrite, an existing file is kept and the new bytes are dropped.
		if( ( isOverwrite == true ) || ( IsExistFile( privateKey ) == false ) )
		{
			File.WriteAllBytes( MakeStringCachePath( privateKey ), bytes );
		}
	}
	//---------------------------------------------------------
	public byte[] LoadCache( string fullPath )
	{
		// Takes a full path, not a key, so pass it the result of MakeStringCachePath.
		return File.ReadAllBytes( fullPath );
	}
}
