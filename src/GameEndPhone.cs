/*
 * Rings in a loop from Start. Answer starts the music, shakes the camera, ramps the HUD fade level
 * from 0 to 1 over 0.55 s, waits 0.35 s and loads the end screen.
 */
using System.Collections;
using UnityEngine;

public class GameEndPhone : MonoBehaviour
{
    [SerializeField]
    private EffectSoundBank _ringSound;

    void Start()
    {
        _ringSound.Play(transform.position).SetLooping(true);
    }

    public void Answer()
    {
        Music.Instance.StartPlaying();
        PlayerManager.LocalPlayer.Camera.CameraShake.AddShake(2f, 1f);
        StartCoroutine(AnswerRoutine());
    }

    private IEnumerator AnswerRoutine()
    {
        var timer = 0f;
        while(timer < 0.55f)
        {
            HUD.Instance.SetFadeLevel(timer / 0.55f);
            timer += Time.deltaTime;
            yield return null;
        }

        HUD.Instance.SetFadeLevel(1f);
        yield return new WaitForSeconds(0.35f);

        GameManager.LoadGameEndScreen();
    }
}
