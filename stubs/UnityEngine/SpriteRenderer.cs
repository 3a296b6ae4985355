// Stand-in for Unity's SpriteRenderer (not available here): holds the sprite and how it would be drawn.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
