using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Any pointer press on this UI element fires a shot.
/// </summary>
public class MyInput : MonoBehaviour, IPointerDownHandler
{
    private Player player;

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    private void Init()
    {
        // Assumes exactly one Player in the scene.
        player = FindObjectOfType<Player>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        player.Shoot();
    }
}
