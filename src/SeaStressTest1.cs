/*
 * Scrolls a texture by redrawing it each frame into a RenderTexture that replaces the main texture
 * of the noIcon material. Start finds the noIcon material and the SeaTextureScroll source material
 * among the child renderers' material instances, sizes the RenderTexture to the noIcon texture and
 * assigns it. Update then draws a quad over the whole target with the source material, shifting
 * its v coordinates by anim_frac. A left click pauses or resumes.
 */
using UnityEngine;

public class SeaStressTest1 : MonoBehaviour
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

    //Materialを読み込んでいる
    //出力先テクスチャをmaterialに設定しているところ
    void Start()
    {
        Material icon_mat = null;

        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        foreach (Renderer rend in renderers)
        {

            foreach (Material mat in rend.materials)
            {
                // The names end in "(Instance)" because rend.materials returns per-renderer copies
                // of the materials.
                if (mat.name == "noIcon (Instance)")
                {

                    icon_mat = mat;
                }
                else if (mat.name == "SeaTextureScroll (Instance)")
                {

                    src_mat = mat;
                }
            }
        }

        if (icon_mat)
        {
            Texture2D tex = (Texture2D)icon_mat.GetTexture("_MainTex");

            // Depth 0 is enough because only a flat quad is drawn, and matching the replaced
            // texture's size keeps the mapping one to one.
            dst_tex = new RenderTexture(tex.width, tex.height, 0);
            dst_tex.wrapMode = TextureWrapMode.Repeat;
            dst_tex.Create();

        }

        //この記載がないと何もされない
        //ここではmaterialの再取得を行っている
        foreach (Renderer rend in renderers)
        {

            foreach (Material mat in rend.materials)
            {
                if (mat.name == "noIcon (Instance)")
                {
                    // If no noIcon material was found, dst_tex is still null at this point.
                    mat.SetTexture("_MainTex", dst_tex);
                   

                }

            }
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            animating = !animating;
        }

        if (animating)
        {
            anim_frac += anim_speed;
            if (anim_frac < 0.0f) anim_frac += 1.0f;
            if (anim_frac > 1.0f) anim_frac -= 1.0f;

            // The active target is saved here and restored below, so later rendering is not sent
            // into dst_tex.
            RenderTexture old_tex = RenderTexture.active;

            //出力先テクスチャに変えてる
            RenderTexture.active = dst_tex;
            GL.PushMatrix();
            // LoadOrtho maps 0 to 1 onto the target, so the quad below covers it completely.
            GL.LoadOrtho();
            src_mat.SetPass(0);

            GL.Begin(GL.QUADS);
            // v runs from anim_frac to anim_frac+1 across the quad, which draws one full texture
            // height shifted by anim_frac.
            GL.TexCoord2(0.0f, anim_frac); GL.Vertex3(0.0f, 1.0f, 0.0f);
            GL.TexCoord2(1.0f, anim_frac); GL.Vertex3(1.0f, 1.0f, 0.0f);
            GL.TexCoord2(1.0f, anim_frac + 1); GL.Vertex3(1.0f, 0.0f, 0.0f);
            GL.TexCoord2(0.0f, anim_frac + 1); GL.Vertex3(0.0f, 0.0f, 0.0f);
            GL.End();

            //出力先テクスチャに変えるのやめてる
            GL.PopMatrix();
            RenderTexture.active = old_tex;
        }
    }
}
