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

    private void OnDisable()
    {
        GameSystem.Instance.RestartEvent -= OnRestart;
    }

    private void Init()
    {
        IsMoving = false; 
        GameSystem.Instance.RestartEvent += OnRestart;
    }

    /// <summary>
    /// Listeners start the move and stop the rotation.
    /// </summary>
    public void Shoot()
    {
        if (!IsMoving)
        {
            IsMoving = true;
            ShootEvent?.Invoke();
        }
    }

    /// <summary>
    /// Every flight ends in a restart, which allows the next shot.
    /// </summary>
    private void OnRestart()
    {
        IsMoving = false;
    }
}
