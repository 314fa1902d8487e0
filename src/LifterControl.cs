/*
 * Moves target along its local Y while the slider is off centre. Above 0.5 it rises at 2 units per
 * second up to y 10, below 0.5 it falls to 0.4, and exactly 0.5 holds still.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifterControl : MonoBehaviour
{
    public Transform target;
    public Slider Control;
    private bool isPressed = true;

    void Update()
    {
        if (isPressed && Control.value > 0.5f)
        {
            // The limit is checked before each step, so y can pass 10 by one frame's step, e.g.
            // 9.99 plus 0.033 gives 10.023.
            if (target.localPosition.y < 10)
            {
                target.localPosition = new Vector3(target.localPosition.x,
                                                  target.localPosition.y + 2 * Time.smoothDeltaTime,
                                                  target.localPosition.z);
            }
        }

        if (isPressed && Control.value < 0.5f)
        {
            if (target.localPosition.y > 0.4f)
            {
                target.localPosition = new Vector3(target.localPosition.x,
                                                  target.localPosition.y - 2 * Time.smoothDeltaTime,
                                                  target.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Passing false stops all movement and puts the slider back to neutral 0.5; passing true lets
    /// the slider drive the lift again.
    /// </summary>
    public void ObjectResseter(bool state)
    {
        if (state)
            isPressed = true;

        else
        {
            isPressed = false;
            Control.value = 0.5f;
        }
    }
}
