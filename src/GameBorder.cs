/*
 * Turns the screen rectangle of a UI element into two world-space corner markers, then answers
 * whether a 2D point lies outside them. The first instance to start becomes the shared Instance
 * and places the markers. Any later instance removes only this component. The markers can also be
 * re-placed from the context menu.
 */
using UnityEngine;

public class GameBorder : MonoBehaviour
{
    public static GameBorder Instance { get; private set; }

    [SerializeField] private RectTransform rectTrans;
    [SerializeField] private Transform minTrans;
    [SerializeField] private Transform maxTrans;

    private Camera cam;

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    private void Init()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(this);
            return;
        }

        if (cam == null)
        {
            cam = Camera.main;
        }

        SetBorderPos();
    }

    [ContextMenu("设置边界位置")]
    void SetBorderPos()
    {
        if (cam == null)
        {
            cam = Camera.main;
        }

        //把左下角和右上角的屏幕坐标转换成世界坐标
        float lossyScaleFloat = rectTrans.lossyScale.x;
        // Both sizes are scaled by the x lossy scale alone. The rect's position is passed to
        // ScreenToWorldPoint as a screen point, and half of each size on either side of it gives
        // the lower-left and upper-right screen corners.
        float width = rectTrans.rect.width * lossyScaleFloat;
        float height = rectTrans.rect.height * lossyScaleFloat;
        Vector3 minPos = cam.ScreenToWorldPoint(new Vector3(rectTrans.position.x - width / 2f, rectTrans.position.y - height / 2f, rectTrans.position.z));
        // Both corners take this object's z, so the markers sit on its plane whatever depth the
        // conversion returns.
        minPos.z = this.transform.position.z;
        Vector3 maxPos = cam.ScreenToWorldPoint(new Vector3(rectTrans.position.x + width / 2f, rectTrans.position.y + height / 2f, rectTrans.position.z));
        maxPos.z = this.transform.position.z;

        minTrans.position = minPos;
        maxTrans.position = maxPos;
    }

    public bool IsBeyondBorder(Vector2 pos)
    {
        // A point exactly on an edge counts as inside. Only coordinates strictly below the minimum
        // or above the maximum are outside.
        if (pos.x < minTrans.position.x || pos.y < minTrans.position.y || pos.x > maxTrans.position.x || pos.y > maxTrans.position.y)
        {
            return true;
        }
        return false;
    }
}
