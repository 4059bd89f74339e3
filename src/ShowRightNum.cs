/*
 * Shows the count of right answers: after Init subscribes, each RightNumChangedEvent writes the
 * number into the Text, and OnDisable unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowRightNum : MonoBehaviour
{
    [SerializeField] private Text text;

    private void OnDisable()
    {
        GameSystem.Instance.RightNumChangedEvent -= OnRightNumChanged;
    }

    public void Init()
    {
        GameSystem.Instance.RightNumChangedEvent += OnRightNumChanged;
    }

    private void OnRightNumChanged(int rightNum)
    {
        text.text = rightNum.ToString();
    }
}
