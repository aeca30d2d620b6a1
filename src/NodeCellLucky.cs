/*
 * Sets the icon to the sprite at the given index in array_sp.
 */
using UnityEngine;

public class NodeCellLucky : UIUtilBase
{
    public Sprite[] array_sp;

    public void Init(int index)
    {
        Util.Get("img_icon").SetSprite(array_sp[index], true);
    }
}
