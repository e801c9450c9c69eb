/*
 * Formats digits typed into a TextMeshPro input field as a US phone number such as (123) 456-7890,
 * adding the bracket, space and dash as the text grows. Validate gets the current text and caret
 * position by reference. It drops any character that is not a digit, appends the digit plus any
 * separators due at the current length, and moves the caret to the end of the result.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;
using TMPro;
using Mapbox.Unity.Map;


namespace TMPro
{
    /// <summary>
    /// Custom Validator for US phone number input fields.
    /// </summary>
    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function

        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");

            // Check if input is not a number from 0 to 9
            if (ch < '0' || ch > '9')
            {
                // Returning the null character marks the input as rejected; text and pos are left
                // unchanged.
                return (char)0;
            }

            int length = text.Length;

            // Check each possibility and reformat text as necessary.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    case 0: // [(]123) 456-7890
                        if (i == length)
                            text += "(" + ch;
                        pos = 2;
                        break;

                    case 1: // (1[2]3) 456-7890  
                        if (i == length)
                            text += ch;
                        pos = 2;
                        break;

                    case 2: // (12[3]) 456-7890
                        if (i == length)
                            text += ch;
                        pos = 3;
                        break;

                    case 3: // (123[)] 456-7890
                        // For example, "(55" (length 3) becomes "(555) " (length 6) with the caret
                        // at 6.
                        if (i == length)
                            text += ch + ") ";
                        pos = 6;
                        break;

                    case 4: // (123) [4]56-7890
                        if (i == length)
                            text += ") " + ch;
                        pos = 7;
                        break;

                    case 5: // (123) 4[5]6-7890
                        if (i == length)
                            text += " " + ch;
                        pos = 7;
                        break;

                    case 6: // (123) 45[6]-7890
                        if (i == length)
                            text += ch;
                        pos = 7;
                        break;

                    case 7: // (123) 456-[7]890
                        if (i == length)
                            text += ch;
                        pos = 8;
                        break;

                    case 8: // (123) 456-7[8]90
                        // For example, "(555) 55" (length 8) becomes "(555) 555-" with the caret
                        // at 10.
                        if (i == length)
                            text += ch + "-";
                        pos = 10;
                        break;

                    case 9: // (123) 456-78[-]90
                        if (i == length)
                            text += "-" + ch;
                        pos = 11;
                        break;

                    case 10: // (123) 456-789[0]
                        if (i == length)
                            text += ch;
                        pos = 11;
                        break;

                    case 11: // (123) 456-7890[ ]
                        if (i == length)
                            text += ch;
                        pos = 12;
                        break;

                    case 12: // (123) 456-7890 [ ]
                        if (i == length)
                            text += ch;
                        pos = 13;
                        break;

                    // At length 13 the last digit completes "(555) 555-5555". At length 14 or more
                    // no case matches, so nothing is appended and pos stays 14, but ch is still
                    // returned.
                    case 13: // (123) 456-7890 [ ]
                        if (i == length)
                            text += ch;
                        pos = 14;
                        break;
                }
            }
            return ch;
        }
    }
}
