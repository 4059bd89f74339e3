/*
 * Shows library progress as unlocked over total. For example, 5 unlocked with 40 left gives
 * "5/45".
 */
using UnityEngine;
using UnityEngine.UI;
public class ShowContains : MonoBehaviour
{
    [SerializeField] private Text text;

    private PlayerKanaLib lib;

    private void OnDisable()
    {
        lib.ExtendMyKanasEvent -= OnLibExtended;
    }

    public void Init(PlayerKanaLib lib)
    {
        this.lib = lib;
        lib.ExtendMyKanasEvent += OnLibExtended;
    }

    private void OnLibExtended(int increment, int curAmount, int remainAmount)
    {
        int totalAmount = curAmount + remainAmount;
        text.text = string.Format("{0}/{1}", curAmount.ToString(), totalAmount.ToString());
    }
}
