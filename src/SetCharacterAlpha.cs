/*
 * Each frame, sets the alpha of every material on the child renderers from the mouse's horizontal
 * position.
 */
using UnityEngine;

public class SetCharacterAlpha : MonoBehaviour
{
	private float alpha = 0.5f;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A mouse x of 320 on a 640-wide screen gives 0.5.
		alpha = Input.mousePosition.x / Screen.width;

		Renderer[] sub_models = GetComponentsInChildren<Renderer>();
		foreach (Renderer sub_model in sub_models )
		{
			foreach (Material sub_materials in sub_model.materials )
			{
				Color _sub_color	= sub_materials.color;
				_sub_color.a = alpha;
				sub_materials.color	= _sub_color;
			}
		}
		
	}
}
