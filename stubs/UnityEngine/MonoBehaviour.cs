// Stand-in for UnityEngine.MonoBehaviour: Engine runs its Awake, Start and OnDestroy by reflection.
namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
    }
}
