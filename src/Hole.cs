/*
 * A Mask that reverses raycast filtering, so clicks inside its rectangle pass through to what lies
 * below.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 穿透挖空Mask
/// </summary>
public class Hole : Mask
{
    public override bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        if (!isActiveAndEnabled) /// 必须在Enable条件下有效
            return true;

        return !RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
    }

}
