/*
 * Writes GameManager's level time into the sibling VTextInterface every frame, or an empty string
 * on the victory level.
 */
using UnityEngine;

public class TimerText : MonoBehaviour {

    private VTextInterface _vtext;

    private void Start() {
        _vtext = GetComponent<VTextInterface>();
    }

    private void Update() {
        if (GameManager.IsVictoryLevel) {
            _vtext.RenderText = "";
        } else {
            _vtext.RenderText = GameManager.GetLevelTimeText();
        }
    }
}
