using UnityEngine;
using EduUtils.Visual;

/// <summary>
/// Class for button set
/// </summary>
public class AlarmButtonSet : MonoBehaviour
{
    /// <summary>
    /// Butoane
    /// </summary>
    public ObjectSequence[] buttons;
    /// <summary>
    /// Elementele cu joc
    /// </summary>
    public ObjectSequence[] elements;
    /// <summary>
    /// daca a fost bun
    /// </summary>
    public bool clickedGood = false;
}
