/*
 * Serializable pair of strings: a lookup key and its replacement text.
 */
using UnityEngine;

[System.Serializable()]
public class LocalizationSubstitution {
    public string key;
    public string replacement;
}
