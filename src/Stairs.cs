/*
 * Each frame, reads the local player's position in the stairs' local space. Inside the inner zone
 * (x 0–2, z 0–7) of up-stairs, the HUD fade follows height as y/2, and the level completes once y
 * reaches 1.8, which is a fade of 0.9. In the surrounding one-unit margin (x -1–3, z -1–8), the
 * fade resets to 0. Outside the margin, nothing is changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stairs : MonoBehaviour
{
    [SerializeField]
    private bool _isStairsUp;

    private void Update()
    {
        var pos = transform.InverseTransformPoint(PlayerManager.LocalPlayer.transform.position);

        if(pos.x > -1.0f && pos.x < 3 && pos.z > -1.0f && pos.z < 8.0f)
        {
            if (pos.x > 0.0f && pos.x < 2 && pos.z > 0.0f && pos.z < 7.0f)
            {
                if (_isStairsUp)
                {
                    SingletonBehaviour<HUD>.Instance.SetFadeLevel(pos.y / 2);

                    if (pos.y >= 1.8f)
                    {
                        SingletonBehaviour<GameManager>.Instance.CompleteLevel();
                    }
                }
            }
            else
            {
                SingletonBehaviour<HUD>.Instance.SetFadeLevel(0);
            }
        }
    }
}
