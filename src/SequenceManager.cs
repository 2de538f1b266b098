using UnityEngine;

/// <summary>
/// The difficulty sequence shared by the three moveDown panels and their place in it.
/// </summary>
public class SequenceManager : MonoBehaviour
{
    public int[] Sequence;
    public int counter;
}
