/*
 * Draws a GUI label scaled about its top-left corner by temporarily swapping GUI.matrix.
 */
using UnityEngine;

public static class UnityGUITools
{
	public static void LabelWithScale( Rect position, Vector3 scale, string text ) 
	{
		LabelWithScale( position, scale, text, null );
	}

	public static void LabelWithScale( Rect position, Vector3 scale, string text, GUIStyle style ) 
	{
		Matrix4x4 backup = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS( new Vector3( position.x, position.y, 0.0f ) , Quaternion.identity, scale); 
		// Size is divided by scale so the scaled rect still covers position; width 200 at scale 2
		// becomes 100.
		Rect rect = new Rect( 0.0f, 0.0f, position.width / scale.x, position.height / scale.y ); 
		if( style == null ) {
			GUI.Label( rect, text ); 
		}
		else {
			GUI.Label( rect, text, style ); 
		}
		// Restored so that later GUI calls are unaffected.
		GUI.matrix = backup; 
	}

}
