// Stand-in for Unity's SortingGroup (not available here): the draw order of a group of renderers; nothing is drawn.
namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder;
    }
}
