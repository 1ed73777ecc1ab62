// Stand-in for UnityEngine.UI layout components (VerticalLayoutGroup, GridLayoutGroup): no layout is computed.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : UIBehaviour
    {
    }

    public class GridLayoutGroup : UIBehaviour
    {
    }
}
