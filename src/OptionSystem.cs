/*
 * Lays out answer options on a circle around a centre point and replaces the previous set on each
 * call. Init sets the radius from the camera's visible width.
 */
using System.Collections.Generic;
using UnityEngine;

public class OptionSystem : MonoBehaviour
{
    List<Option> myOptions;
    [SerializeField] Option optionTemplate;
    [SerializeField] Transform centerTrans;

    float radius = 6f;

    public void Init()
    {
        // Orthographic height times the aspect ratio gives the visible world width. The radius is
        // that width divided by 2.2, slightly under half.
        float width = Camera.main.orthographicSize * 2 * Screen.width / Screen.height;
        radius = width / 2.2f;
    }

    public List<Option> CreateOptions(int amount)
    {
        DestroyOptions();

        myOptions = new List<Option>();

        Vector3 direction = Vector3.up;

        // Integer division truncates: 7 options sit 51° apart, leaving one gap 3° wider. An amount
        // of 0 throws DivideByZeroException.
        int angleOffset = 360 / amount;

        // Odd counts start straight up. Even counts turn the start by half a step, so 4 options
        // sit at 45°, 135°, 225° and 315° from up.
        if (amount % 2 == 0)
        {
            direction = Quaternion.AngleAxis(angleOffset / 2, Vector3.forward) * direction;
        }

        for (int i = 0; i < amount; i++)
        {
            myOptions.Add(CreateOption(centerTrans.position + (direction * radius)));
            direction = Quaternion.AngleAxis(angleOffset, Vector3.forward) * direction;
        }

        return myOptions;
    }

    private Option CreateOption(Vector3 pos)
    {
        GameObject go = Instantiate(optionTemplate.gameObject);
        Option option = go.GetComponent<Option>();
        option.Init(this);
        go.transform.parent = this.transform;
        go.transform.position = pos;

        return option;
    }

    private void DestroyOptions()
    {
        if (myOptions != null && myOptions.Count > 0)
        {
            for (int i = myOptions.Count - 1; i >= 0 ; i--)
            {
                // Destroy takes effect at the end of the frame. The new options are created
                // alongside the old ones until then.
                Destroy(myOptions[i].gameObject);
            }
        }

        myOptions = null;
    }
}
