/*
 * Scriptable-enum asset type for tutorial prompts, each carrying display text. Each static
 * property fetches its value from ScriptableEnum once and caches it in a protected static field;
 * Kicking, Shooting and Throwing look theirs up by name. A field is refilled only while it is
 * null, so a lookup that yields null is retried on the next access.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Tutorial Prompt", menuName = "Scriptable Enum/Tutorial Prompt")]
public class TutorialPrompt : ScriptableEnum
{
    [TextArea]
    public string Text;
    /// <summary>
    /// Filled on first access and not refreshed afterwards, so prompts created later do not appear
    /// in it.
    /// </summary>
    protected static TutorialPrompt[] __allTutorialPrompts;
    public static TutorialPrompt[] AllTutorialPrompts
    {
        get
        {
            if (__allTutorialPrompts == null)
            {
                __allTutorialPrompts = ScriptableEnum.GetValues<TutorialPrompt>();
            }
            return __allTutorialPrompts;
        }
    }
    protected static TutorialPrompt __kicking;
    public static TutorialPrompt Kicking
    {
        get
        {
            if (__kicking == null)
            {
                __kicking = ScriptableEnum.GetValue<TutorialPrompt>("Kicking");
            }
            return __kicking;
        }
    }
    protected static TutorialPrompt __shooting;
    public static TutorialPrompt Shooting
    {
        get
        {
            if (__shooting == null)
            {
                __shooting = ScriptableEnum.GetValue<TutorialPrompt>("Shooting");
            }
            return __shooting;
        }
    }
    protected static TutorialPrompt __throwing;
    public static TutorialPrompt Throwing
    {
        get
        {
            if (__throwing == null)
            {
                __throwing = ScriptableEnum.GetValue<TutorialPrompt>("Throwing");
            }
            return __throwing;
        }
    }
    public TutorialPrompt()
    {
    }
}
