/*
 * Serializable mask over TutorialPrompt values, adding nothing to ScriptableEnumMask.
 */
using System;

[Serializable]
public class TutorialPromptMask : ScriptableEnumMask<TutorialPrompt>
{
}
