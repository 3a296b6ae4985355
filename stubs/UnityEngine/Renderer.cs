// Stand-in for Unity's Renderer (not available here): draw-order settings only; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Behaviour
    {
        public int sortingOrder;
    }
}
