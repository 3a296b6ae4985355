// Stand-in for Unity's GridLayoutGroup (not available here): only named by a `using static` line in the game.
namespace UnityEngine.UI
{
    public class GridLayoutGroup : MonoBehaviour
    {
    }
}
