// Stand-in for TextMeshPro (TMPro): the text, dropdown and input-validator types that the scripts
// use, holding their values; nothing is drawn here.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_Dropdown : MonoBehaviour
    {
        public int value;
    }

    /// <summary>An input field calls Validate once per typed character; char 0 refuses it.</summary>
    public abstract class TMP_InputValidator : Object
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
