/*
 * Points an arrow up or down once the scroll value reaches an end.
 */
using UnityEngine;

public class CreditScrollScript : MonoBehaviour
{
    //Unity Inspector Variables
    [SerializeField] RectTransform arrowTransform;

    public void OnValueChange(Vector2 value)
    {
        // Only exact 0 or 1 change it, so positions in between keep the last rotation.
        if (value.y == 0)
        {
            arrowTransform.rotation = Quaternion.Euler(0, 0, 90);
        }
        else if (value.y == 1)
        {
            arrowTransform.rotation = Quaternion.Euler(0, 0, -90);
        }
    }
}
