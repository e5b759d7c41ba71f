using UnityEngine;

/// <summary>
/// Creates one NGUI sprite under this object at Start. _means decides whether the atlas comes from
/// the inspector or from NGUIResource, and whether the sprite is built by hand or with
/// NGUITools.AddSprite. In every case MakePixelPerfect then sizes the sprite to its pixel
/// dimensions.
/// </summary>
public class GenerateSpriteTest : MonoBehaviour
{
	public enum Means
	{
		SetAtlasByInspector,
		UseLoadAtlas_Manual,
		UseLoadAtlas_NGUITools,
	}

	public Means _means;
	public UIAtlas _atlas;

	UISprite _sprite;
	string _atlasPath = "NGUI/Texture/GUIMap/navi_c01 Atlas";
	string _spriteName = "c01_navi0";

	void Awake()
	{
	}

	void Start()
	{
		switch( _means )
		{
			case Means.SetAtlasByInspector:
				ManualGenerate();
				break;
			case Means.UseLoadAtlas_Manual:
				LoadAtlas( _atlasPath );
				ManualGenerate();
				break;
			case Means.UseLoadAtlas_NGUITools:
				LoadAtlas( _atlasPath );
				NGUIGenerate();
				break;
		}
	}

	// GameObjectを作ってスプライトを付ける
	void ManualGenerate()
	{
		GameObject obj = new GameObject();
		obj.transform.parent = gameObject.transform;
		_sprite = obj.AddComponent<UISprite>();
		_sprite.atlas = _atlas;
		_sprite.spriteName = _spriteName;
		_sprite.MakePixelPerfect();
	}

	// NGUIToolsでスプライトを作る
	void NGUIGenerate()
	{
		_sprite = NGUITools.AddSprite( gameObject, _atlas, _spriteName );
		_sprite.MakePixelPerfect();
	}

	void LoadAtlas( string atlasPath )
	{
		NGUIResource resource = NGUIResource.Instance;
		resource.Load( atlasPath );
		GameObject prefab = resource.GetPrefabResource( atlasPath );
		// Overwrites any atlas assigned in the inspector with the one on the loaded prefab.
		_atlas = prefab.GetComponent<UIAtlas>();
	}
}
