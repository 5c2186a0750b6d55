/*
 * A singleton text display for tutorial prompts. It starts blank; SetPrompt stores a prompt and
 * shows its Text, and ClearPrompt blanks the text and sets CurrentPrompt to null.
 */
using UnityEngine;

public class TutorialText : SingletonBehaviour<TutorialText> {

    private TutorialPrompt _currentPrompt;
    private VTextInterface _text;

    public TutorialPrompt CurrentPrompt => _currentPrompt;

    protected override void Awake() {
        base.Awake();
        _text = GetComponent<VTextInterface>();
        _text.RenderText = "";
    }

    public void SetPrompt(TutorialPrompt prompt) {
        _currentPrompt = prompt;
        _text.RenderText = prompt.Text;
    }

    public void ClearPrompt() {
        _currentPrompt = null;
        _text.RenderText = "";
    }
}
