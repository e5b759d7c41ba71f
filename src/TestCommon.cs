using UnityEngine;

/// <summary>
/// Finds a scene object by name or path and returns a component on it looked up by type name. It
/// throws a plain Exception if either lookup fails, so callers do no null checks.
/// </summary>
public class TestCommon : MonoBehaviour
{
	// 名前でGameObjectを探し、指定したコンポーネントを返す
	public static T FindComponent<T>( string objName, string componentName ) where T : Component
	{
		GameObject obj = GameObject.Find( objName );
		if( obj != null ) {
			// The as cast gives null when the named component is not a T, which also leads to the
			// throw.
			T component = obj.GetComponent( componentName ) as T;
			if( component != null ) {
				return component;
			}
		}
		throw new System.Exception();
	}
}
