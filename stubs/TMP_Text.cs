// Stand-in for TextMeshPro's TMP_Text and TextMeshProUGUI: hold the text and its colour; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        [SerializeField] protected string m_text = "";

        public virtual string text
        {
            get => m_text;
            set => m_text = value;
        }

        public float alpha
        {
            get => color.a;
            set
            {
                Color faded = color;
                faded.a = value;
                color = faded;
            }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
