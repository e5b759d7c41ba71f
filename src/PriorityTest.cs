/*
 * Empty component whose Awake does nothing.
 */
using UnityEngine;

public class PriorityTest : MonoBehaviour
{
	void Awake()
	{
	}
}
