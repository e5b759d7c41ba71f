using UnityEngine;

/// <summary>
/// Cross-fades four child objects named sky0 to sky3. Each frame the selected sky gains 0.01 alpha
/// up to 1, and the others lose 0.01 down to 0 and then have their renderers disabled, so a full
/// fade takes about 100 frames. A left click selects the next sky. Start expects all four children
/// to exist.
/// </summary>
public class SkyFade : MonoBehaviour {
	int selected_sky = 0;
	GameObject[] skies;
	float[] alpha_array;
	
	private void setSelectedSky( int _Index )
	{
		selected_sky = _Index;
	}
	
	private void fadeSkies()
	{
		for( int i = 0; i < 4; ++i )
		{
			if( i == selected_sky )
			{
				alpha_array[i] += 0.01f;         //フェード処理　Updateの間に１足されていく
				if( alpha_array[i] > 1.0f ) alpha_array[i] = 1.0f;
				// The renderer is enabled once alpha is above zero, so the sky shows as soon as it
				// starts fading in.
				if( alpha_array[i] > 0.0f ) skies[i].renderer.enabled = true;
			}
			else
			{
				alpha_array[i] -= 0.01f;
				if( alpha_array[i] <= 0.0f )
				{
					alpha_array[i] = 0.0f;
					skies[i].renderer.enabled = false;
				}
			}
			
			// Alpha is written into each material instance's color every frame.
			foreach( Material mat in skies[i].renderer.materials )
			{
				Color color = mat.color;
				color.a = alpha_array[i];
				mat.color = color;
			}
		}
	}
	
	void Start () {
		skies = new GameObject[4];
		
		//コンポーネントが付いたオブジェクトを格納(sky0~3)の4つが格納される
		Transform[] transforms = GetComponentsInChildren<Transform>();
		foreach (Transform t in transforms)
		{
			if( t.gameObject.name == "sky0" )
			{
				skies[0] = t.gameObject;
			}
			else if( t.gameObject.name == "sky1" )
			{
				skies[1] = t.gameObject;
			}
			else if( t.gameObject.name == "sky2" )
			{
				skies[2] = t.gameObject;
			}
			else if( t.gameObject.name == "sky3" )
			{
				skies[3] = t.gameObject;
			}
		}

		//0番目の空がスタートになるように
		setSelectedSky( 0 );

		alpha_array = new float[4];      //空の四枚分の大きさ配列を確保
		for( int i = 0; i < 4; ++i )
		{alpha_array[i] = 0.0f;
			// All alphas start at 0, so sky0 fades in from transparent over the first 100 frames.
			skies[i].renderer.enabled = (selected_sky == i);
		}
	}

	//空の切り替え
	void Update () 
	{
		if( Input.GetMouseButtonDown( 0 ) )   //マウスをクリックすることで呼ばれる
		{
			// Wraps from 3 back to 0.
			setSelectedSky( (selected_sky + 1) % 4 );
		}
		
		fadeSkies();

	}
}
