/*
 * Abstract base for character animation components. Subclasses implement Init, SetMode, SetAnime
 * and isPlaying, and may override the empty equipment and ride hooks. The mode and animation IDs
 * can be read publicly but set only within the hierarchy.
 */
using UnityEngine;

public abstract class CharacterAnimationBase : MonoBehaviour
{
	public int currentMode { get; protected set; }
	public int playingAnime { get; protected set; }
	public abstract bool isPlaying { get; }

	public abstract void	Init();
	public abstract void	SetMode( int mode, object arg );
	public abstract void	SetAnime( int id );

	// ここから先は、キャラクタ独自で必要な奴

	public virtual void EquipVisible(bool visible){}
	public virtual void ChangeEquip(){}
	public virtual void AttachRideAnimation(Animation ride){}
}
