using UnityEngine;

/// <summary>
/// Loads assets from the Resources folders.
/// </summary>
public class ResourceSupplier {

	public static Object LoadResource (string path, System.Type type){
		return Resources.Load (path, type);
	}

	public static Texture2D LoadTexture2D (string path){
		return LoadResource (path, typeof(Texture2D)) as Texture2D;
	}
}
