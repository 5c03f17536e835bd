/*
 * Empty serializable subclass of UnityScript's dynamic Array, inheriting all its list behavior.
 */
using UnityEngine;

[System.Serializable]
public class XMLNodeList : UnityScript.Lang.Array
{
}
