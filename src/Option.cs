/*
 * Marks a spawned answer option and keeps the OptionSystem that created it, set through Init.
 */
using UnityEngine;

public class Option : MonoBehaviour
{
    public OptionSystem System { get; private set; }

    public void Init(OptionSystem system)
    {
        System = system;
    }
}
