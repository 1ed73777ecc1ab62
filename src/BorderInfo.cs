/*
 * Describes one pushed border: its name, start Y, owner, show mode and whether to remove it on
 * exit.
 */
using UnityEngine;
using UnityEngine.UI;

// Border Info
public class BorderInfo
{
    public string name;
    public float initPosY;
    public MonoBehaviour self;

    public BorderShowMode showMode = BorderShowMode.flyFromTop;
    public bool isRemoveWhenExit;
}
