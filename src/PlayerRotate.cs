/*
 * Spins the aimer clockwise at a fixed rate while IsRotate is set. Shooting stops the spin, so the
 * shot keeps its direction. Hitting an option or a restart resumes the spin. It starts stopped
 * until Guide.StartGame enables it.
 */
using UnityEngine;

public class PlayerRotate : MonoBehaviour
{
    [SerializeField] private float rotateSpeed = 300f;

    private PlayerCheck playerCheck;
    private Player player;

    public bool IsRotate { get; set; }

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    private void OnDisable()
    {
        playerCheck.HitOptionEvent -= OnHitOption;
        player.ShootEvent -= OnShoot;
        GameSystem.Instance.RestartEvent -= OnRestart;
    }

    private void Init()
    {
        // Player and PlayerCheck are looked up on the root of the hierarchy, not on this object.
        playerCheck = this.transform.root.GetComponent<PlayerCheck>();
        player = this.transform.root.GetComponent<Player>();
        IsRotate = false;

        playerCheck.HitOptionEvent += OnHitOption;
        player.ShootEvent += OnShoot;
        GameSystem.Instance.RestartEvent += OnRestart;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsRotate)
        {
            // A negative z rotation is clockwise. At 300 degrees per second, one turn takes 1.2
            // seconds.
            this.transform.Rotate(Vector3.forward * -1 * rotateSpeed * Time.deltaTime);
        }
    }

    private void OnHitOption(Option option)
    {
        if (!IsRotate)
        {
            IsRotate = true;
        }
    }

    private void OnShoot()
    {
        if (IsRotate)
        {
            IsRotate = false;
        }
    }

    private void OnRestart()
    {
        if (!IsRotate)
        {
            IsRotate = true;
        }
    }
}
