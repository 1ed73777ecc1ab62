using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Arrows left in a training or mission level; shows them in the optional child text "txtArrowCount".
/// </summary>
public class ArrowCountManager : MonoBehaviour
{
    public int arrowCount;
    public Text txtArrowCount;

    void Awake()
    {
        arrowCount = GameConfig.arrowTotalCount;
        if (txtArrowCount == null)
        {
            Transform t = transform.Find("txtArrowCount");
            if (t != null)
            {
                txtArrowCount = t.GetComponent<Text>();
            }
        }
    }

    void Update()
    {
        if (txtArrowCount != null)
        {
            txtArrowCount.text = arrowCount.ToString();
        }
    }
}
