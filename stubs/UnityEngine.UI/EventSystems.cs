// Stand-in for UnityEngine.EventSystems.UIBehaviour (base of the UI components); no event system is simulated.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
