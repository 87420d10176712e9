/*
 * Serializable colours for a block's empty, selected, focus and number states.
 */
using System;

[Serializable]
public class BlockColor {
    public UnityEngine.Color color_empty;
    public UnityEngine.Color color_selected;
    public UnityEngine.Color color_focus;
    public UnityEngine.Color color_number;
}
