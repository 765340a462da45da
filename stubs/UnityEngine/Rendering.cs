// Stand-in for Unity's renderers and UI (not a renderer): they keep what the game sets on them
// (sprite, colour, text, enabled) so that the player can show it as text.
namespace UnityEngine
{
    public class Sprite : Object { }

    public class Material { public Color color = Color.white; }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;
        public Material material { get { return mat ?? (mat = new Material()); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Text : Graphic { }
    public class Image : Graphic { }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
        public float lineSpacing;
    }
}
