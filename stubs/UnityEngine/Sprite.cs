// Stand-in for Unity's Sprite (not available here): a blank placeholder that a host creates by name.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) => this.name = name;
    }
}
