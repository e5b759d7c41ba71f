/*
 * Scrolls the main texture of every material on every child renderer vertically by anim_speed each
 * frame. A left click pauses or resumes the scrolling.
 */
using UnityEngine;

public class SeaStressTest : MonoBehaviour
{
    bool animating = true;
    public float anim_speed = 0.1f;
    float anim_frac = 0;

    void Start()
    {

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
            // Keeps the offset between 0 and 1: 0.95 plus 0.1 gives 1.05, which wraps to 0.05. The
            // lower check covers a negative speed.
            if( anim_frac > 1.0f ) anim_frac -= 1.0f;

            // Renderers and their materials are fetched again every frame rather than cached.
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach( Renderer rend in renderers )
            {
                foreach( Material mat in rend.materials )
                {
                    mat.SetTextureOffset( "_MainTex", new Vector2( 0, anim_frac ) );
                }
            }
        }
    }
}
