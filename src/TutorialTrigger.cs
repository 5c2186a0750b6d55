/*
 * Colliders entering on layer 10 request this trigger's prompt, and ShowTutorial ignores repeats.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour
{
    [SerializeField] private TutorialPrompt _prompt;

    private void OnTriggerEnter(Collider collider) {
        if (collider.gameObject.layer == 10) {
            TutorialManager.ShowTutorial(_prompt);
        }
    }
}
