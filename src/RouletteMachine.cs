using UnityEngine;

/// <summary>
/// The roulette machine of the casino scene (its model: the wheel and the table stand). The table
/// keeps a reference to it; it has no behaviour of its own.
/// </summary>
public class RouletteMachine : MonoBehaviour
{
}
