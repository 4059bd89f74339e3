/*
 * Moves the player body. A shot sets a fixed-speed velocity along the aimer's facing, and hitting
 * an option or a restart stops it. While moving, leaving the border ends the round as OutOfBounds.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class PlayerRb : MonoBehaviour
{
    [SerializeField] private float moveSpeed = 20f;

    private Rigidbody2D rb;
    private PlayerRotate playerRotate;
    private Player player;
    private PlayerCheck playerCheck;

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    private void OnDisable()
    {
        player.ShootEvent -= OnShoot;
        playerCheck.HitOptionEvent -= OnHitOption;
        GameSystem.Instance.RestartEvent -= OnRestart;
    }

    // Update is called once per frame
    void Update()
    {
        // Only a moving player is checked. Restart stops the body through RestartEvent within the
        // same call, so this fires once per exit rather than every frame.
        if (rb.velocity != Vector2.zero && GameBorder.Instance.IsBeyondBorder(rb.position))
        {
            Debug.Log("超出边界，重新开始！");
            GameSystem.Instance.Restart(FinishReason.OutOfBounds);
        }
    }

    private void Init()
    {
        rb = this.GetComponent<Rigidbody2D>();
        // PlayerRotate is found on this object or a child; the other components must be on this
        // object.
        playerRotate = this.GetComponentInChildren<PlayerRotate>();
        player = this.GetComponent<Player>();
        playerCheck = this.GetComponent<PlayerCheck>();

        player.ShootEvent += OnShoot;
        playerCheck.HitOptionEvent += OnHitOption;
        GameSystem.Instance.RestartEvent += OnRestart;
    }

    private void OnShoot()
    {
        StartMove();
    }

    private void OnHitOption(Option option)
    {
        StopMove();
    }

    private void StartMove()
    {
        // transform.right is the aimer's local x axis. Assigning it to the 2D velocity drops its
        // z.
        rb.velocity = playerRotate.transform.right * moveSpeed;
    }

    private void StopMove()
    {
        rb.velocity = Vector2.zero;
    }

    private void OnRestart()
    {
        StopMove();
    }
}
