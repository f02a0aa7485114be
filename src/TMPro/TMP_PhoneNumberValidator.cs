/*
 * Formats digits into the pattern "(123) 456-7890" as they are typed. Each call appends at most
 * one digit and decides what to add, plus the new caret position, from the current text length.
 * Typing ten digits into an empty field passes through lengths 0, 2, 3, 6, 7, 8, 10, 11, 12 and
 * 13. The other cases add a missing separator when the text was left at another length.
 */
using UnityEngine;


namespace TMPro
{
    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");
            // Non-digits are rejected by returning the null character, and text is left unchanged.
            if (ch < '0' || ch > '9') return (char)0;

            int length = text.Length;
            // Every case visited overwrites pos, but only the case equal to the current length
            // appends, so pos ends at the value for length or 13, whichever is smaller.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    case 0:
                        if (i == length)
                        {
                            text = "(" + ch;
                        }
                        pos = 2;
                        break;

                    case 1:
                        if (i == length)
                        {
                            text += ch;
                        }
                        pos = 2;
                        break;

                    case 2:
                        if (i == length)
                        {
                            text += ch;
                        }
                        pos = 3;
                        break;

                    case 3:
                        if (i == length)
                        {
                            // Because ") " is a string, ch + ") " concatenates rather than adding
                            // numerically; "(12" plus 3 becomes "(123) ".
                            text += ch + ") ";
                        }
                        pos = 6;
                        break;

                    case 4:
                        if (i == length)
                        {
                            // Cases 4, 5 and 9 fill in a separator; for example "(123)" has length
                            // 5, so typing 4 gives "(123) 4".
                            text += ") " + ch;
                        }
                        pos = 7;
                        break;

                    case 5:
                        if (i == length)
                        {
                            text += " " + ch;
                        }
                        pos = 7;
                        break;

                    case 6:
                        if (i == length)
                        {
                            text += ch;
                        }
                        pos = 7;
                        break;

                    case 7:
                        if (i == length)
                        {
                            text += ch;
                        }
                        pos = 8;
                        break;

                    case 8:
                        if (i == length)
                        {
                            text += ch + "-";
                        }
                        pos = 10;
                        break;

                    case 9:
                        if (i == length)
                        {
                            text += "-" + ch;
                        }
                        pos = 11;
                        break;

                    case 10:
                        if (i == length)
                        {
                            text += ch;
                        }
                        pos = 11;
                        break;

                    case 11:
                        if (i == length)
                        {
                            text += ch;
                        }
                        pos = 12;
                        break;

                    case 12:
                        if (i == length)
                        {
                            text += ch;
                        }
                        pos = 13;
                        break;

                    case 13:
                        if (i == length)
                        {
                            text += ch;
                        }
                        pos = 14;
                        break;

                }

            }

            // At 14 or more characters no case matches, so text is unchanged, pos ends at 14, and
            // the digit is still returned.
            return ch;
        }

    }

}
