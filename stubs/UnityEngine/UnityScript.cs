// Stand-in for the Unity engine (UnityEngine assembly): UnityScript's Array class, base of the program's XMLNodeList.
namespace UnityScript.Lang;

public class Array : System.Collections.ArrayList { }
