using UnityEngine;

public class TutorialManager : SingletonBehaviour<TutorialManager>
{
    [SerializeField] private EffectSoundBank _tutorialSound;

    /// <summary>
    /// Static so that shown prompts are remembered across scene loads; it is created once.
    /// </summary>
    private static ScriptableEnumDictionary<TutorialPrompt, bool> _hasShown;

    protected override void Awake()
    {
        base.Awake();

        if (_hasShown == null)
        {
            _hasShown = new ScriptableEnumDictionary<TutorialPrompt, bool>();
        }
    }

    public static void ShowTutorial(TutorialPrompt prompt)
    {
        // Only show it if it hasn't been seen before
        if (!_hasShown[prompt]
            // and isn't currently showing (so we don't restart the timer)
            && TutorialText.Instance.CurrentPrompt != prompt)
        {
            TutorialText.Instance.SetPrompt(prompt);
            Instance._tutorialSound.Play();
        }
    }

    public static void DismissPrompt(TutorialPrompt prompt)
    {
        // Only dismiss the prompt if its the currently shown prompt
        if (TutorialText.Instance.CurrentPrompt == prompt)
        {
            TutorialText.Instance.ClearPrompt();

            // and mark it as shown
            _hasShown[prompt] = true;
        }
    }

    public static bool HasShown(TutorialPrompt prompt)
    {
        return _hasShown[prompt];
    }

}
