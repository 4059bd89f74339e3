using UnityEngine;

/// <summary>
/// Gates shooting; a shot is only raised while IsMoving is false.
/// </summary>
public class Player : MonoBehaviour
{
    public bool IsMoving { get; private set; }

    public event System.Action ShootEvent;

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    private void Init()
    {
        IsMoving = false; 
    }

    /// <summary>
    /// Listeners start the move and stop the rotation.
    /// </summary>
    public void Shoot()
    {
        if (!IsMoving)
        {
            ShootEvent?.Invoke();
        }
    }
}
