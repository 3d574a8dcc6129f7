using System;
using UnityEngine;

/// <summary>
/// One entry of AntHintsManager.allHints; the sprite's name plus the list index keys its used flag.
/// </summary>
[Serializable]
public class Hint
{
    public Sprite hintSprite;
}
