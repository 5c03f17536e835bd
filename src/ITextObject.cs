/*
 * An object holds a language term and can refresh its text on request.
 */
using UnityEngine;

public interface ITextObject
{
    LanguageTerm languageTerm { get; set; }
    void RefreshText();
}
