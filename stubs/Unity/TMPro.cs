// Stand-in for TextMeshPro (TMPro): its text, dropdown and input validator types.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text { get; set; }
        internal override string Show() => $"\"{text}\"";
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : Behaviour
    {
        public int value { get; set; }
        internal override string Show() => $"dropdown {value}";
    }

    public abstract class TMP_InputValidator
    {
        /// <summary>Takes the typed character into text at pos, or returns (char)0 to refuse it.</summary>
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
