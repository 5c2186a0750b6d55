/*
 * Declares empty Start and Update methods, so the component adds no behaviour of its own.
 */
using UnityEngine;

public class Roof : MonoBehaviour
{
    #region MonoBehaviour Methods & Static Helpers

	private void Start()
	{
	}

	private void Update()
	{
	}

	#endregion
}
