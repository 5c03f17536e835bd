/*
 * Detects optional module classes by type name through reflection, records their static moduleName
 * and moduleVersion in moduleInfos, and spawns their prefabs. Each of the termEditor, sketch and
 * socialLink properties runs ReflectModule on every read, and a module is added to moduleInfos
 * only the first time its name is seen. LoadModules uses those checks to instantiate each present
 * module's prefab under a new "_modules" object, except in the loading scene. AddDisplayTermEdit
 * forwards to the term editor's static method only when that class exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

public class CoreModules {

	public static List<CoreModuleInfo> moduleInfos = new List<CoreModuleInfo>();

	/// <summary>
	/// Presence of the type alone decides the result; a missing field only logs an error and still
	/// returns true.
	/// </summary>
	private static bool ReflectModule(string controlClassName){
		System.Type type = System.Type.GetType (controlClassName);
		
		if (type == null) {
			return false;
		}
		
		FieldInfo fieldNameField = type.GetField ("moduleName");
		FieldInfo fieldVersionField = type.GetField ("moduleVersion");
		
		CoreModuleInfo coreModuleInfo = new CoreModuleInfo ();
		
		if (fieldNameField != null) {
			// GetValue with null reads a static field, so both fields must be static.
			coreModuleInfo.name = fieldNameField.GetValue (null).ToString ();
		} else {
			Debug.LogError (controlClassName + " misses static Field 'moduleName'");
			return true;
		}
		
		
		if (fieldVersionField != null) {
			coreModuleInfo.version = fieldVersionField.GetValue (null).ToString ();
		} else {
			Debug.LogError (controlClassName + " misses static Field 'moduleVersion'");
			return true;
		}
		
		// Matching by name keeps repeated property reads from adding the same module twice.
		bool exists = false;
		foreach (CoreModuleInfo info in moduleInfos) {
			if (info.name == coreModuleInfo.name) {
				exists = true;
				break;
			}
		}
		
		if (!exists) {
			moduleInfos.Add (coreModuleInfo);
		}
		return true;
	}
	
	/// <summary>
	/// Each read repeats the reflection lookup and registration check.
	/// </summary>
	public static bool termEditor {
		get {
			return ReflectModule ("TermEditorControl");
		}
	}
	
	public static bool sketch {
		get {
			return ReflectModule ("SketchControl");
		}
	}

	public static bool socialLink {
		get {
			return ReflectModule ("SocialLinkControl");
		}
	}
	
	public static void AddDisplayTermEdit(Vector2 position, LanguageTerm term, bool left = false, bool top = false){
		if (termEditor) {
			System.Type type = System.Type.GetType ("TermEditorControl");
			// The target must be a public static method taking (Vector2, LanguageTerm, bool, bool)
			// in this order.
			MethodInfo methodInfo = type.GetMethod ("AddDisplayTermEdit");
			
			// parameter array to be passed to the target method  
			object[] parameter = new object[] {position, term, left, top };  
			
			// invoke the static target method, and discard its return value
			methodInfo.Invoke(null, parameter);  
		}
	}
	
	/// <summary>
	/// Loads available core modules.
	/// </summary>
	/// <param name="parent">Parent (optional). (construct _modules transform).</param>
	public static void LoadModules(Transform parent = null){
		
		if (Application.loadedLevelName != SceneManager.loadingScene) {
			
			Transform _parent = null;
			
			if (_parent == null) {
				// A new "_modules" object is created on each call and attached under parent when
				// one is given.
				_parent = new GameObject ("_modules").transform;

				if (parent) {
					_parent.parent = parent;
				}
			}
			
			if (termEditor) {
				GameObject obj = Object.Instantiate (ResourceSupplier.LoadResource ("core/modules/termEditor/termEditor",typeof(GameObject))) as GameObject;
				obj.transform.parent = _parent;
			}


			if (sketch) {
				GameObject obj = Object.Instantiate (ResourceSupplier.LoadResource ("core/modules/sketch/sketchControl",typeof(GameObject))) as GameObject;
				obj.transform.parent = _parent;
			}

			if (socialLink) {
				GameObject obj = Object.Instantiate (ResourceSupplier.LoadResource ("core/modules/socialLink/socialLinkControl",typeof(GameObject))) as GameObject;
				obj.transform.parent = _parent;
			}
		}
	}
}
