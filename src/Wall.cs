/*
 * Each time gizmos are drawn while the wall is selected in the editor, its position is snapped
 * with Rounded and flattened with WithY(0).
 */
using UnityEngine;

[SelectionBase]
public class Wall : MonoBehaviour
{
	#region Editor

	private void OnDrawGizmosSelected()
	{
		transform.position = transform.position.Rounded().WithY(0);
	}

	#endregion
}
