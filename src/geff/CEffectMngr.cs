// Plain stand-in for the original engine's effect manager (particle effects of the whole game): it keeps the effects' time and whether a draw pass is open; nothing is drawn.
namespace geff
{
	/// <summary>
	/// The game's particle effects: stepped every frame and drawn between BeginDrawEffect and
	/// EndDrawEffect.
	/// </summary>
	public class CEffectMngr
	{
		/// <summary>How a draw pass draws the effects (the camera it uses).</summary>
		public class DRAW_INFO
		{
			public int camera_id;
		}

		float frame;
		bool drawing;

		public void EffectStep(float rate)
		{
			frame += rate;
		}

		public void BeginDrawEffect(DRAW_INFO info)
		{
			drawing = true;
		}

		public void EndDrawEffect()
		{
			drawing = false;
		}
	}
}
