/*
 * Shows the level number and fills an image with the experience ratio, updated from Level events.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowLevel : MonoBehaviour
{
    [SerializeField] private Text text;
    [SerializeField] private Image img;

    private Level level;

    private void OnDisable()
    {
        level.ChangeExpEvent -= OnExpChanged;
        level.LevelChangeEvent -= OnLevelChanged;
    }

    public void Init(Level level)
    {
        this.level = level;
        level.ChangeExpEvent += OnExpChanged;
        level.LevelChangeEvent += OnLevelChanged;
    }

    private void OnExpChanged(int offset, int curExp, int maxExp)
    {
        // The float cast avoids integer division, so 18 of 40 fills 0.45. After a level up,
        // SetLevel's reset to 0 arrives here and empties the bar.
        img.fillAmount = (float)curExp / maxExp;
    }

    private void OnLevelChanged(int level)
    {
        text.text = level.ToString();
    }
}
