/*
 * Serializable colours for numbers in fixed, focused and idle states.
 */
using System;

[Serializable]
public class NumberColor {
    public UnityEngine.Color fix_color;
    public UnityEngine.Color focus_color;
    public UnityEngine.Color idle_color;
}
