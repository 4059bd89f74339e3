/*
 * Raises HitOptionEvent whenever a 2D trigger contact involves an object with an Option component.
 * Other contacts are ignored.
 */
using UnityEngine;

public class PlayerCheck : MonoBehaviour
{
    public event System.Action<Option> HitOptionEvent;

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    private void Init()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Option option = collision.GetComponent<Option>();
        if (option != null)
        {
            HitOptionEvent?.Invoke(option);
        }
    }
}
