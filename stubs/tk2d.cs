// Stand-in for the 2D Toolkit plug-in (tk2dTextMesh, tk2dSprite): keeps what would be drawn, draws nothing.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    string _text = "";
    public Color color = new Color(1, 1, 1, 1);
    public Vector3 scale = new Vector3(1, 1, 1);
    /// <summary>The text on screen: the last one committed.</summary>
    public string shown = "";

    /// <summary>A changed text is committed at the end of the frame, unless Commit comes first.</summary>
    public string text
    {
        get => _text;
        set { _text = value; Engine.Tick -= Commit; Engine.Tick += Commit; }
    }

    public void Commit()
    {
        Engine.Tick -= Commit;
        shown = _text;
    }
}

public class tk2dSprite : MonoBehaviour
{
    public string spriteName;
    public void SetSprite(string name) => spriteName = name;
}
