using UnityEngine;

public class Repeater : MonoBehaviour
{
	public interface RepeatInterface
	{
		void Repeat( Repeater repeater );
	}
	public RepeatInterface repeatObject { get; set; }

	// Update is called once per frame
	void Update()
	{
		// Forwards every frame to repeatObject and does nothing while it is unset.
		if( repeatObject != null ){
			repeatObject.Repeat(this);
		}
	}
}
