/*
 * Scrolls water into the noIcon material by rendering into a RenderTexture each frame. Start finds
 * the noIcon and SeaTextureScroll material instances among the child renderers, creates a
 * RenderTexture sized to noIcon's main texture and assigns it to that material at once. Each
 * Update draws a quad over the whole target with the source material, offsetting v by anim_frac. A
 * left click pauses or resumes.
 */
using UnityEngine;

public class SeaTextureScroll : MonoBehaviour
{
    bool animating = true;
    public float anim_speed = 0.1f;
    float anim_frac = 0;

    // 水面テクスチャ
    Texture2D water_tex = null;
    // 出力先テクスチャ
    RenderTexture dst_tex = null;
    // コピー元マテリアル
    Material src_mat = null;

    void Awake()
    {
        Application.targetFrameRate = 60;
    }

    void Start()
    {
        Material icon_mat = null;

        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        foreach( Renderer rend in renderers )
        {
            
            foreach( Material mat in rend.materials )
            {
                if( mat.name == "noIcon (Instance)" )
                {
                    
                    icon_mat = mat;
                }
                else if( mat.name == "SeaTextureScroll (Instance)" )
                {
                    
                    src_mat = mat;
                }
            }
        }

        // icon_mat is the last matching instance found. If none matches, no target texture is
        // created.
        if( icon_mat )
        {
            Texture2D tex = (Texture2D)icon_mat.GetTexture( "_MainTex" );

            dst_tex = new RenderTexture( tex.width, tex.height, 0 );
            // Repeat wrapping lets the noIcon material sample outside 0 to 1 without clamping.
            dst_tex.wrapMode = TextureWrapMode.Repeat;
            dst_tex.Create();

            icon_mat.SetTexture( "_MainTex", dst_tex );
              
        }
        

    }

    void Update()
    {
        if( Input.GetMouseButtonDown( 0 ) )
        {
            animating = !animating;
        }

        if( animating )
        {
            anim_frac += anim_speed;
            if( anim_frac < 0.0f ) anim_frac += 1.0f;
            // With speed 0.1, 0.95 becomes 1.05 and wraps to 0.05.
            if( anim_frac > 1.0f ) anim_frac -= 1.0f;

            RenderTexture old_tex = RenderTexture.active;
            
            RenderTexture.active = dst_tex;
            GL.PushMatrix();
            GL.LoadOrtho();
            // SetPass activates this shader pass for the immediate-mode quad that follows.
            src_mat.SetPass( 0 );  // --- ここの0が重要っぽい

            GL.Begin( GL.QUADS );
            GL.TexCoord2( 0.0f, anim_frac    ); GL.Vertex3( 0.0f, 1.0f, 0.0f );
            GL.TexCoord2( 1.0f, anim_frac    ); GL.Vertex3( 1.0f, 1.0f, 0.0f );
            GL.TexCoord2( 1.0f, anim_frac + 1); GL.Vertex3( 1.0f, 0.0f, 0.0f );
            GL.TexCoord2( 0.0f, anim_frac + 1); GL.Vertex3( 0.0f, 0.0f, 0.0f );
            GL.End();

            GL.PopMatrix();
            // Restoring the previous target keeps later camera rendering off dst_tex.
            RenderTexture.active = old_tex;
        }
    }
}
