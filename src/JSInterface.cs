/*
 * Wraps the scene object named prefix plus varName in an InterfaceVariable carrying varName.
 */
using UnityEngine;

[System.Serializable]
public class JSInterface
{
	[System.NonSerialized]
	public static string prefix = "IVar_";

	public static InterfaceVariable ConnectToVariable (string varName)
	{
		return new InterfaceVariable(GameObject.Find(prefix + varName), varName);
	}
}
